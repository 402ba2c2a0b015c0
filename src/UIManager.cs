/*
 * Owns player health as static state that other scripts read and set. Update consumes the damaged
 * and heal flags, lowers health by one per processed hit, redraws the three heart objects through
 * SetHealth and plays sounds. healthDamaged gates the decrement so a hit flag held across frames
 * costs one point. Start resets the statics because static values survive scene loads. Number keys
 * load levels, and H toggles a cheat that skips the decrement.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    public static int playerHealth = 3;
    public static bool damaged, damagable = true;
    public static bool heal;
    public static bool healthDamaged;
    public static bool healthCheatActivated;

    public GameObject player;

    public GameObject healthUnit1;
    public GameObject healthUnit2;
    public GameObject healthUnit3;

    AudioSource source;

    public AudioClip [] audioClip;

    public GameObject heartExplode;

    // Start is called before the first frame update
    void Start()
    {   
        playerHealth = 3;
        damaged = false;
        damagable = true;
        healthDamaged = false;
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {  
        // SetHealth clears healthDamaged but the line after it sets it again, so further
        // decrements wait until healthDamaged is cleared; within this class that happens in Start
        // or a heal-triggered SetHealth.
        if (damaged == true)
        {
            if(healthDamaged == false)
            {
                PlaySound(0);
                if(healthCheatActivated == false)
                {    
                playerHealth --;
                }

                SetHealth();
                healthDamaged = true;
            }

        // Called every frame for as long as damaged stays true, not only on the frame the point is
        // lost.
        PlayerController.PlayerControllerInstance.Death();
        }

        // Changes no number here; it redraws the hearts for whatever playerHealth already holds
        // and then resets the flag.
        if(heal == true)
        {    
            
            SetHealth();
            heal = false;
        }

        // Debug level shortcuts; timeScale is reset because a paused or lost state would otherwise
        // carry into the new scene.
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            Time.timeScale = 1;
            SceneManager.LoadScene("Level1");
        }

        if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            Time.timeScale = 1;
            SceneManager.LoadScene("Level2");
        }

        // GetKeyUp fires once per release, so each press flips the cheat exactly once; the cheat
        // is not reset in Start.
        if(Input.GetKeyUp(KeyCode.H))
        {
            if(healthCheatActivated == false)
            {
                healthCheatActivated = true;
            }
            else if (healthCheatActivated == true)
            {
                healthCheatActivated = false;
            }
        }
    }

    /// <summary>
    /// Each value from 3 down to 0 selects the visible hearts; going from 3 to 2 hides heart 3 and
    /// plays the burst at its position, removed after 1 second. Values outside 0 to 3 match no
    /// branch and leave the hearts and healthDamaged untouched.
    /// </summary>
    void SetHealth()
    {
        if(playerHealth == 3)
        {
            healthUnit1.SetActive(true);
            healthUnit2.SetActive(true);
            healthUnit3.SetActive(true);  
            healthDamaged = false;
        }
        if(playerHealth == 2)
        {
            healthUnit1.SetActive(true);
            healthUnit2.SetActive(true);
            healthUnit3.SetActive(false);
            GameObject ex = Instantiate(heartExplode, healthUnit3.transform.position, Quaternion.identity);
            Destroy(ex, 1);
            healthDamaged = false;
        }
        if(playerHealth == 1)
        {
            healthUnit1.SetActive(true);
            healthUnit2.SetActive(false);
            healthUnit3.SetActive(false);
            GameObject ex = Instantiate(heartExplode, healthUnit2.transform.position, Quaternion.identity);
            Destroy(ex, 1);
            healthDamaged = false;
        }
        if(playerHealth == 0)
        {
            healthUnit1.SetActive(false);
            healthUnit2.SetActive(false);
            healthUnit3.SetActive(false);
            GameObject ex = Instantiate(heartExplode, healthUnit1.transform.position, Quaternion.identity);
            Destroy(ex, 1);
            PlaySound(1);
            healthDamaged = false;
        }
     
    }

    /// <summary>
    /// Index 0 plays on each processed hit and index 1 when health reaches 0, so audioClip needs at
    /// least two entries.
    /// </summary>
    void PlaySound(int clip)
    {
        source.clip = audioClip[clip];
        source.Play();
    }
}
