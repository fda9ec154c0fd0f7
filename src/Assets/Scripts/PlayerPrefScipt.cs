/*
 * Keeps game settings and progress in PlayerPrefs and ties them to the menu UI: the best score
 * text, the music and effect toggles, the theme toggles and the shared background sprite. The
 * object persists across scenes, and ini runs again after every level load. On each run it finds
 * the UI by name, restores the toggle states and rebuilds the sorted theme list. Theme unlocking
 * is worked out from the stored BestScore and TotalScore rather than from stored flags. The chosen
 * theme is saved as ThemeInUse, a 1-based ID that indexes both themeObjectList and
 * backgroundSprite.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class PlayerPrefScipt : MonoBehaviour
{
    public Text bestScore;
    public AudioSource audio;
    public Toggle music;
    public Toggle effect;
    public List<GameObject> themeObjectList;

    public float themeMovingSpeed;
    public Sprite[] backgroundSprite;
    /// <summary>
    /// Found by name in iniThemeList and kept alive across scenes; its sprite follows the theme in
    /// use.
    /// </summary>
    GameObject background;
    /// <summary>
    /// Set only at the end of Start, marking the instance that persists.
    /// </summary>
    bool mainPref;

    /// <summary>
    /// False during the first ini, so the intro is shown once; later level loads hide it.
    /// </summary>
    bool skipIntro;

    void Start()
    {       
        GameObject[] g = GameObject.FindGameObjectsWithTag("Pref");
        // A reloaded scene brings another Pref-tagged copy, and any copy that is not the
        // persistent one destroys itself.
        if (g.Count() > 1 && !mainPref)
        {
            Destroy(gameObject);
        }
        
        setBestScore();

        DontDestroyOnLoad(transform.gameObject);

        // ini runs before skipIntro is set, so the first scene keeps its intro.
        ini();

        mainPref = true;
        skipIntro = true;
    }
    
    public void ini()
    {
        audio = GetComponent<AudioSource>();
        // Found by name each time because these UI objects belong to the scene and are replaced on
        // every load.
        bestScore = GameObject.Find("BestScore").GetComponent<Text>();
        music = GameObject.Find("Music").GetComponent<Toggle>();
        effect = GameObject.Find("Effect").GetComponent<Toggle>();

        if (skipIntro)
        {
            GameObject g = GameObject.Find("Intro");
            if (g != null)
                g.SetActive(false);
        }
        // MusicON defaults to 1, so music plays until the player switches it off.
        if (!isMusicEnable())
        {
            audio.enabled = false;
        }

        music.isOn = isMusicEnable();
        effect.isOn = isEffectEnable();

        iniThemeList();
    }

    void OnLevelWasLoaded(int level)
    {
        ini();
    }

    void iniThemeList()
    {
        background = GameObject.Find("ShardBackground");
        themeObjectList = new List<GameObject>();
        themeObjectList.AddRange(GameObject.FindGameObjectsWithTag("Theme"));
        // Sorting by themeID makes list index themeID − 1 point to that theme, which newThemeInUse
        // relies on.
        themeObjectList = themeObjectList.OrderBy(x => x.GetComponent<ThemeScript>().themeID).ToList();
        DontDestroyOnLoad(background.gameObject);
        // Theme IDs start at 1, so theme 1 uses sprite 0.
        background.GetComponent<SpriteRenderer>().sprite = backgroundSprite[themeInUse()-1];
    }


    
    //PlayerPref Liées au nombre de thémes débloqués
    void setNumberOfUnlockedTheme()
    {
        PlayerPrefs.SetInt("NumberOfUnlockedTheme", getNumberOfUnlockedTheme());
    }

    public int getNumberOfUnlockedTheme()
    {
        int i = 1;
        for (int j = 2; j <= 18; j++)
        {
            i += (themeUnlock(j) ? 1 : 0);
        }
        return i;
    }



    // PlayerPref liées au meilleur score
    public void setBestScore()
    {
        // -1 marks a missing key, so a first launch stores 0 before it is shown.
        int best = PlayerPrefs.GetInt("BestScore", -1);
        if (best == -1)
            PlayerPrefs.SetInt("BestScore", 0);

        bestScore.text = PlayerPrefs.GetInt("BestScore",0).ToString();
    }
    


    //PlayerPref liée à l'audio
    public void enableMusic()
    {
        // Saves the music toggle as 1 or 0 and turns the AudioSource on or off to match.
        if (music.isOn)
        {
            PlayerPrefs.SetInt("MusicON", 1);
            audio.enabled = true;
        }
        else
        {
            PlayerPrefs.SetInt("MusicON", 0);
            audio.enabled = false;
        }
    }

    public bool isMusicEnable()
    {
        return PlayerPrefs.GetInt("MusicON",1) == 1;
    }

    public void enableEffect()
    {
        if (effect.isOn)
        {
            PlayerPrefs.SetInt("EffectON", 1);
        }
        else
        {
            PlayerPrefs.SetInt("EffectON", 0);
        }
    }
    public bool isEffectEnable()
    {
        return PlayerPrefs.GetInt("EffectON", 1) == 1;
    }



    //PlayerPref liées au thème
    public bool themeUnlock(int themeID)
    {
        // ID 1 is always unlocked; 2, 4 to 9 and 13 need a BestScore from 200 to 4000; 3, 10 to 12
        // and 14 to 18 need a TotalScore from 5000 to 750000; any other ID stays locked.
        bool unlock = false;
        switch (themeID)
        {
            case 1:
                unlock = true;
                break;
            case 2:
                unlock = PlayerPrefs.GetInt("BestScore", 0) >= 200;
                break;
            case 4:
                unlock = PlayerPrefs.GetInt("BestScore", 0) >= 500;
                break;
            case 5:
                unlock = PlayerPrefs.GetInt("BestScore", 0) >= 750;
                break;
            case 7:
                unlock = PlayerPrefs.GetInt("BestScore", 0) >= 1000;
                break;
            case 13:
                unlock = PlayerPrefs.GetInt("BestScore", 0) >= 1500;
                break;
            case 9:
                unlock = PlayerPrefs.GetInt("BestScore", 0) >= 2000;
                break;
            case 8:
                unlock = PlayerPrefs.GetInt("BestScore", 0) >= 3000;
                break;
            case 6:
                unlock = PlayerPrefs.GetInt("BestScore", 0) >= 4000;
                break;
            case 10:
                unlock = PlayerPrefs.GetInt("TotalScore", 0) >= 5000;
                break;
            case 12:
                unlock = PlayerPrefs.GetInt("TotalScore", 0) >= 12000;
                break;
            case 11:
                unlock = PlayerPrefs.GetInt("TotalScore", 0) >= 35000;
                break;
            case 14:
                unlock = PlayerPrefs.GetInt("TotalScore", 0) >= 75000;
                break;
            case 16:
                unlock = PlayerPrefs.GetInt("TotalScore", 0) >= 120000;
                break;
            case 15:
                unlock = PlayerPrefs.GetInt("TotalScore", 0) >= 200000;
                break;
            case 17:
                unlock = PlayerPrefs.GetInt("TotalScore", 0) >= 300000;
                break;
            case 18:
                unlock = PlayerPrefs.GetInt("TotalScore", 0) >= 500000;
                break;
            case 3:
                unlock = PlayerPrefs.GetInt("TotalScore", 0) >= 750000;
                break;


        }
        return unlock;
    }

    public int themeInUse()
    {
        // Defaults to theme 1 when nothing is saved.
        return PlayerPrefs.GetInt("ThemeInUse", 1);
    }

    public void newThemeInUse(int themeID)
    {
        // Choosing the current theme again changes nothing.
        if (themeID != themeInUse())
        {
            // The old theme's toggle is unchecked and re-enabled so it can be picked again, while
            // the new one is disabled so it cannot be unchecked; e.g. switching from 1 to 4
            // touches list entries 0 and 3 and shows sprite 3.
            themeObjectList[themeInUse() - 1].GetComponent<Toggle>().isOn = false;
            themeObjectList[themeInUse() - 1].GetComponent<Toggle>().enabled = true;

            themeObjectList[themeID - 1].GetComponent<Toggle>().enabled = false;


            background.GetComponent<SpriteRenderer>().sprite = backgroundSprite[themeID - 1];

            PlayerPrefs.SetInt("ThemeInUse", themeID);
        }
    }


}
