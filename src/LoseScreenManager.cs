/*
 * Freezes the game and shows the lose panel when UIManager's static health reaches zero. Its two
 * buttons hide the panel, restore timeScale and load either the main menu or the active scene
 * again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoseScreenManager : MonoBehaviour
{
    public bool youLost;
    public GameObject lose;

    void Start()
    {
        lose.SetActive(false);
    }

    public void loadMainMenu()
    {
        lose.SetActive(false);
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
        System.GC.Collect();
    }

    public void reloadLevel()
    {
        lose.SetActive(false);
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        System.GC.Collect();
    }

    void Update()
    {
        // youLost latches after the first trigger, so time is stopped and the panel shown only
        // once per scene load.
        if(youLost == false && UIManager.playerHealth <= 0)
        {
            Time.timeScale = 0;
            lose.SetActive(true);
            youLost = true;
        }
    }
}
