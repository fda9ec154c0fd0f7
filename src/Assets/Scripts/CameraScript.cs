using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Runs the end-of-game animation and menu, the sliding options panel and the fade triggers. It
/// expects an Animator on this object and an object named "PlayerPref" in the scene.
/// </summary>
public class CameraScript : MonoBehaviour {
	
	bool fin = false;
	bool move =false;
	Animator anim;

	public Animator fadeScreen;

	bool inOption;
	bool optionMoving;
	PlayerPrefScipt playerPref;

	public Animator options;
	public Animator menuDeFin;

	GameObject vignette;
	GameObject fade;

	public Button optionButton;
	public Text congrats;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		anim.enabled = false;
		options.enabled = false;
		if(menuDeFin != null)
			menuDeFin.enabled = false;
		playerPref = GameObject.Find ("PlayerPref").GetComponent<PlayerPrefScipt>();
		vignette = this.transform.FindChild("Canvas").FindChild("Vignette").gameObject;
		fade = this.transform.FindChild("Canvas").FindChild("FadeScreen").gameObject;

		iniScreenSize(vignette);
		iniScreenSize(fade);
	
	}
	
	/// <summary>
	/// menuFin clears fin, so the end menu is set up only once after the end animation finishes.
	/// Option moves are ignored while fin is set.
	/// </summary>
	void FixedUpdate () {
		if (fin) {
			finAnimation ();
			if(move){
				menuFin();
			}
		}
		if (optionMoving && !fin) {
			if(inOption){
				optionIn();
			}
			else{
				optionOut();
			}		
		}
	}

	//initialisation de fond sur un objet selon la taille d'un sprite renderer apres avoir redimensionné la camera
	public static void iniScreenSize(GameObject go){
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		// Objects without a SpriteRenderer keep their scale.
		if (sr == null) {
			return;
		}
		// Width and height of the sprite in world co-ordinates
		float imageWidth = sr.sprite.bounds.size.x;
		float imageHeight = sr.sprite.bounds.size.y;
		// Height of orthographic or vertical-FOV cameras is **exactly twice** its `orthographicSize` or `fieldOfView` value, so:
		float cameraHeight = Camera.main.orthographicSize * 2;
		// Width of the camera is the camera height * aspect ratio (you may want to use a custom-calculated aspect ratio)
		float cameraWidth = cameraHeight / Screen.height * Screen.width;
		// Example: orthographicSize 5 on a 1080x1920 screen gives a 10 x 5.625 view. A 1x1 sprite
		// then gets a scale of about (23.06, 41).
		go.transform.localScale = new Vector2 (cameraWidth /imageWidth*4.1f,cameraHeight/imageHeight*4.1f);

	}


	public void finDeParte(){
		// lance l'animation de fin
		anim.enabled = true;
		playerPref.setBestScore ();
		fin = true;

		// Blocks the options panel from opening during the end sequence.
		optionButton.interactable = false;
	}

	private void menuFin(){
		menuDeFin.enabled = true;
		int nbThemeDebloque = playerPref.getNumberOfUnlockedTheme ();
		// The stored count defaults to 1. The message shows and the count is saved only when more
		// themes are unlocked than stored, so each new unlock is announced once.
		int number=PlayerPrefs.GetInt("NumberOfUnlockedTheme",1);
		if (nbThemeDebloque > number) {
			//Afficher le texte du nombre de Theme de plus disponible
			congrats.text= "New Theme Unlocked";
			PlayerPrefs.SetInt("NumberOfUnlockedTheme",nbThemeDebloque);	
		}
		fin = false;
	}

	private void finAnimation(){
		// normalizedTime above 1 means the layer 0 state has played through at least once.
		if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f && !anim.IsInTransition(0))
		   {
			move = true;
		}

	}

	public void nouvellePartie(){
		fadeScreen.SetTrigger ("Fade");
	}
	public void retourMenu(){
		fadeScreen.SetTrigger ("FadeMenu");
	}

	public void optionClick(){
		optionMoving = true;
		// optionMoving is never cleared, so FixedUpdate re-applies the current panel state every
		// physics step.
		inOption = !inOption;
	}

	private void optionIn(){
		options.enabled = true;
		options.SetBool ("OptionsIn", true);
		optionButton.interactable = false;
	}



	private void optionOut(){
		options.SetBool ("OptionsIn", false);
		optionButton.interactable = true;
	}


}
