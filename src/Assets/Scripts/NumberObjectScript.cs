using UnityEngine;

// comportement d'un nombre de la grille.
// créé par GridScript dans nouveauNombre()
public class NumberObjectScript : MonoBehaviour {

	protected Animator anim;

	GridScript grille;
	public int x;
	public int y;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
	}

	public void init(GridScript grid, int posX, int posY){
		grille = grid;
		x = posX;
		y = posY;
	}

	// couleur de la valeur (1 à 5) dans le thème utilisé
	public void coloriser(int val){
		GetComponentInChildren<SpriteRenderer> ().color = Constante.getThemeColor (PlayerPrefs.GetInt ("ThemeInUse", 1)) [val - 1];
	}

	public void afficherValeur(int val){
		GetComponent<TextMesh> ().text = val.ToString ();
	}

	public Animator getAnimator(){
		return anim;
	}

	// le doigt passe sur le nombre : on l'ajoute à la chaine
	void OnMouseOver () {
		grille.ajouterNombre (x, y);
	}
}
