/*
 * Shows a splash sprite and then moves on to the main menu. Update adds frame time to timeLogo;
 * once it passes timeLogoLimit the sprite is swapped and tinted white, and the "MainMenu" scene
 * loads two seconds later or sooner on a left click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FentetorLogoLogic : MonoBehaviour
{
    public float timeLogo;
    public float timeLogoLimit;
    private SpriteRenderer ownSprite;
    public Sprite GameStudioLogo;
    
    // Start is called before the first frame update
    void Start()
    {
        ownSprite = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        timeLogo += Time.deltaTime;
        loadMainMenu();

    }
    
    void loadMainMenu()
    {
        
        if (timeLogo > timeLogoLimit)
        {
            ownSprite.sprite = GameStudioLogo;
            ownSprite.color = Color.white;
        // Nested inside the limit check, so a click only skips ahead after the logo is showing;
        // with a limit of 3 the scene loads at 5 seconds without input.
        if(timeLogo > timeLogoLimit+2 || Input.GetMouseButton(0))
        {
        SceneManager.LoadScene("MainMenu");
        }
        } 
    }
}
