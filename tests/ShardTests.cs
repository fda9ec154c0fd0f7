using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Un test par job, joué par le lanceur comme un joueur, puis les règles sur lesquelles les jobs reposent.
public class ShardTests {

	Lanceur jeu;
	string ecran;
	StringWriter log = new StringWriter ();

	// un lancement du jeu, avec les PlayerPrefs qu'un lancement d'avant a gardés
	void lancer (int graine, params (string cle, int valeur)[] prefs) {
		Console.SetError (log);
		PlayerPrefs.DeleteAll ();
		foreach (var p in prefs)
			PlayerPrefs.SetInt (p.cle, p.valeur);
		UnityEngine.Random.InitState (graine);
		jeu = new Lanceur ();
		ecran = jeu.ecran ();
	}

	string faire (params string[] commandes) {
		foreach (string c in commandes)
			ecran = jeu.commande (c);
		return ecran;
	}

	// les valeurs que montrent les nombres, [x, y]
	static int[,] grille () {
		int[,] g = new int[4, 4];
		foreach (NumberObjectScript n in UnityEngine.Object.FindObjectsOfType<NumberObjectScript> ())
			g [n.x, n.y] = int.Parse (n.GetComponent<TextMesh> ().text);
		return g;
	}

	static int score () {
		return int.Parse (GameObject.Find ("Score").GetComponent<Text> ().text);
	}

	static int[][] voisinsEgaux (int[,] g, int[] c) {
		return new[] { new[] { c [0] + 1, c [1] }, new[] { c [0] - 1, c [1] }, new[] { c [0], c [1] + 1 }, new[] { c [0], c [1] - 1 } }
			.Where (v => v.All (i => i >= 0 && i < 4) && g [v [0], v [1]] == g [c [0], c [1]]).ToArray ();
	}

	static int[][] cases (int[,] g) {
		return (from x in Enumerable.Range (0, 4) from y in Enumerable.Range (0, 4) orderby g [x, y] descending select new[] { x, y }).ToArray ();
	}

	// trois cases : un nombre entre deux voisins égaux, le plus haut d'abord
	static int[][] chaine () {
		int[,] g = grille ();
		int[] c = cases (g).First (k => voisinsEgaux (g, k).Length >= 2);
		int[][] voisins = voisinsEgaux (g, c);
		return new[] { voisins [0], c, voisins [1] };
	}

	static string glisser (int[][] cases) {
		return "drag " + string.Join (" ", cases.Select (c => c [0] + "," + c [1]));
	}

	// joue jusqu'au menu de fin ; rend le nombre de coups
	int finir () {
		int coups = 0;
		for (; !ecran.Contains ("Menu de fin monté"); coups++) {
			Assert.True (coups < 300);
			faire (glisser (chaine ()));
		}
		return coups;
	}

	[Fact]
	public void MenuIntroPuisBoutonsMeilleurTotalEtCredits () {
		lancer (1, ("Tuto", 1), ("BestScore", 120), ("TotalScore", 300));
		Assert.Contains ("Intro à l'écran", ecran);
		Assert.DoesNotContain ("Play", ecran);
		faire ("credit");
		Assert.Contains ("crédits en cours", ecran);
		Assert.Contains ("Credit (inactif)", ecran);
		faire ("tap");
		Assert.DoesNotContain ("Intro", ecran);
		Assert.Contains ("BestScore : 120\nTotalScore : 300\nBoutons : Option, Theme, Play\n", ecran);
	}

	[Fact]
	public void TutoDuPremierLancementJusquAuMenuSansIntro () {
		lancer (1);
		Assert.Contains ("TutoText : Welcome to shard", ecran);
		faire ("next", "next", "next");
		Assert.Contains ("TutoText : Use your finger to create a chain", ecran);
		Assert.All (grille ().Cast<int> (), v => Assert.Equal (2, v));
		faire ("drag 0,0 1,0 2,0");
		Assert.Contains ("TutoText : Keep playing until you form a 4", ecran);
		Assert.Equal (3, grille () [2, 0]);
		faire ("drag 0,1 1,1 2,1", "drag 0,2 1,2 2,2", "drag 2,0 2,1 2,2");
		Assert.Contains ("TutoText : You got it !", ecran);
		faire ("next");
		Assert.Equal (1, PlayerPrefs.GetInt ("Tuto"));
		Assert.DoesNotContain ("Intro", ecran);
		Assert.Contains ("Boutons : Option, Theme, Play\n", ecran);
		Assert.Contains ("Music[x] Effect[x], la musique joue", ecran);
	}

	[Fact]
	public void PartieDeLaGrilleAuMenuDeFin () {
		lancer (1, ("Tuto", 1));
		faire ("tap", "play");
		int[,] g = grille ();
		Assert.True (cases (g).Count (c => voisinsEgaux (g, c).Length >= 2) >= 8);
		int[][] chaine3 = chaine ();
		int v = g [chaine3 [2] [0], chaine3 [2] [1]];
		faire (glisser (chaine3));
		Assert.Equal (3 * v, score ());
		Assert.Equal (v + 1, grille () [chaine3 [2] [0], chaine3 [2] [1]]);
		Assert.Contains ("Son de chaîne joué", ecran);
		finir ();
		Assert.Equal (score (), PlayerPrefs.GetInt ("TotalScore"));
		Assert.Equal (score (), PlayerPrefs.GetInt ("BestScore"));
		Assert.Contains ("BestScore : " + score (), ecran);
		Assert.Contains ("Boutons : Option (inactif), Restart, Menu\n", ecran);
	}

	[Fact]
	public void MenuDeFinRecommenceOuRevientAuMenu () {
		lancer (7, ("Tuto", 1));
		faire ("tap", "play");
		finir ();
		faire ("restart");
		Assert.Contains ("scène 1", ecran);
		Assert.Equal (0, score ());
		Assert.DoesNotContain ("Menu de fin", ecran);
		finir ();
		faire ("menu");
		Assert.Contains ("scène 0", ecran);
		Assert.Contains ("Boutons : Option, Theme, Play\n", ecran);
	}

	[Fact]
	public void PubAChaqueCinquiemeGrille () {
		lancer (7, ("Tuto", 1), ("CurrentAdCount", 3));
		faire ("tap", "play");
		Assert.Equal (4, PlayerPrefs.GetInt ("CurrentAdCount"));
		Assert.DoesNotContain ("ad shown", log.ToString ());
		finir ();
		faire ("restart");
		Assert.Contains ("ad shown", log.ToString ());
		Assert.Equal (0, PlayerPrefs.GetInt ("CurrentAdCount"));
		Assert.Contains ("Boutons : Option\n", ecran);
	}

	[Fact]
	public void OptionsSortentEtCoupentMusiqueEtEffet () {
		lancer (1, ("Tuto", 1));
		faire ("tap", "options");
		Assert.Contains ("Boutons : Retour, Option (inactif), Theme, Play\n", ecran);
		faire ("music", "effect");
		Assert.Equal (0, PlayerPrefs.GetInt ("MusicON"));
		Assert.Equal (0, PlayerPrefs.GetInt ("EffectON"));
		Assert.Contains ("Options sorties : Music[ ] Effect[ ], pas de musique", ecran);
		faire ("options", "play");
		faire (glisser (chaine ()));
		Assert.True (score () > 0);
		Assert.DoesNotContain ("Son de chaîne joué", ecran);
		faire ("options", "music");
		Assert.Contains ("Music[x] Effect[ ], la musique joue", ecran);
	}

	[Fact]
	public void ThemeChoisiPourLeFondEtLesCouleursDesNombres () {
		lancer (1, ("Tuto", 1), ("BestScore", 200));
		faire ("tap", "themes");
		Assert.Contains ("menu ouvert : 1[x] 2[ ] 3[-]", ecran);
		Assert.Contains ("Boutons : Theme (sorti)\n", ecran);
		faire ("theme 3");
		Assert.Equal (1, PlayerPrefs.GetInt ("ThemeInUse", 1));
		faire ("theme 2");
		Assert.Equal (2, PlayerPrefs.GetInt ("ThemeInUse"));
		Assert.Contains ("1[ ] 2[x] 3[-]", ecran);
		Assert.Contains ("Fond : theme 2", ecran);
		faire ("themes", "play");
		foreach (NumberObjectScript n in UnityEngine.Object.FindObjectsOfType<NumberObjectScript> ())
			Assert.Equal (Constante.getThemeColor (2) [int.Parse (n.GetComponent<TextMesh> ().text) - 1], n.GetComponent<SpriteRenderer> ().color);
	}

	[Fact]
	public void PlayerPrefSurvitAuxChargementsEtRetrouveLaScene () {
		lancer (7, ("Tuto", 1));
		faire ("tap");
		GameObject pref = GameObject.Find ("PlayerPref");
		PlayerPrefScipt pps = pref.GetComponent<PlayerPrefScipt> ();
		faire ("play");
		Assert.Same (pref, GameObject.Find ("PlayerPref"));
		Assert.Same (GameObject.Find ("Music").GetComponent<Toggle> (), pps.music);
		finir ();
		faire ("menu");
		Assert.Same (pref, GameObject.FindGameObjectsWithTag ("Pref").Single ());
		Assert.Same (GameObject.Find ("BestScore").GetComponent<Text> (), pps.bestScore);
		Assert.Same (GameObject.Find ("Effect").GetComponent<Toggle> (), pps.effect);
		Assert.Contains ("Fond : theme 1", ecran);
	}

	// les règles sur lesquelles les jobs reposent

	[Fact]
	public void ChaineDeCasesAdjacentesEgalesSansRepetitionAvecRetour () {
		lancer (1);
		faire ("next", "next", "next");
		faire ("drag 0,0 1,1 2,2", "drag 0,0 1,0 2,0 1,0", "drag 0,3 1,3");
		Assert.All (grille ().Cast<int> (), v => Assert.Equal (2, v));
		faire ("drag 0,0 1,0 1,1 0,1 0,0");
		Assert.Equal (3, grille () [0, 1]);
		Assert.Equal (1, grille ().Cast<int> ().Count (v => v == 3));
		faire ("drag 0,2 0,1 0,0");
		Assert.Equal (1, grille ().Cast<int> ().Count (v => v == 3));
	}

	[Fact]
	public void ValeurMaxMonteLeNiveauEtRenumeroteTout () {
		lancer (1, ("Tuto", 1));
		faire ("tap", "play");
		Number[,] g = (Number[,])typeof (GridScript).GetField ("grid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (GameObject.Find ("Main Camera").GetComponent<GridScript> ());
		for (int niveau = 1; niveau <= 2; niveau++) {
			// trois 5 côte à côte sur la planche : la valeur juste sous le max, à chaque niveau
			for (int x = 0; x < 3; x++)
				g [x, 0].val = 5;
			int s = score ();
			faire ("drag 0,0 1,0 2,0");
			Assert.Equal (s + (5 + niveau - 1) * 3, score ());
			int[,] affiche = grille ();
			foreach (int[] k in cases (affiche))
				Assert.Equal (g [k [0], k [1]].val + niveau, affiche [k [0], k [1]]);
		}
	}

	[Fact]
	public void FinDePartieCumuleLeTotalGardeLeMeilleurEtAnnonceLeTheme () {
		lancer (7, ("Tuto", 1), ("BestScore", 1000), ("TotalScore", 4990), ("NumberOfUnlockedTheme", 5));
		faire ("tap", "play");
		finir ();
		int total = 4990 + score ();
		Assert.Equal (total, PlayerPrefs.GetInt ("TotalScore"));
		Assert.Equal (1000, PlayerPrefs.GetInt ("BestScore"));
		Assert.Contains ("Congrats : New Theme Unlocked", ecran);
		faire ("restart");
		finir ();
		Assert.Equal (total + score (), PlayerPrefs.GetInt ("TotalScore"));
		Assert.DoesNotContain ("New Theme Unlocked", ecran);
	}

	[Fact]
	public void PlancheMorteSauveeUneFoisApresHuitCoups () {
		lancer (7, ("Tuto", 1));
		faire ("tap", "play");
		Assert.True (finir () < 8);
		Assert.DoesNotContain ("sauv", log.ToString ());
		// secours permis sur la planche morte, mais le doigt se lève sans case choisie
		for (int i = 0; i < 9; i++)
			faire ("drag");
		Assert.DoesNotContain ("Exception", log.ToString ());
		lancer (1, ("Tuto", 1));
		faire ("tap", "play");
		Assert.True (finir () > 8);
		Assert.Contains ("sauveé !", log.ToString ());
	}

	[Fact]
	public void ThemesDebloquesParMeilleurScoreEtParTotal () {
		lancer (1, ("Tuto", 1), ("BestScore", 199), ("TotalScore", 5000));
		Assert.Contains ("1[x] 2[-]", ecran);
		Assert.Contains ("10[ ]", ecran);
		lancer (1, ("Tuto", 1), ("BestScore", 200), ("TotalScore", 4999));
		Assert.Contains ("1[x] 2[ ]", ecran);
		Assert.Contains ("10[-]", ecran);
	}
}
