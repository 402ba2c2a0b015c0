/*
 * Marks a checkpoint the player can reach. On entry it plays an animation and a sound, shows a
 * child text object and stores itself as the player's checkpoint. An explosion effect plays once
 * per visit. Leaving hides the text and rearms the effect, so the next entry plays it again.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    Transform text;

    public GameObject explosion;

    bool setExplosion;

    AudioSource source;

    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        // Child object holding the text that is shown while the player stands in the trigger.
        text = transform.Find("GameObject");
        source = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" && PlayerController.PlayerControllerInstance.isControllable)
        {
            
            anim.SetInteger("set", 1);
            source.Play();
            text.gameObject.SetActive(true);

            PlayerController.PlayerControllerInstance.checkPointPos = gameObject;

            // Limits the explosion to one per entry; OnTriggerExit2D clears the flag.
            if (!setExplosion)
            {
                GameObject exp = Instantiate(explosion, transform.position, Quaternion.identity);
                Destroy(exp, 1f);
                setExplosion = true;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if(other.tag == "Player" && PlayerController.PlayerControllerInstance.isControllable)
        {
            text.gameObject.SetActive(false);

            setExplosion = false;
        }
    }

    
}
