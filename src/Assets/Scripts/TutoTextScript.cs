/*
 * Shows the tutorial texts in order. nextTutoText hides the current text and moves the index
 * forward. nextText shows the text at that index. After the last entry, finTuto saves the tutorial
 * as done, turns sound back on and returns to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutoTextScript : MonoBehaviour {
    
    private string[] textTuto = {
                     "Welcome to shard",
                     "Sweap to create a chain of at least 3 same numbers",
                     "The value of the last number will be increased by one",
                     "Use your finger to create a chain",
                     "Keep playing until you form a 4",
                     "You got it !"
    };

    Animator anim;

    public GameObject nextTextGO;

    int tutoPos;


    public void nextTutoText()
    {
        // On "You got it !" (index 5), the next step ends the tutorial instead.
        if (tutoPos < textTuto.Length-1)
        {
            anim.SetBool("Visible", false);
            tutoPos++;

        }

        else
        {
            finTuto();
        }
        
    }

    public void clickToContinue()
    {
        // Steps 3 and 4 move on only through play, via TutoScript.validationTuto, so a click is
        // ignored there.
        if (tutoPos < 3 || tutoPos > 4)
            nextTutoText();
    }

    void finTuto()
    {
        PlayerPrefs.SetInt("Tuto", 1);
        PlayerPrefs.SetInt("MusicON", 1);
        PlayerPrefs.SetInt("EffectON", 1);
        GameObject.Find("Main Camera").GetComponent<CameraScript>().retourMenu();
    }

	void Start ()
    {
        GetComponent<Text>().text = textTuto[tutoPos];
        anim = GetComponent<Animator>();
    }
	

    public void nextText()
    {

        if (tutoPos < textTuto.Length)
            GetComponent<Text>().text = textTuto[tutoPos];

        anim.SetBool("Visible", true);

        // Index 3 spawns the grid and hides the continue button.
        if (tutoPos == 3)
        {
            GameObject.Find("Tuto").GetComponent<TutoScript>().appratitionGrille();
            nextTextGO.SetActive(false);
        }
    }
}
