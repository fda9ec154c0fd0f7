/*
 * Runs the 4 by 4 number grid, where each cell pairs a Number in grid with a spawned sprite in
 * gridGO at the same indices, and the two must be kept in step. Pressing the fire button opens a
 * selection, ajouterNombre grows or shrinks a chain of orthogonally adjacent equal cells while
 * drawing link objects between them, and releasing the button calls validerSelection. A chain of
 * three or more respawns every cell but the last, raises the last by one and adds to the score;
 * hitting the cap raises a display offset for the whole board. The game ends when no cell passes
 * coupAdjacentPossible, unless an armed reroll rescues it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GridScript : MonoBehaviour {
	
	/// <summary>
	/// Sets both array sizes and every board loop; the -1.5 column offset in nouveauNombre centres
	/// exactly four columns.
	/// </summary>
	private const int GRID_SIZE = 4;
	
	protected Number[,] grid;
	protected GameObject[,] gridGO;
	public GameObject nombre;
		
	public GameObject link;
	protected List<GameObject> linkList;

	public Text scoreText;
	Animator scoreAnim;

	public GameObject jeu;
	public float tailleNombre = 10f;
	public float espaceEntreNombre = 0.2f;

	/// <summary>
	/// Set on fire-button press and cleared by validerSelection, so cells can join a chain only
	/// while the button is held.
	/// </summary>
	protected bool ajoutPossible=false;
	private bool partieFini=false;

	public GameObject option;

	/// <summary>
	/// Reroll mechanism: saveCount counts releases while no reroll is armed, and after saveMinVal
	/// (8) of them this becomes true, allowing one rescue of a dead board.
	/// </summary>
	bool allowedResetSpawn = false;
	int saveCount = 0;

	int saveMinVal = 8;

	/// <summary>
	/// A merge hits the cap when its stored value reaches maxVal - updateCount; maxValReached
	/// raises both together, so that threshold stays 6 while the offset grows.
	/// </summary>
	int maxVal = 6;

	int score=0;
	List<int> nombreX = new List<int>();
	List<int> nombreY  = new List<int>();

	public AudioSource audio;

	/// <summary>
	/// New games between interstitial ads; the running count lives in PlayerPrefs under
	/// CurrentAdCount.
	/// </summary>
	int maxAdCount= 5;

	/// <summary>
	/// Added to every stored value before display and scoring, so a stored 2 shows as 3 once this
	/// is 1.
	/// </summary>
	protected int updateCount = 0;

	// Use this for initialization

	
	void Start () {
		nouvellePartie ();
	}
	
	public void nouvellePartie(){
		// Regenerates until at least 8 cells each pass coupAdjacentPossible, so a fresh board is
		// not nearly dead; each pass destroys the previous sprites.
		do {
			generationGrille ();
		} while (nbCoupPossible () < 8);

		// Counts this game; once the count reaches 5, ShowAd runs and resets it to 0.
		PlayerPrefs.SetInt ("CurrentAdCount", PlayerPrefs.GetInt("CurrentAdCount",0)+1);

		if (PlayerPrefs.GetInt ("CurrentAdCount",0)>= maxAdCount )
			ShowAd ();
			
		nombreX = new List<int> ();
		nombreY  = new List<int>();
		linkList = new List<GameObject> ();
		if (scoreText != null) {
			scoreAnim = scoreText.GetComponent<Animator>();
			}
		partieFini = false;

	}

	// generation d'une grille de taille [GRID_SIZ , GRID_SIZE]
	// et stockage dans la variable grid
	// ET creer les Number Object du tableaux
	private void generationGrille(){
		if(gridGO!=null){
			Debug.Log("rechargement");
			for (int i=0;i<GRID_SIZE;i++){
				for (int j=0;j<GRID_SIZE;j++){
					Destroy (gridGO[i,j]);
				}
			}
		}
		grid = new Number[GRID_SIZE,GRID_SIZE];
		gridGO = new GameObject[GRID_SIZE,GRID_SIZE];
		for (int i=0; i<GRID_SIZE;i++){
			for (int j=0;j<GRID_SIZE;j++){
				grid[i,j]=new Number();
				nouveauNombre(i,j);
			}
		}
		if (scoreText != null) {
			scoreText.text = score.ToString ();
		}

	}


	void Update () {
		if (Input.GetButtonUp ("Fire1")) {
			validerSelection();
		}else if (Input.GetButtonDown ("Fire1")) {
			ajoutPossible=true;
		}

	}

	//Création d'un nouveau nombre d'un certaint type
	public virtual void nouveauNombre (int x,int y){
		// Rerolls the existing Number in place, so a caller that must keep a cell's value copies
		// it first, as validerSelection does.
		grid [x, y].nouveauNombre ();
		GameObject prefab = Instantiate (nombre);
		// With size 10 and gap 0.2, column 0 sits at -15.3 and column 3 at 15.3, centred on x = 0;
		// rows climb from the jeu object's y.
		prefab.transform.position = new Vector3 ((x * (tailleNombre + espaceEntreNombre) - 1.5f * (tailleNombre + espaceEntreNombre))
		                                         //x
		                                         , (y * (tailleNombre + espaceEntreNombre) + jeu.transform.position.y)   //y
		                                         , -10.1f);

		prefab.GetComponent<NumberObjectScript> ().coloriser (grid [x, y].val);
		prefab.GetComponent<NumberObjectScript> ().afficherValeur (grid [x, y].val + updateCount);
		prefab.GetComponent<NumberObjectScript> ().init (this, x, y);
		prefab.transform.SetParent (jeu.transform);

		// Destroying the old sprite keeps gridGO at one object per cell.
		if (gridGO [x, y] != null) {
			Destroy (gridGO [x, y]);
				}

		gridGO [x, y] = prefab;

	}
	
	public void ajouterNombre (int x,int y)	{
		if (ajoutPossible) {
			// Checks run against the last picked cell; the first pick passes every check because
			// the lists are empty.
			if (nombreAdjacent (x, y)) {
				if (!nombreDejaPresent (x, y) && nombreMemeValeur (x, y)) {
					nombreX.Add (x);
					nombreY.Add (y);
					gridGO [x, y].GetComponent<NumberObjectScript> ().getAnimator ().SetBool ("estSelectionner", true);
						if (nombreX.Count >1) {
							addLink (gridGO [nombreX[nombreX.Count-2],nombreY[nombreY.Count-2]], gridGO [nombreX[nombreX.Count-1],nombreY[nombreY.Count-1]], gridGO[nombreX[0],nombreY[0]]);
						}

				} else if (nombrePrecedent (x, y)) {
					// Touching the second-to-last cell undoes the latest pick: its highlight is
					// cleared and it is dropped from both lists.
					gridGO [nombreX [nombreX.Count - 1], nombreY [nombreY.Count - 1]].GetComponent<NumberObjectScript> ().getAnimator ().SetBool ("estSelectionner", false);
					nombreX.RemoveAt (nombreX.Count - 1);
					nombreY.RemoveAt (nombreY.Count - 1);

					removeLink(linkList.Count-1);
					if (linkList.Count > 1)
						linkList.RemoveAt(linkList.Count-1);
				} 
			} 
		}
	}
	
	private bool nombreDejaPresent(int x ,int y){
			if(nombreX.Count==0)
				return false;
					for (int i=0;i<nombreX.Count;i++){
						if (nombreX[i]==x && nombreY[i]==y)
							return true;
					}
		return false;
	}
		
	
	
	private bool nombreMemeValeur(int x, int y){
		if (nombreX.Count==0)
			return true;
		
		// Compares with the chain's first cell; a cell whose value is -1 matches any chain.
		return grid [x, y].val == grid [nombreX [0], nombreY [0]].val || grid[x,y].val ==-1;
	}
	
	private bool nombreAdjacent(int x,int y){
		
		if (nombreX.Count==0)
			return true;
		
		// True for the last cell's four orthogonal neighbours and for that cell itself, false for
		// diagonals. Example: with the last pick at (1,2), (2,2) passes with dx 1 and dy 0, while
		// (2,3) fails both tests.
		return (
			(Mathf.Abs (nombreX [nombreX.Count-1] - x) <= 1 && Mathf.Abs (nombreY [nombreY.Count-1] - y) ==0)
			|| 
			(Mathf.Abs (nombreX [nombreX.Count-1] - x) ==0 && !(Mathf.Abs(nombreY [nombreY.Count-1] - y) >1))   
			) 
			;
	}

	// retourne vrai si la position est la position du nombre précédén t de la liste.
	// (cela nous permettra d'annuler notre dernier choix
	private bool nombrePrecedent(int x,int y){
		// Needs at least two picks; with one there is nothing to step back to.
		if(nombreX.Count-2<0)
			return false;

		return nombreX[nombreX.Count-2]==x && nombreY[nombreY.Count-2]==y;
	}

	// methode surchargé dans le tuto pour ecrire les choses en plus pendant le tuto
	public virtual void validationTuto(int val){
	}

	// apres selection des numbers, rechagement de ceux ci
	protected void validerSelection(){
		ajoutPossible = false;
		// Shorter chains score nothing and just lose their highlight.
		if (nombreX.Count >= 3) {

			for (int i=0;i<nombreX.Count;i++){ // gere dessin
				// All chain cells share one value, so this clears every highlight or none; it
				// matters on the cap path, where the last cell keeps its sprite instead of getting
				// a new one.
				if (grid[nombreX[i],nombreY[i]].val==(maxVal-1-updateCount)){
					gridGO [nombreX [i], nombreY [i]].GetComponent<NumberObjectScript> ().getAnimator ().SetBool ("estSelectionner", false);
										}
			}

			if (PlayerPrefs.GetInt ("EffectON",1) == 1 && audio!=null)
				audio.Play();

			// Copied before any respawn, because nouveauNombre rerolls the Number in place.
			Number n = new Number (grid [nombreX [nombreX.Count - 1],nombreY[nombreY.Count-1]]);
			for (int i=0; i<nombreX.Count-1;i++) {
				nouveauNombre (nombreX [i], nombreY [i]);
			}
			// Example: three cells storing 2 with updateCount 0 add (2+0)*3 = 6.
			score += (n.val+updateCount) * nombreX.Count;
			if (scoreAnim != null){
				scoreAnim.SetTrigger ("AddScore");
			}

			n.val++;
			validationTuto (n.val);

			// With maxVal 6 and updateCount 0, merging 5s gives 6 and takes the cap path;
			// maxValReached then sets maxVal to 7 and updateCount to 1.
			if (n.val == maxVal-updateCount){ // si on arrive au max
				maxValReached(n.val);

				StartCoroutine(EndCoroutine(nombreX [nombreX.Count - 1] , nombreY [nombreX.Count - 1]));
				}
			else{ // si on y est pas
					// Spawns a fresh sprite at the last cell, then writes the merged value back
					// over the random one nouveauNombre rolled.
					nouveauNombre (nombreX [nombreX.Count - 1], nombreY [nombreX.Count - 1]);
					grid [nombreX [nombreX.Count - 1], nombreY [nombreY.Count - 1]] = n;
					gridGO [nombreX [nombreX.Count - 1], nombreY [nombreY.Count - 1]].GetComponent<NumberObjectScript> ().coloriser (n.val);
					gridGO [nombreX [nombreX.Count - 1], nombreY [nombreY.Count - 1]].GetComponent<NumberObjectScript> ().afficherValeur (n.val+updateCount);
				}
		} else {
			for (int i=0 ; i<nombreX.Count;i++){
				gridGO [nombreX [i], nombreY [i]].GetComponent<NumberObjectScript> ().getAnimator ().SetBool ("estSelectionner", false);
				}
			}

		if (scoreText != null) {
			scoreText.text = score.ToString ();
		}

		for (int i=0;i<linkList.Count;i++){
			removeLink(i);
		}
		linkList.Clear ();


		// If the board is now dead and a reroll is armed, every selected cell except the last is
		// rerolled while the last keeps its value; this runs before the end check so the new board
		// is judged there.
		if(finDePartie() && allowedResetSpawn && nombreX.Count > 0){
			allowedResetSpawn = false;
			Debug.Log("sauveé !");
			Number n = new Number (grid [nombreX [nombreX.Count - 1],nombreY[nombreY.Count-1]]);
			for (int i=0; i<nombreX.Count-1;i++) {
				nouveauNombre (nombreX [i], nombreY [i]);
			}

			nouveauNombre (nombreX [nombreX.Count - 1], nombreY [nombreX.Count - 1]);
			grid [nombreX [nombreX.Count - 1], nombreY [nombreY.Count - 1]] = n;
			gridGO [nombreX [nombreX.Count - 1], nombreY [nombreY.Count - 1]].GetComponent<NumberObjectScript> ().coloriser (n.val);
			gridGO [nombreX [nombreX.Count - 1], nombreY [nombreY.Count - 1]].GetComponent<NumberObjectScript> ().afficherValeur (n.val+updateCount); 
		}

		// partieFini keeps fin from running twice in one game.
		if (finDePartie () && partieFini==false) {
			fin ();
		}
		nombreX.Clear ();
		nombreY.Clear();



		if (!allowedResetSpawn)
			saveCount ++;

		if (saveCount >= saveMinVal) {
			allowedResetSpawn = true;
			saveCount = 0;
		}
	}


	//methode surchage dans le tuto
	public virtual void fin()
	{
		//récupère le score total stoké dans les préférence
		int total = PlayerPrefs.GetInt ("TotalScore", 0);
		//ajoute score actuel
		total += score;
		Debug.Log (total);
		PlayerPrefs.SetInt ("TotalScore", total);
		//checke si besoin de nouvelle best score
		if (PlayerPrefs.GetInt ("BestScore") < score)
			PlayerPrefs.SetInt ("BestScore", score);
		// Expects a CameraScript on the same GameObject to play the end sequence.
		GetComponent<CameraScript> ().finDeParte ();
		partieFini = true;
	}

	void maxValReached(int val){
		if( val == maxVal-updateCount){
			maxVal++;
			updateCount++;
		}
	}

	public void afficherListe(){
		for (int i =0; i<nombreX.Count;i++){
					Debug.Log ("X : "+nombreX[i] +" Y : "+ nombreY[i]);
				}
	}

	private void addLink(GameObject oldGo,GameObject newGo, GameObject firstGo){
		GameObject linkGO = Instantiate(link);
		linkGO.GetComponent<linkScript> ().coloriser (firstGo);
		linkGO.GetComponent<linkScript> ().init (oldGo, newGo);
		linkList.Add (linkGO);
	}

	private void removeLink(int i){
		Destroy(linkList[i]);
	}

	private bool finDePartie(){
		for (int i =0; i<GRID_SIZE;i++){
			for (int j=0;j<GRID_SIZE;j++){
				if (coupAdjacentPossible(i,j))
					return false;
			}
		}
		
		return true;
	}

	private int nbCoupPossible(){
		int ret = 0;
		for (int i =0; i<GRID_SIZE;i++){
			for (int j=0;j<GRID_SIZE;j++){
				ret += (coupAdjacentPossible (i, j) ? 1 : 0);
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// A cell counts when at least two of its four orthogonal neighbours share its value, which
	/// guarantees a three-cell chain through it; posDansPlateau drops neighbours that fall off the
	/// board.
	/// </summary>
	private bool coupAdjacentPossible(int x,int y){
		
		int nombreCouple=0;
		
		for (int i =0; i<4;i++){
			
			int newX=0;
			int newY=0;
			switch (i){
				
			case 0 :
				newX=0;
				newY=1;
				break;
				
			case 1 :
				newX=0;
				newY=-1;
				break;
				
			case 2 :
				newX=1;
				newY=0;
				break;
				
			case 3 :
				newX=-1;
				newY=0;
				break;
			}
			
			if (posDansPlateau(x+newX,y+newY) && grid[x+newX,y+newY].val==grid[x,y].val)
				nombreCouple++;
		}
		
		if (nombreCouple>=2)
			return true;
		else	
			return false;
		
	}
	
	private bool posDansPlateau(int x,int y){
		return x>=0 && x < GRID_SIZE && y>=0 && y < GRID_SIZE;
	}
	
	// pub inter
	public void ShowAd(){
		PlayerPrefs.SetInt ("CurrentAdCount", 0);
		// The counter is reset even when no ad is ready; the coroutine then finds nothing showing
		// and restores option at once.
		if (Advertisement.IsReady ()) {
			Advertisement.Show();
		}
		StartCoroutine(WaitForAd());

	}

	//pause en attendant la pub video
	IEnumerator WaitForAd ()
	{
				// Hides option and polls once per frame until the ad stops showing.
				option.SetActive (false);

				while (Advertisement.isShowing)
						yield return null;

		option.SetActive (true);

		Debug.Log ("fin");
	}



	private IEnumerator EndCoroutine(int x, int y){

		// The capped cell gets a new random Number right away, but its sprite is updated only
		// after the 0.4 second animation.
		Number n = new Number ();
		n.nouveauNombre (); // car le plus grand nbre peut apparaitre
		grid [x, y] = n;

		gridGO [x, y].GetComponent<NumberObjectScript> ().getAnimator ().SetTrigger ("maxVal");
		yield return new WaitForSeconds(0.4F);

		// Every label is redrawn because updateCount has just risen, shifting the shown value of
		// all cells.
		for (int i = 0; i < GRID_SIZE; i++) {
			for(int j = 0 ; j< GRID_SIZE ; j++){
				gridGO [i, j].GetComponent<NumberObjectScript> ().afficherValeur (grid [i, j].val+updateCount);
				gridGO [i, j].GetComponent<NumberObjectScript> ().getAnimator ().SetTrigger ("changementVal");
			}
		}

		gridGO [x, y].GetComponent<NumberObjectScript> ().coloriser (n.val);
		gridGO [x, y].GetComponent<NumberObjectScript> ().afficherValeur (n.val+updateCount);
	}
}
