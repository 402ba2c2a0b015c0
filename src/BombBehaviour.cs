/*
 * A thrown bomb that arcs toward the player. Start reads the throw direction from the parent
 * WasabiBehaviour and sizes the launch velocity from the gap to the player. Update applies gravity
 * and spin every frame, and the trigger handler explodes or defuses the bomb on contact.
 */
using UnityEngine;

public class BombBehaviour : MonoBehaviour
{

    public GameObject kablooie;
    public GameObject defused;

    public float bombFallSpeed = 5.0f;
    public float velY = 5.0f;
    public float rotationSpeed = 5.0f;
    public float velX = 5.0f;
    private float angle;
    private GameObject parent;
    private WasabiBehaviour wasabiScript;
    private bool runScript = false;
    private float modifier;
    private GameObject player;
    private bool spawnExplosion;
    private float timer;

    // Use this for initialization
    void Start()
    {
        // The bomb must be spawned as a child of an object that has WasabiBehaviour. A facing of
        // true throws it right (+1) and false throws it left (-1).
        parent = transform.parent.gameObject;
        wasabiScript = parent.GetComponent<WasabiBehaviour>();
        if (runScript == false)
        {
            runScript = true;
            if (wasabiScript.facing == true)
            {
                modifier = 1.0f;
            }
            else if (wasabiScript.facing == false)
            {
                modifier = -1.0f;
            }
        }
        player = GameObject.FindGameObjectWithTag("Player");
        // Horizontal speed equals the horizontal distance, so the bomb closes that gap in about
        // one second.
        velX = Mathf.Abs(player.transform.position.x - this.transform.position.x);
        // Vertical speed is three times the height difference, kept between 6 and 12. For example,
        // a gap of 1.5 gives 4.5, which is raised to 6, and a gap of 5 gives 15, which is capped
        // at 12.
        velY = Mathf.Abs(player.transform.position.y - this.transform.position.y) * 3.0f;
        if (velY < 6.0f)
        {
            velY = 6.0f;
        }
        if (velY > 12.0f)
        {
            velY = 12.0f;
        }

    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        velY -= bombFallSpeed * Time.deltaTime;
        transform.position += new Vector3(velX * modifier, velY, 0) * Time.deltaTime;
        if (angle < 360.0f)
        {
            angle += Time.deltaTime * 100.0f;
        }
        else
        {
            angle = 0.0f;
        }
        transform.eulerAngles = new Vector3(0.0f, 0.0f, angle);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Triggers in the first 0.05 seconds are ignored. spawnExplosion stops a second explosion
        // if another collider is hit before Destroy takes effect at the end of the frame.
        if (timer >= 0.05f)
        {
            if (other.tag == "Player" && !PlayerController.PlayerControllerInstance.isSlash && UIManager.damagable && !spawnExplosion)
            {
                GameObject boom = Instantiate(kablooie, transform.position, Quaternion.identity);
                Destroy(boom, 0.5f);
                Destroy(gameObject);
                UIManager.damaged = true;
                spawnExplosion = true;
            }

            if (other.tag == "AttackBox")
            {
                Destroy(gameObject);
                GameObject boom = Instantiate(defused, transform.position, Quaternion.identity);
                Destroy(boom, 0.5f);
            }

            if (other.tag == "Wall")
            {
                if (!spawnExplosion)
                {
                    GameObject boom = Instantiate(kablooie, transform.position, Quaternion.identity);
                    Destroy(boom, 0.5f);
                    Destroy(gameObject);
                    spawnExplosion = true;
                }
            }

        }
    }
}
