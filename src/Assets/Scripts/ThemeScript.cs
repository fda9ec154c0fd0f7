/*
 * One theme entry in the theme menu; at start it reads the unlock state and the current theme from
 * the persistent PlayerPref object and sets its toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeScript : MonoBehaviour
{

    PlayerPrefScipt prefScript;
    Toggle toggle;
    public int themeID;

    void Start()
    {
        prefScript = GameObject.Find("PlayerPref").GetComponent<PlayerPrefScipt>();

        toggle = GetComponentInChildren<Toggle>();

       toggle.isOn = false;



        // Locked themes stay visible but cannot be clicked.
        if (!prefScript.themeUnlock(themeID))
        {
            toggle.interactable = false;
        }

        if (prefScript.themeInUse() == themeID)
        {
            toggle.isOn = true;
            // Disabled so the active theme cannot be unchecked.
            toggle.enabled = false;
        }
    }

    public void clickOnTheme()
    {
        // Only a toggle being switched on selects a theme; unchecking does nothing.
        if (toggle.isOn)
        {
            enableTheme();
        }
    }

    void enableTheme()
    {
        prefScript.newThemeInUse(themeID);
    }
    
}
