using UnityEngine;

// fait entrer ou sortir un bouton du menu par son animation
public class ButtonAppearScript : MonoBehaviour {

	public void appear(bool visible){
		GetComponent<Animator> ().SetBool ("Appear", visible);
	}
}
