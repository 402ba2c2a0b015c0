/*
 * Toggles a pause overlay with Escape and provides buttons to resume, restart, return to the main
 * menu and switch between the pause and volume panels. currentlyPaused is the toggle state; the
 * Escape branches and continueLevel keep it, the panel, timeScale and the player controller's
 * isPaused in step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenuManager : MonoBehaviour
{

    public bool currentlyPaused;
    public GameObject pause;
    public GameObject volume;

    // Start is called before the first frame update
    void Start()
    {
        pause.SetActive(false);
    }

    public void loadMainMenu()
    {
        // Time.timeScale is global and survives scene loads, so it is reset first or the next
        // scene would start frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
        System.GC.Collect();
    }

    public void reloadLevel()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        System.GC.Collect();
        PlayerController.PlayerControllerInstance.isPaused = false;

    }

    public void continueLevel()
    {
        Time.timeScale = 1;
        currentlyPaused = false;
        pause.SetActive(false);
        PlayerController.PlayerControllerInstance.isPaused = false;
    }

    public void GoToVolume()
    {
        pause.SetActive(false);
        volume.SetActive(true);
    }

    public void GoBackToPause()
    {
        volume.SetActive(false);
        pause.SetActive(true);
    }

    /// <summary>
    /// AudioListener.volume is global, so this scales every sound in every scene; the parameter
    /// shadows the volume panel field inside this method.
    /// </summary>
    public void SetVolume(float volume = 1f)
    {
        AudioListener.volume = volume;
    }
    // Update is called once per frame
    void Update()
    {   
        // else-if keeps a single Escape press from pausing and resuming in the same frame.
        if(Input.GetKeyDown(KeyCode.Escape) && !currentlyPaused)
        {
        PlayerController.PlayerControllerInstance.isPaused = true;
        Time.timeScale = 0;
        currentlyPaused = true;
        pause.SetActive(true);
        }

        else if(Input.GetKeyDown(KeyCode.Escape) && currentlyPaused == true)
        {
        Time.timeScale = 1;
        currentlyPaused = false;
        pause.SetActive(false);
        PlayerController.PlayerControllerInstance.isPaused = false;

        }
    }
}
