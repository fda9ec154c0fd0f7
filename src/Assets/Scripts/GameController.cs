using UnityEngine;


/*
 * 
 * classe contenant des méthodes statics
 * 
 * */
public static class GameController {

	/// <summary>
	/// The score is not used. The int overload of Random.Range excludes its upper bound, so this
	/// gives 1 to 9.
	/// </summary>
	public static int nouvelleValeurRecherche(int score){
		return Random.Range (1, 10);
	}



}
