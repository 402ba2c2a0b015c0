/*
 * Stationary practice target that loses health to player slashes with a clear line to the player,
 * and dies at once on touching a hazard. Damage goes through the HealthBar component. On death it
 * lowers the room's enemy count, plays the death animation and fades the sprite over one second,
 * then is parked and disabled.
 */
using UnityEngine;

public class TrainingDummyBehaviour : EnemyBehaviour
{
    public LayerMask maskPlayer;
    public LayerMask maskObstacles;

    GameObject player;
    public GameObject explosion;

    SpriteRenderer dummySprite;

    float deathTime;
    bool deadOrAlive;
    bool spawnExplosion;
    Animator anim;

    public AudioClip[] audioClip;
    AudioSource source;


    HealthBar healthBar;
    void Start()
    {
        dummySprite = GetComponent<SpriteRenderer>();
        source = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
        // Health and the bar scale live in the HealthBar component on the same object.
        healthBar = GetComponent<HealthBar>();

        player = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // Alpha falls as 1 minus the time since death, for example 0.5 after half a second. Past
        // one second the dummy moves to graveYardPosition and is disabled.
        if (deadOrAlive)
        {
            anim.SetInteger("Set", 1);
            deathTime += Time.deltaTime;
            dummySprite.color = new Vector4(255f, 255f, 255f, 1 - deathTime);
            if (deathTime > 1f)
            {
                transform.position = graveYardPosition;
                gameObject.SetActive(false);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "AttackBox")
        {
            if (!deadOrAlive)
            {
                Vector3 dif = player.transform.position - transform.position;
                RaycastHit2D hitPlayer = Physics2D.Raycast(transform.position, dif.normalized, 200f, maskPlayer);
                RaycastHit2D obstacleHit = Physics2D.Raycast(transform.position, dif.normalized, 200f, maskObstacles);

                // The player ray must hit, nearer than any obstruction within 200 units.
                if ((bool)hitPlayer)
                {
                    if (!obstacleHit || obstacleHit.distance > hitPlayer.distance)
                    {

                        PlaySound(0);
                        if (!spawnExplosion)
                        {
                            // Each landed slash removes the player's slashDamage. At 0 or less the
                            // dummy is marked dead and its room count drops, with room 1 using
                            // element 0.
                            healthBar.unitHealth -= PlayerController.PlayerControllerInstance.slashDamage;
                            healthBar.healthChange();
                            if (healthBar.unitHealth <= 0)
                            {
                                deadOrAlive = true;
                                RoomTransistion.instance.numberOfEnemiesInRoom[monsterCurrentRoom - 1]--;
                            }

                            // The hit effect is parented to the dummy so it moves with it, and it
                            // is removed after one second.
                            GameObject exp = Instantiate(explosion, transform.position, Quaternion.identity);
                            exp.transform.parent = gameObject.transform;

                            Destroy(exp, 1f);
                            spawnExplosion = true;


                            GameObject slash =
                                  Instantiate(slashSprite, transform.position, Quaternion.identity);

                            slash.transform.position = transform.position;

                            // dif runs from dummy to player, so the negated angle points the slash
                            // away from the player; a player directly below gives 90 degrees.
                            float angle = Mathf.Atan2(-dif.y, -dif.x) * Mathf.Rad2Deg;

                            slash.transform.eulerAngles = new Vector3(0, 0, angle);

                            Destroy(slash, 1f);
                            spawnExplosion = false;
                        }
                    }
                }
               
                

            }
        }

        if (other.tag == "Hazards")
        {
            if (!deadOrAlive)
            {
                // A hazard sets health to exactly 0 whatever its current value, so the bar empties
                // and the dummy dies immediately.
                healthBar.unitHealth -= healthBar.unitHealth;
                healthBar.healthChange();
                PlaySound(0);
                deadOrAlive = true;
                RoomTransistion.instance.numberOfEnemiesInRoom[monsterCurrentRoom - 1]--;
              
                if (!spawnExplosion)
                {
                    GameObject exp = Instantiate(explosion, transform.position, Quaternion.identity);
                    exp.transform.parent = gameObject.transform;

                    Destroy(exp, 1f);
                    spawnExplosion = true;
                }
            }
        }

    }

    /// <summary>
    /// Only clip 0 is played here, for both slash hits and hazard deaths.
    /// </summary>
    void PlaySound(int clip)
    {
        source.clip = audioClip[clip];
        source.Play();
    }
}
