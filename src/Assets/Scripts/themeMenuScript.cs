/*
 * Opens and closes the theme panel: each click flips the animator's ThemeIn flag and hides or
 * shows the play button, the options and the other menu buttons to match.
 */
using UnityEngine;

public class themeMenuScript : MonoBehaviour
{

    Animator anim;

    public GameObject playButton;
    public GameObject themeButton;
    public GameObject best;
    public GameObject score;
    public GameObject options;

    void Start ()
    {
        anim = GetComponent<Animator>();
        // The animator stays off until the first click, so nothing plays on load.
        anim.enabled = false;
	}

    public void click()
    {

        // ThemeIn true means the panel is open, so this click closes it and brings the menu back.
        if (anim.GetBool("ThemeIn"))
        {
            anim.SetBool("ThemeIn", false);
            playButton.SetActive(true);

            themeButton.GetComponent<ButtonAppearScript>().appear(true);
            best.GetComponent<ButtonAppearScript>().appear(true);
            score.GetComponent<ButtonAppearScript>().appear(true);

            options.SetActive(true);
        }

        else
        {
            anim.SetBool("ThemeIn", true);
            anim.enabled = true;
            playButton.SetActive(false);

            themeButton.GetComponent<ButtonAppearScript>().appear(false);
            best.GetComponent<ButtonAppearScript>().appear(false);
            score.GetComponent<ButtonAppearScript>().appear(false);

            options.SetActive(false);
        }
    }
}
