using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// Le lanceur fait la part de Unity : il construit les deux scènes depuis le code avec les vrais scripts,
// fait tourner les frames, change les commandes tapées en touches et en clics, et affiche l'écran.
public class Lanceur {

	// une seconde et demie à 50 frames par seconde : les animations (une seconde) et les coroutines finissent
	const int FRAMES_PAR_COMMANDE = 75;

	int scene;

	public static void Main (string[] args) {
		Lanceur lanceur = new Lanceur ();
		Console.WriteLine (lanceur.ecran () + "> ");
		string ligne;
		while ((ligne = Console.ReadLine ()) != null && ligne.Trim () != "quit")
			Console.WriteLine (lanceur.commande (ligne) + "> ");
	}

	// un lancement du jeu : la scène 0, avec les PlayerPrefs gardés du lancement d'avant
	public Lanceur () {
		Host.Reset ();
		Host.buildScene = construireScene;
		construireScene (0);
		attendre ();
	}

	void attendre () {
		for (int i = 0; i < FRAMES_PAR_COMMANDE; i++)
			Host.RunFrame ();
	}

	public string commande (string ligne) {
		string[] mots = ligne.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string message = "";
		try {
			switch (mots.Length > 0 ? mots [0] : "") {
			case "tap": cliquer ("Intro"); break;
			case "credit": cliquer ("Credit"); break;
			case "next": cliquer ("Next"); break;
			case "play": cliquer ("Play"); break;
			case "themes": cliquer ("Theme"); break;
			case "theme": cliquer ("Theme " + mots [1]); break;
			case "options": cliquer (optionsSorties () ? "Retour" : "Option"); break;
			case "music": cliquer ("Music"); break;
			case "effect": cliquer ("Effect"); break;
			case "drag": glisser (mots.Skip (1).Select (c => c.Split (',').Select (int.Parse).ToArray ()).ToArray ()); break;
			case "restart": cliquer ("Restart"); break;
			case "menu": cliquer ("Menu"); break;
			default: message = "Commande inconnue : " + ligne + "\n"; break;
			}
		} catch (Exception) {
			message = "Commande mal formée : " + ligne + "\n";
		}
		attendre ();
		return message + ecran ();
	}

	// clic du joueur sur un bouton ou un toggle qu'il voit
	void cliquer (string nom) {
		GameObject go = GameObject.Find (nom);
		if (go == null || !visible (go))
			return;
		if (go.GetComponent<Button> () != null)
			go.GetComponent<Button> ().OnPointerClick (null);
		else
			go.GetComponent<Toggle> ().OnPointerClick (null);
	}

	// le doigt appuie, passe sur chaque case avec une frame entre deux, puis se lève
	void glisser (int[][] cases) {
		NumberObjectScript[] nombres = cases.Select (c => nombre (c [0], c [1])).ToArray ();
		Host.Fire1 (true);
		Host.RunFrame ();
		foreach (NumberObjectScript n in nombres) {
			if (n != null)
				n.gameObject.SendMessage ("OnMouseOver");
			Host.RunFrame ();
		}
		Host.Fire1 (false);
	}

	static NumberObjectScript nombre (int x, int y) {
		return UnityEngine.Object.FindObjectsOfType<NumberObjectScript> ().FirstOrDefault (n => n.x == x && n.y == y);
	}

	// le menu de fin ne se voit qu'une fois monté, ce qui est dans les options qu'une fois sorties
	static bool visible (GameObject go) {
		GameObject parent = go.transform.parent == null ? null : go.transform.parent.gameObject;
		if (parent != null && parent.name == "MenuDeFin")
			return parent.GetComponent<Animator> ().enabled;
		return parent == null || parent.name != "Options" || optionsSorties ();
	}

	static bool optionsSorties () {
		return GameObject.Find ("Options").GetComponent<Animator> ().GetBool ("OptionsIn");
	}

	// un bouton du menu que ButtonAppearScript a fait sortir
	static string sorti (GameObject go) {
		return go.GetComponent<ButtonAppearScript> () != null && !go.GetComponent<Animator> ().GetBool ("Appear") ? " (sorti)" : "";
	}

	public string ecran () {
		StringBuilder e = new StringBuilder ("== Shard, scène " + scene + " ==\n");
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text> ())
			if (t.text != "" && visible (t.gameObject))
				e.Append (t.gameObject.name + " : " + t.text + sorti (t.gameObject) + "\n");
		GameObject intro = GameObject.Find ("Intro");
		if (intro != null)
			e.Append ("Intro à l'écran" + (intro.GetComponent<Animator> ().GetBool ("credit") ? ", crédits en cours" : "") + "\n");
		if (UnityEngine.Object.FindObjectsOfType<NumberObjectScript> ().Length > 0)
			for (int y = 3; y >= 0; y--) {
				for (int x = 0; x < 4; x++) {
					NumberObjectScript n = nombre (x, y);
					Color c = n.GetComponent<SpriteRenderer> ().color;
					bool choisi = n.getAnimator () != null && n.getAnimator ().GetBool ("estSelectionner");
					e.Append (string.Format ("{0,4}{1} #{2:X2}{3:X2}{4:X2}", n.GetComponent<TextMesh> ().text, choisi ? "*" : " ", (int)Math.Round (c.r * 255), (int)Math.Round (c.g * 255), (int)Math.Round (c.b * 255)));
				}
				e.Append ("\n");
			}
		e.Append ("Boutons : " + string.Join (", ", UnityEngine.Object.FindObjectsOfType<Button> ().Where (b => visible (b.gameObject))
			.Select (b => b.gameObject.name + sorti (b.gameObject) + (b.interactable && b.enabled ? "" : " (inactif)"))));
		string themes = "";
		e.Append ("\nOptions " + (optionsSorties () ? "sorties" : "rentrées") + " :");
		foreach (Toggle t in UnityEngine.Object.FindObjectsOfType<Toggle> ()) {
			string etat = t.isOn ? "[x]" : t.interactable ? "[ ]" : "[-]";
			ThemeScript theme = t.GetComponent<ThemeScript> ();
			if (theme != null)
				themes += " " + theme.themeID + etat;
			else
				e.Append (" " + t.gameObject.name + etat);
		}
		e.Append (GameObject.Find ("PlayerPref").GetComponent<AudioSource> ().enabled ? ", la musique joue\n" : ", pas de musique\n");
		GameObject menu = GameObject.Find ("ThemeMenu");
		if (menu != null)
			e.Append ("Thèmes ([x] en usage, [-] verrouillé)" + (menu.GetComponent<Animator> ().GetBool ("ThemeIn") ? ", menu ouvert" : "") + " :" + themes + "\n");
		e.Append ("Fond : " + GameObject.Find ("ShardBackground").GetComponent<SpriteRenderer> ().sprite.name + "\n");
		foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource> ())
			if (a.isPlaying) {
				e.Append ("Son de chaîne joué\n");
				a.Stop ();
			}
		GameObject fin = GameObject.Find ("MenuDeFin");
		if (fin != null && fin.GetComponent<Animator> ().enabled)
			e.Append ("Menu de fin monté\n");
		return e.ToString ();
	}

	void construireScene (int i) {
		scene = i;
		CameraScript cam = commun ();
		if (i == 0)
			menu (cam);
		else
			jeu (cam);
	}

	// ce que les deux scènes partagent : la caméra et son fondu, les options et leur bouton
	static CameraScript commun () {
		GameObject camera = objet ("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		camera.AddComponent<Animator> ();
		CameraScript cam = camera.AddComponent<CameraScript> ();
		GameObject canvas = objet ("Canvas", camera);
		objet ("Vignette", canvas);
		GameObject fondu = objet ("FadeScreen", canvas);
		fondu.AddComponent<RestartScript> ();
		cam.fadeScreen = fondu.AddComponent<Animator> ();
		cam.fadeScreen.AddParameterEvent ("Fade", true, "Restart");
		cam.fadeScreen.AddParameterEvent ("FadeMenu", true, "Menu");
		GameObject options = objet ("Options");
		OptionsScript os = options.AddComponent<OptionsScript> ();
		cam.options = options.AddComponent<Animator> ();
		cam.options.AddParameterEvent ("OptionsIn", false, "disable");
		toggle (objet ("Music", options), os.enableMusic);
		toggle (objet ("Effect", options), os.enableEffect);
		bouton ("Retour", cam.optionClick, options);
		cam.optionButton = bouton ("Option", cam.optionClick);
		return cam;
	}

	// scène 0 : le tuto, le menu, les thèmes et l'intro
	static void menu (CameraScript cam) {
		// PlayerPref d'abord : il trouve BestScore avant que le tuto ou l'intro ne le cachent
		objet ("ShardBackground").AddComponent<SpriteRenderer> ();
		GameObject pref = objet ("PlayerPref");
		pref.tag = "Pref";
		pref.AddComponent<AudioSource> ();
		PlayerPrefScipt pps = pref.AddComponent<PlayerPrefScipt> ();
		pps.backgroundSprite = Enumerable.Range (1, 18).Select (n => new Sprite { name = "theme " + n }).ToArray ();

		GameObject tuto = objet ("Tuto");
		TutoScript ts = tuto.AddComponent<TutoScript> ();
		ts.Tuto = tuto;
		ts.jeu = objet ("Jeu", tuto);
		ts.jeu.AddComponent<Animator> ();
		ts.nombre = prefab<NumberTuto> ();
		ts.link = lien ();
		ts.option = cam.optionButton.gameObject;
		Text texteTuto = texte ("TutoText", tuto);
		TutoTextScript tts = texteTuto.gameObject.AddComponent<TutoTextScript> ();
		texteTuto.gameObject.AddComponent<Animator> ().AddParameterEvent ("Visible", false, "nextText");
		tts.nextTextGO = bouton ("Next", tts.clickToContinue, tuto).gameObject;

		GameObject menuTheme = objet ("ThemeMenu");
		menuTheme.AddComponent<Animator> ();
		themeMenuScript tm = menuTheme.AddComponent<themeMenuScript> ();
		for (int n = 1; n <= 18; n++) {
			GameObject theme = objet ("Theme " + n, menuTheme);
			theme.tag = "Theme";
			ThemeScript th = theme.AddComponent<ThemeScript> ();
			th.themeID = n;
			toggle (theme, th.clickOnTheme);
		}
		pps.bestScore = entrant (texte ("BestScore"));
		tm.best = pps.bestScore.gameObject;
		tm.score = entrant (texte ("TotalScore")).gameObject;
		tm.score.AddComponent<ThemeScoreScript> ().bestScore = false;
		tm.themeButton = entrant (bouton ("Theme", tm.click)).gameObject;
		tm.playButton = bouton ("Play", cam.nouvellePartie).gameObject;
		tm.options = cam.optionButton.gameObject;

		GameObject intro = objet ("Intro");
		IntroScipt i = intro.AddComponent<IntroScipt> ();
		intro.AddComponent<Animator> ().AddParameterEvent ("start", true, "StartEnd");
		intro.AddComponent<Button> ().onClick.AddListener (i.start);
		i.vignette = objet ("Vignette", intro);
		i.background = objet ("Background", intro);
		i.blur = objet ("Blur", intro);
		i.creditButton = bouton ("Credit", i.credit, intro);
		i.playButton = tm.playButton;
		i.themeButton = tm.themeButton;
		i.best = tm.best;
		i.score = tm.score;
		i.option = tm.options;
		ts.Intro = intro;
	}

	// scène 1 : la grille sur la caméra, le score et le menu de fin
	static void jeu (CameraScript cam) {
		GridScript grille = cam.gameObject.AddComponent<GridScript> ();
		grille.nombre = prefab<NumberObjectScript> ();
		grille.link = lien ();
		grille.jeu = objet ("Jeu");
		grille.option = cam.optionButton.gameObject;
		grille.audio = cam.gameObject.AddComponent<AudioSource> ();
		grille.scoreText = texte ("Score");
		grille.scoreText.gameObject.AddComponent<Animator> ();
		GameObject fin = objet ("MenuDeFin");
		cam.menuDeFin = fin.AddComponent<Animator> ();
		RestartScript restart = cam.fadeScreen.GetComponent<RestartScript> ();
		bouton ("Restart", restart.Restart, fin);
		bouton ("Menu", restart.Menu, fin);
		texte ("BestScore", fin);
		cam.congrats = texte ("Congrats", fin);
	}

	static GameObject objet (string nom, GameObject parent = null) {
		GameObject go = new GameObject (nom);
		if (parent != null)
			go.transform.SetParent (parent.transform);
		return go;
	}

	static Button bouton (string nom, Action clic, GameObject parent = null) {
		Button b = objet (nom, parent).AddComponent<Button> ();
		b.onClick.AddListener (clic);
		return b;
	}

	static void toggle (GameObject go, Action clic) {
		go.AddComponent<Toggle> ().onValueChanged.AddListener (clic);
	}

	static Text texte (string nom, GameObject parent = null) {
		return objet (nom, parent).AddComponent<Text> ();
	}

	// un élément du menu que ButtonAppearScript fait entrer et sortir
	static T entrant<T> (T c) where T : Component {
		c.gameObject.AddComponent<Animator> ().SetBool ("Appear", true);
		c.gameObject.AddComponent<ButtonAppearScript> ();
		return c;
	}

	// le prefab d'un nombre, hors de la scène ; celui du tuto a son NombreSprite
	static GameObject prefab<T> () where T : NumberObjectScript, new () {
		GameObject p = objet ("Nombre");
		p.AddComponent<SpriteRenderer> ();
		p.AddComponent<Animator> ();
		p.AddComponent<TextMesh> ();
		p.AddComponent<T> ();
		if (typeof (T) == typeof (NumberTuto))
			objet ("NombreSprite", p).AddComponent<SpriteRenderer> ();
		Host.Prefab (p);
		return p;
	}

	static GameObject lien () {
		GameObject l = objet ("Lien");
		l.AddComponent<SpriteRenderer> ();
		l.AddComponent<linkScript> ();
		Host.Prefab (l);
		return l;
	}
}
