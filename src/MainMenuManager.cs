/*
 * Runs the main menu: screens holds panels of which LoadScreen leaves exactly one active, Start
 * opens panel 0, and button handlers load level scenes by name or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    public GameObject [] screens;
    // Start is called before the first frame update
    void Start()
    {
        LoadScreen(0);
    }

    public void StartGame()
    {
        SceneManager.LoadScene("Level1");
        System.GC.Collect();
    }
    public void StartLevel2()
    {
        SceneManager.LoadScene("Level2");
        System.GC.Collect();
    }
    public void StartLevel3()
    {
        SceneManager.LoadScene("Level3");
        System.GC.Collect();
    }
    public void StartLevelBoss()
    {
        SceneManager.LoadScene("TestLevel");
        System.GC.Collect();
    }

    public void LoadScreen(int index)
    {
        foreach(GameObject screen in screens)
        {
            screen.SetActive(false);
        }

        // index must lie within screens; an out-of-range index throws after every panel has
        // already been hidden, leaving none visible.
        screens[index].SetActive(true);
    }

    public void quitGame()
    {
     Application.Quit();
    }
}
