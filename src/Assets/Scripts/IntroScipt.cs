/*
 * Drives the title screen: on Start it fits three backgrounds to the screen and hides the menu
 * objects, and start() shows them once, fires the intro animation and destroys the blur.
 */
using UnityEngine;
using UnityEngine.UI;

//	comportement de l' intro 
// il faut la sentir la classe pour comprendre
public class IntroScipt : MonoBehaviour {

	public GameObject vignette;
	public GameObject background;
	public GameObject blur;

	public GameObject playButton;
	public GameObject themeButton;
	public GameObject best;
	public GameObject score;
	public GameObject option;

	Animator anim;

	public Button creditButton;

	bool actif;

	// Use this for initialization
	void Start () {
		ini ();
	}


	public void ini(){
		anim = GetComponent<Animator> ();	
		CameraScript.iniScreenSize (vignette);
		CameraScript.iniScreenSize (background);
		CameraScript.iniScreenSize (blur);
		playButton.SetActive (false);
		themeButton.SetActive (false);
		best.SetActive (false);
		score.SetActive (false);
		option.SetActive (false);
	}

	public void start(){
		// actif makes start run once; a second pass would reach the blur already destroyed.
		if (!actif) {
			anim.SetTrigger ("start");
			playButton.SetActive (true);
			themeButton.SetActive (true);
			best.SetActive (true);
			score.SetActive (true);
			option.SetActive (true);
			Destroy (blur);
			actif = true;
		}
	}

	public void credit(){
		anim.SetTrigger ("credit");
		// Disabling the button stops it from retriggering the credit animation.
		creditButton.enabled = false;

	}

	public void StartEnd(){
		this.gameObject.SetActive (false);

	}
}
