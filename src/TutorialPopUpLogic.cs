using UnityEngine;

public class TutorialPopUpLogic : MonoBehaviour
{
    public GameObject tutorialToSpawn;  // Set this in the Unity Editor to spawn.
    public bool currentlyPaused;

    // Start is called before the first frame update
    void Start()
    {
        tutorialToSpawn.SetActive(false);
    }
    void Update()
    {       
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.name == "Player")
        {
        // The trigger disables itself, so each pop-up can fire only once per scene load.
        PlayerController.PlayerControllerInstance.isPaused = true;
        Time.timeScale = 0;
        currentlyPaused = true;
        tutorialToSpawn.SetActive(true);
        this.gameObject.SetActive(false);  
        }
    }

    /// <summary>
    /// Resuming must reset timeScale, because the trigger froze it.
    /// </summary>
    public void continueLevel()
    {
        Time.timeScale = 1;
        currentlyPaused = false;
        tutorialToSpawn.SetActive(false);
        PlayerController.PlayerControllerInstance.isPaused = false;
    }
}
