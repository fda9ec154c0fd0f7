/*
 * Runs the tutorial version of the grid game. On first launch (Tuto flag 0) it hides the intro and
 * mutes music and effects; otherwise it hides the tutorial. TutoTextScript steps through the
 * texts, asks this class to spawn the grid, and later restores the sound. Input drives selection
 * through the base GridScript, and nouveauNombre always places a 2. Ads are initialized at start.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class TutoScript : GridScript {

    /// <summary>
    /// Whether the first validated chain has already moved the text on.
    /// </summary>
    bool premier3;
    /// <summary>
    /// Input is ignored until TutoTextScript reaches step 3 and spawns the grid.
    /// </summary>
    bool gridHasSpawn;
    TutoTextScript text;
    public GameObject Intro;
    public GameObject Tuto;

    [SerializeField]
    string gameID;

    void Start()
    {
        DontDestroyOnLoad(GameObject.Find("ShardBackground"));

        text = GameObject.Find("TutoText").GetComponent<TutoTextScript>();

        if (PlayerPrefs.GetInt("Tuto", 0) == 0)
        {
            Intro.GetComponent<IntroScipt>().ini();
            Intro.SetActive(false);
            // Sound is muted for the tutorial; TutoTextScript.finTuto sets both back to 1.
            PlayerPrefs.SetInt("MusicON", 0);
            PlayerPrefs.SetInt("EffectON", 0);
        }
        else
        {
            Tuto.SetActive(false);
        }


        // The grid animator stays off until the player forms a 4.
        jeu.GetComponent<Animator>().enabled = false;


        gameID = "YOUR_UNITY_ADS_GAME_ID";

        Debug.Log(gameID);
        Advertisement.Initialize(gameID, true);
    }
    

    public void appratitionGrille()
    {
        nouvellePartie();
        gridHasSpawn = true;
    }

    public override void validationTuto(int val)
    {
        
        // Reaching 4 moves on to the last text and shows the continue button; the first-chain step
        // below can also fire in the same call.
        if (val == 4)
        {
            text.nextTutoText();
            jeu.GetComponent<Animator>().enabled = true;
            text.nextTextGO.SetActive(true);
        }

        // The first chain ever moves the text from "Use your finger" to "Keep playing until you
        // form a 4".
        if (!premier3)
        {
            text.nextTutoText();
            premier3 = true;
        }
    }

	void Update ()
    {
        if (gridHasSpawn)
        {
            // Releasing validates the chain, and pressing allows numbers to be added again.
            if (Input.GetButtonUp("Fire1"))
            {
                validerSelection();
            }

            if (Input.GetButtonDown("Fire1"))
            {
                ajoutPossible = true;
            }
        }

    }

    /// <summary>
    /// A finished game just starts a new tutorial grid.
    /// </summary>
    public override void fin()
    {
        nouvellePartie();
    }
    
    public override void nouveauNombre(int x, int y)
    {
        grid[x, y].nouveauNombre();
        // Every tutorial number is a 2, so chains raise values one step at a time until a 4
        // appears.
        grid[x, y].val = 2;
        GameObject nb = Instantiate(nombre);

        nb.transform.FindChild("NombreSprite").GetComponent<SpriteRenderer>().enabled = true;

        // Column x sits (x − 1.5) steps from zero, e.g. x = 0 at −1.5 steps and x = 3 at +1.5;
        // rows are offset by the grid's own height.
        nb.transform.position = new Vector3(x * (tailleNombre + espaceEntreNombre) - 1.5f * (tailleNombre + espaceEntreNombre),
                                                y * (tailleNombre + espaceEntreNombre) + jeu.transform.position.y,
                                                -10.1f);

        nb.GetComponent<NumberObjectScript>().coloriser(grid[x, y].val);
        nb.GetComponent<NumberObjectScript>().afficherValeur(grid[x, y].val + updateCount);
        nb.GetComponent<NumberObjectScript>().init(this, x, y);

        nb.transform.SetParent(jeu.transform);

        // Any old object in the cell is destroyed, so each cell holds one.
        if (gridGO[x, y] != null)
        {
            Destroy(gridGO[x, y]);
        }
        gridGO[x, y] = nb;
    }
}
