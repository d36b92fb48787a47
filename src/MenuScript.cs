/*
 * Menu button handlers that quit the application, load scene index 0, load the levelToLoad scene
 * or a scene named by the caller, and toggle the quit confirmation panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    public string levelToLoad;
    public GameObject QuitConfirm_Panel;

    public void Quit()
    {
        Application.Quit();
    }

    public void Back()
    {
        SceneManager.LoadScene(0);
    }

    public void Continue()
    {
        SceneManager.LoadScene(levelToLoad);
    }

    public void QuitConfirm()
    {
        // activeInHierarchy is also false when a parent is inactive, and in that case the panel
        // itself gets activated.
        if (!QuitConfirm_Panel.activeInHierarchy)
        {
            QuitConfirm_Panel.SetActive(true);
        }
        else QuitConfirm_Panel.SetActive(false);
    }

    public void LoadLevel(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }
}
