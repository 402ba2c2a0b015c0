/*
 * Enemy that watches for the player along a ray and fires pooled bullets on a cooldown whenever it
 * has a clear line of sight. A shield object guards it until attackableTime seconds after Start.
 * After that, a slash from the player's attack box with a clear line deals damage through the
 * HealthBar component. With no shield assigned, any slash kills it outright, and touching a hazard
 * also kills it at once. On death it fades over one second, moves to the graveyard position and
 * deactivates, lowering the room's enemy count unless its name contains "Spawned". Spawned units
 * wait for their SpawnedBehaviour before detecting.
 */
using UnityEngine;

public class ShooterBehaviour : EnemyBehaviour
{
    [Tooltip("Don't Touch This!")]
    public GameObject player;
    public GameObject explosion;
    public float lineOfSight;
    public LayerMask myLayerMaskPlayer;
    public LayerMask myLayerMaskObstructions;
    public float shootingCooldown = 3f;
    private float distanceFromObstructions;
    public float shootingTime;
    public float deathTime;
    [Tooltip("Don't Touch This!")]
    public bool deadOrAlive;
    private bool firstDetection;
    private bool spawnExplosion;
    [Tooltip("Don't Touch This!")]
    public bool facing;
    public SpriteRenderer enemySprite;
    [Tooltip("Don't Touch This!")]
    public AudioSource source;
    public AudioClip[] audioClip;
    Animator anim;
    HealthBar healthBar;
    SpawnedBehaviour spawnedScript;
    bool spawnedOrDefault;
    float attackableTimer;
    public GameObject shield;
    public float attackableTime = 2f;

    void Start()
    {
        enemySprite = GetComponent<SpriteRenderer>();
        // Found by name; detection, facing and slash direction all read its position.
        player = GameObject.Find("Player");
        source = GetComponent<AudioSource>();
        healthBar = GetComponent<HealthBar>();
        anim = GetComponent<Animator>();

        // Units whose name contains "Spawned" stay passive until the check at the end of Update
        // releases them.
        if (gameObject.name.Contains("Spawned"))
        {
            spawnedScript = GetComponent<SpawnedBehaviour>();
            spawnedOrDefault = true;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // Counts from Start and is not reset here, so the shield switches off once, attackableTime
        // seconds in (2 by default).
        attackableTimer += Time.deltaTime;
        if (attackableTimer > attackableTime)
        {
            if (shield != null)
            {
                shield.SetActive(false);
            }
        } 

        CheckRoomToActive();

        // Detection runs only while the room has activated the unit, it is alive and it is not
        // waiting on a spawn.
        if (activateUnit && !deadOrAlive && !spawnedOrDefault)
        {
            FindPlayer();
        }

        // Death fade: alpha is 1 minus the time since death, so 0.25 s in the sprite is at 0.75
        // alpha. After one second the unit is parked at graveYardPosition and disabled.
        if (deadOrAlive)
        {
            anim.SetInteger("Set", 4);
            deathTime += Time.deltaTime;
            enemySprite.color = new Vector4(255f, 255f, 255f, 1 - deathTime);
            if (deathTime > 1f)
            {
                transform.position = graveYardPosition;
                gameObject.SetActive(false);
            }
        }

        // These two checks flip the sprite whenever the player crosses to the other side. facing
        // records the last side seen, so each crossing flips only once.
        if (player.transform.position.x < transform.position.x && facing)
        {
            enemySprite.flipX = !enemySprite.flipX;
            facing = false;
        }

        if (player.transform.position.x > transform.position.x && !facing)
        {
            enemySprite.flipX = !enemySprite.flipX;
            facing = true;
        }

        // Releases a spawned unit for detection once its SpawnedBehaviour reports the spawn
        // explosion.
        if (gameObject.name.Contains("Spawned"))
        {
            if (spawnedScript.spawnExplosion)
            {
                spawnedOrDefault = false;
            }
        }

        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "AttackBox")
        {
            if (!deadOrAlive)
            {
                // A slash does damage only if the shield exists and is already off. An active
                // shield makes the slash do nothing, and a missing shield leads to the instant
                // kill below.
                if(shield != null && shield.activeSelf == false)
                {
                    Vector3 dif = player.transform.position - transform.position;
                    RaycastHit2D hitPlayer = Physics2D.Raycast(transform.position, dif.normalized, 200f, myLayerMaskPlayer);
                    RaycastHit2D obstacleHit = Physics2D.Raycast(transform.position, dif.normalized, 200f, myLayerMaskObstructions);

                    // The slash counts only when the player is closer than the first obstruction
                    // along the same line, if there is one, so attacks through walls do nothing.
                    if ((bool)hitPlayer && (!obstacleHit || obstacleHit.distance > hitPlayer.distance))
                    {
                        PlaySound(0);
                        if (!spawnExplosion)
                        {
                            // Each hit removes the player's slashDamage; for example, 100 health
                            // and 40 damage leaves 60 and a 0.6 bar.
                            healthBar.unitHealth -= PlayerController.PlayerControllerInstance.slashDamage;
                            healthBar.healthChange();
                            if (healthBar.unitHealth <= 0)
                            {
                                deadOrAlive = true;
                                if (!gameObject.name.Contains("Spawned"))
                                {
                                    // Room numbers start at 1, so room 1 lowers element 0; spawned
                                    // units leave the count unchanged.
                                    RoomTransistion.instance.numberOfEnemiesInRoom[monsterCurrentRoom - 1]--;
                                }
                            }

                            GameObject exp = Instantiate(explosion, transform.position, Quaternion.identity);
                            // Parenting the explosion makes it follow the enemy for its one-second
                            // life.
                            exp.transform.parent = gameObject.transform;

                            Destroy(exp, 1f);
                            spawnExplosion = true;


                            GameObject slash =
                                  Instantiate(slashSprite, transform.position, Quaternion.identity);

                            slash.transform.position = transform.position;

                            // dif points from enemy to player, so negating it aims the slash away
                            // from the player: a player directly to the left gives 0 degrees,
                            // pointing right.
                            float angle = Mathf.Atan2(-dif.y, -dif.x) * Mathf.Rad2Deg;

                            slash.transform.eulerAngles = new Vector3(0, 0, angle);

                            Destroy(slash, 1f);
                            spawnExplosion = false;
                        }
                    }
                }
                else if (shield == null)
                {
                    // With no shield assigned, any slash kills immediately, without line-of-sight
                    // or health checks.
                    deadOrAlive = true;
                    if (!gameObject.name.Contains("Spawned"))
                    {
                        RoomTransistion.instance.numberOfEnemiesInRoom[monsterCurrentRoom - 1]--;
                    }
                    // spawnExplosion stays true on this path, so the effect, sound and slash
                    // sprite play only once.
                    if (!spawnExplosion)
                    {
                        GameObject exp = Instantiate(explosion, transform.position, Quaternion.identity);
                        exp.transform.parent = gameObject.transform;

                        Destroy(exp, 1f);
                        spawnExplosion = true;
                        PlaySound(0);

                        Vector3 dif = player.transform.position - transform.position;
                        GameObject slash =
                              Instantiate(slashSprite, transform.position, Quaternion.identity);

                        slash.transform.position = transform.position;

                        float angle = Mathf.Atan2(-dif.y, -dif.x) * Mathf.Rad2Deg;

                        slash.transform.eulerAngles = new Vector3(0, 0, angle);

                        Destroy(slash, 1f);
                    }
                }
            }
        }
        
        if(other.tag == "Hazards")
        {
            if (!deadOrAlive)
            {
                // A hazard kills outright: subtracting health from itself leaves exactly 0, which
                // empties the bar.
                healthBar.unitHealth -= healthBar.unitHealth;
                healthBar.healthChange();
                PlaySound(0);
                deadOrAlive = true;
                if (!gameObject.name.Contains("Spawned"))
                {
                    RoomTransistion.instance.numberOfEnemiesInRoom[monsterCurrentRoom - 1]--;
                }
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
    /// Casts two rays toward the player, one against the player mask and one against obstructions,
    /// both limited to lineOfSight. The player counts as seen only when the player ray hits closer
    /// than the nearest obstruction.
    /// </summary>
    public void FindPlayer()
    {

        Vector3 dif = player.transform.position - transform.position;
        RaycastHit2D hitPlayer = Physics2D.Raycast(transform.position, dif.normalized, lineOfSight, myLayerMaskPlayer);
        RaycastHit2D obstacleHit = Physics2D.Raycast(transform.position, dif.normalized, lineOfSight, myLayerMaskObstructions);

        Debug.DrawRay(transform.position, dif.normalized * 5);

        if (obstacleHit.collider == null)
        {
            // With no obstruction hit, the limit becomes 100, so any player hit nearer than that
            // counts.
            distanceFromObstructions = 100;
        }
        else
        {
            distanceFromObstructions = obstacleHit.distance;
        }

        if (hitPlayer.collider != null && hitPlayer.distance < distanceFromObstructions)
        {
            // Sets the detected animation state once per sighting; losing sight returns it to idle
            // and rearms this.
            if (!firstDetection)
            {
                
                anim.SetInteger("Set", 1);
                firstDetection = true;
            }
            
            ShootAtPlayer();
            // The cooldown timer only advances while the player is in sight, and ShootAtPlayer
            // reads it before this increment. With the default 3 seconds, the next shot comes just
            // over 3 seconds of sight after the timer was reset.
            shootingTime += Time.deltaTime;
        }
        else
        {
            firstDetection = false;
            anim.SetInteger("Set", 0);
        }

    }

    /// <summary>
    /// Fires a single pooled bullet at the player once shootingTime exceeds shootingCooldown, then
    /// resets the timer; ShooterTier2Behaviour overrides it.
    /// </summary>
    public virtual void ShootAtPlayer()
    {
        if (shootingTime > shootingCooldown)
        {
            PlaySound(1);
            anim.SetInteger("Set", 2);
            GameObject bullet = ObjectPooling.objectPoolingInstance.SpawnBullet();

            bullet.transform.position = transform.position;

            // Here dif points from player to enemy, so negating it gives the direction to the
            // player; a player straight above yields 90 degrees.
            Vector3 dif = transform.position - player.transform.position;
            float angle = Mathf.Atan2(-dif.y, -dif.x) * Mathf.Rad2Deg;

            bullet.transform.eulerAngles = new Vector3(0, 0, angle);
            // Position and rotation are set before the pooled bullet is activated.
            bullet.SetActive(true);
            shootingTime = 0;

        }
    }

    /// <summary>
    /// In this class, index 0 is the hit sound and index 1 the shot sound, so audioClip needs both
    /// entries.
    /// </summary>
    protected void PlaySound(int clip)
    {
        source.clip = audioClip[clip];
        source.Play();
    }

    

}
