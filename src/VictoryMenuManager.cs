/*
 * Handles the victory panel's buttons: the panel is hidden at Start, and each handler hides it,
 * restores timeScale to 1 and loads a fixed scene by name, then requests a garbage collection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VictoryMenuManager : MonoBehaviour
{
    public GameObject win;

    void Start()
    {
        win.SetActive(false);
    }
    public void loadMainMenu()
    {
        win.SetActive(false);
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
        System.GC.Collect();
    }
    /// <summary>
    /// Always loads "Level1" whatever scene is active, unlike the lose and pause screens' reload.
    /// </summary>
    public void reloadLevel()
    {
        win.SetActive(false);
        Time.timeScale = 1f;
        SceneManager.LoadScene("Level1");
        System.GC.Collect();
    }

    public void LoadLevel2()
    {
        win.SetActive(false);
        Time.timeScale = 1f;
        SceneManager.LoadScene("Level2");
        System.GC.Collect();
    }

    public void LoadLevel3()
    {
        win.SetActive(false);
        Time.timeScale = 1f;
        SceneManager.LoadScene("Level3");
        System.GC.Collect();
    }

    public void LoadBossLevel()
    {
        win.SetActive(false);
        Time.timeScale = 1f;
        // The boss level is the scene named "TestLevel", the same name
        // MainMenuManager.StartLevelBoss loads.
        SceneManager.LoadScene("TestLevel");
        System.GC.Collect();
    }
}
