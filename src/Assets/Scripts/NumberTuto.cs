using UnityEngine;

// comportement des numbers qui apparieront dans le tutorial
public class NumberTuto : NumberObjectScript {

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		// Takes this object's Animator and hides the "NombreSprite" child's renderer.
		transform.FindChild ("NombreSprite").GetComponent<SpriteRenderer> ().enabled = false;
	}
}
