using UnityEngine;

// comportement des boutons son et musique
public class OptionsScript : MonoBehaviour {

	PlayerPrefScipt playerPref;

	// Use this for initialization
	void Start () {
		ini ();
	}

	//recupère la variable correpondant au audio.
	private void ini(){
		playerPref = GameObject.Find ("PlayerPref").GetComponent<PlayerPrefScipt> ();
	}

	public void disable(){
		GetComponent<Animator> ().enabled = false;
	}

	//fais jouer la musque si le toggle est sur on. stop la musique sinon
	public void enableMusic (){
				//initialise si necessaire
				if ( playerPref == null){
						ini();
				}
				if (playerPref.music.isOn) {
						// Stores 1 or 0 and switches the audio source to match the toggle at once.
						PlayerPrefs.SetInt ("MusicON", 1);
						playerPref.audio.enabled = true;
				} else {
						PlayerPrefs.SetInt ("MusicON", 0);
						playerPref.audio.enabled = false;
			
				}
	}

	//stocke l'etat du toggle dans le player pref
	public void enableEffect(){
		//initialise si necessaire
		if ( playerPref == null){
			ini();
		}
		if (playerPref.effect.isOn) {
			// GridScript reads EffectON, defaulting to 1, before playing its merge sound.
			PlayerPrefs.SetInt ("EffectON", 1);
		} else {
			PlayerPrefs.SetInt ("EffectON", 0);
				}
		}
}
