/*
 * Moves a projectile thrown by the boss along an arc. Start takes a direction sign from the boss's
 * facing and picks random speeds; Update applies downward acceleration, moves it, and on touching
 * the wall layer spawns a short-lived landing effect and stops. It destroys itself once the boss
 * object is gone.
 */
using UnityEngine;

public class SpawnedBehaviour : MonoBehaviour
{
    public GameObject landed;
    GameObject boss;
    WasabiBehaviour wasabiScript;
    bool runScript;
    float modifier;
    public bool spawnExplosion;

    public LayerMask maskWall;

    public float bombFallSpeed = 5f;
    public float velY = 5f;
    public float velX = 5f;


    // Start is called before the first frame update
    void Start()
    {
        boss = GameObject.Find("WasabiBoss");
        wasabiScript = boss.GetComponent<WasabiBossScript>();
        if(runScript == false)
        {
            runScript = true;
            if(wasabiScript.facing == true)
            {
                modifier = 1;
            }
            else if (wasabiScript.facing == false)
            {
                modifier = -1;
            }
           
        }
        // The int overload of Random.Range excludes its maximum, so velX is a whole number from -7
        // to 6 and velY from 7 to 11.
        velX = Random.Range(-7, 7);
        velY = Random.Range(7, 12);

    }

    // Update is called once per frame
    void Update()
    {
        if(spawnExplosion == false)
        {
        // With velY 10 and bombFallSpeed 5, upward speed reaches zero after 2 seconds and then the
        // projectile falls faster each frame.
        velY -= bombFallSpeed * Time.deltaTime;
            

        transform.position += new Vector3(velX * modifier, velY, 0) * Time.deltaTime;

        // A zero-distance cast just tests whether a 0.5-radius circle at the current position
        // overlaps anything on maskWall.
        RaycastHit2D hit = Physics2D.CircleCast(transform.position, .5f, Vector3.up, 0, maskWall);
           if(hit)
            {
                 GameObject exp = Instantiate(landed, transform.position, Quaternion.identity);
                 Destroy(exp, .5f);
                 spawnExplosion = true;
            }
        }


        // Checked even after landing, so landed projectiles stay in place until the boss object is
        // destroyed.
        if(boss == null)
        {
            Destroy(gameObject);      
        }

          
    }

    
}
