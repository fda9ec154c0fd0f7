/*
 * Shows a stored score once at start: BestScore when bestScore is true, otherwise TotalScore,
 * showing 0 if it was never saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeScoreScript : MonoBehaviour {

    public bool bestScore = true;
    void Start()
    {
        if (bestScore)
        {
            GetComponent<Text>().text = "" + PlayerPrefs.GetInt("BestScore",0);
        }
        else
        {
            GetComponent<Text>().text = "" + PlayerPrefs.GetInt("TotalScore",0);
        }
    }
}
