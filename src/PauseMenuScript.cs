/*
 * Owns the pause state. Update shows the pause canvas and sets timeScale to 0 while isPaused,
 * otherwise hides it and sets 1. It toggles isPaused on Escape and pauses the music to match.
 * Button handlers resume, toggle the help, credits and quit panels, or load scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//pause menu script. is paused set true if escape is pressed

public class PauseMenuScript : MonoBehaviour
{
    public bool isPaused;
    public GameObject pauseMenuCanvas;
    public GameObject HTP_panel;
    public GameObject Credits_panel;
    public GameObject QuitConfirm_Panel;

    public AudioSource gameBGM;
    // Update is called once per frame
    void Update()
    {
        if (isPaused)
        {
            pauseMenuCanvas.SetActive(true);
            Time.timeScale = 0f;
        }
        else
        {
            pauseMenuCanvas.SetActive(false);
            Time.timeScale = 1f;
        }

        // The toggle is read after the canvas and timeScale are applied, so an Escape press takes
        // effect on the next frame.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            isPaused = !isPaused;
        }

        // Music follows timeScale, which already matches isPaused as applied this frame.
        if(Time.timeScale > 0)
        {
            gameBGM.UnPause();
        } else
        {
            gameBGM.Pause();
        }



    }

    public void Resume()
    {
        isPaused = false;
    }

    public void HTP()
    {
        if (!HTP_panel.activeInHierarchy)
        {
            HTP_panel.SetActive(true);
        }
        else HTP_panel.SetActive(false);
    }

    public void Credits_Panel()
    {
        if (!Credits_panel.activeInHierarchy)
        {
            Credits_panel.SetActive(true);
        }
        else Credits_panel.SetActive(false);
    }

    public void QuitConfirm()
    {
        if (!QuitConfirm_Panel.activeInHierarchy)
        {
            QuitConfirm_Panel.SetActive(true);
        }
        else QuitConfirm_Panel.SetActive(false);
    }

    public void QuitToMenu()
    {
        SceneManager.LoadScene(0);
    }
}
