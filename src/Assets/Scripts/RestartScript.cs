/*
 * Scene buttons: Restart loads scene 1 and Menu returns to scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartScript : MonoBehaviour {

    GameObject back;
    void Start()
    {
        back = GameObject.Find("ShardBackground");
    }

    public void Restart()
    {
        SceneManager.LoadScene(1);
    }

    public void Menu()
    {
        // The background persists across loads, so it is destroyed before going back to scene 0.
        Destroy(back);
        SceneManager.LoadScene(0);
    }
}
