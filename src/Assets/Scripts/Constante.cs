/*
 * Maps a theme number to a palette of five colours. The class holds no state: its one method
 * switches on the id, builds a new array of colours for that case and returns it, and any id
 * without a case of its own gets the same five colours as theme 1.
 */
using UnityEngine;

// classe pour la stockage de certaines valeurs Modifiables
// et pour la récupération de certaines listes de valeurs récurentes.
public static class Constante {

	/// <summary>
	/// Returns five colours for themeId; ids 1 to 18 each have a case, and anything else, such as
	/// 0, a negative id or 19, takes the default branch. Callers can index 0 to 4 on any result,
	/// since every branch builds exactly five entries.
	/// </summary>
	public static Color[] getThemeColor(int themeId){
		// Assigned in every branch including default, so it is never returned unset.
		Color[] couleur;
		// Eighteen numbered cases, 1 to 18, plus default.
		switch (themeId) {
		case 1 :
			// Each channel is an integer divided by 255f or 256f, giving a float in the 0 to 1
			// range that Color works in; the three-argument Color constructor leaves alpha at 1.
			couleur = new Color[]{ 
				new Color(174/255f,201/255f,233/255f),
				new Color(143/255f, 176/255f, 210/255f),
				new Color(99/255f, 137/255f, 176/255f),
				new Color(67/255f, 98/255f, 128/255f),
				new Color(17/255f, 34/255f, 54/255f)
			};
			break;
		case 2:
			couleur = new Color[]{ 
				new Color(248/256f,177/256f,152/256f),
				new Color(235/255f,138/255f,132/255f),
				new Color(241/256f,116/256f,130/256f),
				new Color(193/256f,108/256f,133/256f),
				new Color(107/256f,93/256f,124/256f)
			};
			break;
		case 3:
			couleur = new Color[]{
				new Color(209/256f,175/256f,165/256f),
				new Color(148/256f,99/256f,105/256f),
				new Color(84/256f,171/256f,179/256f),
				new Color(45/256f,138/256f,145/256f),
				new Color(61/255f,43/255f,61/255f)
			};
			break;
		case 4:
			couleur = new Color[]{
				new Color(223/256f,225/256f,202/256f),
				new Color(193/256f,205/256f,153/256f),
				new Color(177/256f,191/256f,153/256f),
				new Color(133/256f,152/256f,113/256f),
				new Color(83/255f,90/255f,75/255f)
			};
			break;
		case 5:
			couleur = new Color[]{
				new Color(255/255f,206/255f,174/255f),
				new Color(249/255f,170/255f,137/255f),
				new Color(230/255f,133/255f,114/255f),
				new Color(191/255f,103/255f,103/255f),
				new Color(185/255f,85/255f,85/255f)
			};
			break;
		case 7:
			couleur = new Color[]{
				new Color(222/256f,165/256f,200/256f),
				new Color(245/255f,164/255f,179/255f),
				new Color(191/256f,105/256f,142/256f),
				new Color(164/256f,76/256f,114/256f),
				new Color(235/256f,127/256f,151/256f)
			};
			break;
		case 8:
			couleur = new Color[]{
				new Color(219/255f,219/255f,191/255f),
				new Color(148/256f,205/256f,212/256f),
				new Color(93/256f,181/256f,203/256f),
				new Color(68/256f,150/256f,188/256f),
				new Color(44/256f,114/256f,173/256f)
			};
			break;
		case 9:
			couleur = new Color[]{
				new Color(145/255f,185/255f,227/255f),
				new Color(115/255f,144/255f,212/255f),
				new Color(82/255f,99/255f,152/255f),
				new Color(95/255f,82/255f,133/255f),
				new Color(58/255f,51/255f,82/255f)
			};
			break;
		case 10:
			couleur = new Color[]{
				new Color(188/255f,200/255f,214/255f),
				new Color(155/256f,167/256f,181/256f),
				new Color(209/256f,194/256f,175/256f),
				new Color(204/256f,173/256f,151/256f),
				new Color(63/256f,70/256f,74/256f)

			};
			break;
		case 11:
			couleur = new Color[]{
				new Color(114/255f,135/255f,128/255f),
				new Color(195/256f,207/256f,189/256f),
				new Color(204/256f,190/256f,164/256f),
				new Color(195/256f,164/256f,133/256f),
				new Color(105/256f,93/256f,102/256f)
			};
			break;
		case 12:
			couleur = new Color[]{
				new Color(244/255f,222/255f,152/255f),
				new Color(247/255f,162/255f,133/255f),
				new Color(223/255f,152/255f,144/255f),
				new Color(223/255f,115/255f,103/255f),
				new Color(110/255f,98/255f,102/255f)
			};
			break;
		case 13:
			couleur= new Color[]{
				new Color(133/255f,184/255f,161/255f),
				new Color(95/255f,158/255f,130/255f),
				new Color(101/255f,145/255f,142/255f),
				new Color(205/255f,171/255f,106/255f),
				new Color(163/255f,142/255f,103/255f)
			};
			break;
		case 14:
			couleur= new Color[]{
				new Color(214/255f,178/255f,195/255f),
				new Color(219/255f,133/255f,144/255f),
				new Color(199/255f,153/255f,172/255f),
				new Color(142/255f,140/255f,154/255f),
				new Color(115/255f,89/255f,114/255f)
			};
			break;
		
		case 15:
			couleur= new Color[]{
				new Color(172/255f,188/255f,177/255f),
				new Color(179/255f,200/255f,181/255f),
				new Color(199/255f,148/255f,121/255f),
				new Color(133/255f,99/255f,95/255f),
				new Color(91/255f,76/255f,79/255f)
			};
			break;
		
		case 16:
			couleur= new Color[]{
				new Color(255/255f,178/255f,148/255f),
				new Color(235/255f,231/255f,167/255f),
				new Color(114/255f,200/255f,187/255f),
				new Color(71/255f,147/255f,199/255f),
				new Color(220/255f,78/255f,160/255f)
						};
			break;
		case 17:
			couleur= new Color[]{
				new Color(127/255f,137/255f,149/255f),
				new Color(167/255f,161/255f,171/255f),
				new Color(214/255f,204/255f,184/255f),
				new Color(197/255f,207/255f,174/255f),
				new Color(173/255f,186/255f,140/255f)
					};
			break;
		case 18 :
			couleur= new Color[]{
				new Color(176/255f,207/255f,209/255f),
				new Color(141/255f,187/255f,203/255f),
				new Color(212/255f,152/255f,166/255f),
				new Color(168/255f,119/255f,140/255f),
				new Color(86/255f,79/255f,97/255f)
					};
			break;

		// Case order in a switch does not affect matching, so placing 6 after 18 changes nothing:
		// an id of 6 still lands here.
		case 6:
			couleur= new Color[]{
				new Color(224/255f,207/255f,155/255f),
				new Color(218/255f,194/255f,122/255f),
				new Color(158/255f,127/255f,125/255f),
				new Color(117/255f,94/255f,93/255f),
				new Color(66/255f,66/255f,66/255f)
					};
			break;

		// Holds exactly theme 1's values, so an unknown id such as 0 or 42 shows the same palette
		// as theme 1 instead of failing.
		default:
			couleur= new Color[]{ 
				new Color(174/255f,201/255f,233/255f),
				new Color(143/255f, 176/255f, 210/255f),
				new Color(99/255f, 137/255f, 176/255f),
				new Color(67/255f, 98/255f, 128/255f),
				new Color(17/255f, 34/255f, 54/255f)
			};
			break;
		}
		// A new array is created on every call, so a caller that changes entries in the result
		// does not change what later calls return.
		return couleur;
	}



}
