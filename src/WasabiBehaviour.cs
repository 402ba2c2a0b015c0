/*
 * Enemy that launches bombs at the player. When a ray finds the player nearer than any obstruction
 * within lineOfSight, it plays its detection animation and fires a bomb each time
 * launchingCooldown passes. A shield object, if assigned, blocks slashes until it switches off
 * attackableTime seconds after Start. After that, or at any time when no shield is assigned, a
 * slash with a clear line kills it outright; there is no health tracking. On death it fades over a
 * second, is parked at graveYardPosition and disabled. The room's enemy count drops unless its
 * name contains "Spawned".
 */
using UnityEngine;

public class WasabiBehaviour : EnemyBehaviour
{
    protected GameObject player;
    public GameObject explosion;
    public GameObject bomb;
    public float lineOfSight;
    public float launchingTime;
    public LayerMask myLayerMaskPlayer;
    public LayerMask myLayerMaskObstructions;
    protected float distanceFromObstructions;
    public float launchingCooldown = 3f;
    protected SpriteRenderer wasabiSprite;
    protected float deathTime;
    protected bool deadOrAlive;
    public bool firstDetection;
    protected bool spawnExplosion;
    public bool facing;
    protected Animator anim;
    protected AudioSource source;
    public AudioClip[] audioClip;
    protected SpawnedBehaviour spawnedScript;
    protected bool spawnedOrDefault;
    float attackableTimer;
    public GameObject shield;
    public float attackableTime = 2f;
    // Start is called before the first frame update
    void Start()
    {
        wasabiSprite = GetComponent<SpriteRenderer>();
        player = GameObject.Find("Player");
        anim = GetComponent<Animator>();
        source = GetComponent<AudioSource>();

        // Units whose name contains "Spawned" stay passive until their SpawnedBehaviour reports
        // its spawn explosion, checked at the end of Update.
        if (gameObject.name.Contains("Spawned"))
        {
            spawnedScript = GetComponent<SpawnedBehaviour>();
            spawnedOrDefault = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Counts time since Start without being reset here, so the shield switches off once, after
        // attackableTime (2 s by default).
        attackableTimer += Time.deltaTime;
        if (attackableTimer > attackableTime)
        {
            if (shield != null)
            {
                shield.SetActive(false);
            }
        }

        CheckRoomToActive();

        // Detection needs the room to have activated the unit, the unit to be alive and any spawn
        // sequence to be finished.
        if (activateUnit && !deadOrAlive && !spawnedOrDefault)
        {
            FindPlayer();
        }

        // Death fade: alpha is 1 minus the elapsed time (0.75 after a quarter second). Past one
        // second the unit is parked at graveYardPosition and disabled.
        if (deadOrAlive)
        {
            anim.SetInteger("set", 3);
            deathTime += Time.deltaTime;
            wasabiSprite.color = new Vector4(255f, 255f, 255f, 1 - deathTime);
            if (deathTime > 1f)
            {
                transform.position = graveYardPosition;
                gameObject.SetActive(false);
            }
        }

        // Flips the sprite each time the player crosses sides; facing remembers the last side, so
        // each crossing flips only once.
        if (player.transform.position.x < transform.position.x && facing)
        {
            wasabiSprite.flipX = !wasabiSprite.flipX;
            facing = false;

        }

        if (player.transform.position.x > transform.position.x && !facing)
        {
            wasabiSprite.flipX = !wasabiSprite.flipX;
            facing = true;
        }

        if (gameObject.name.Contains("Spawned"))
        {
            if (spawnedScript.spawnExplosion)
            {
                spawnedOrDefault = false;
            }
        }
    }

    /// <summary>
    /// Casts a player ray and an obstruction ray, both capped at lineOfSight. The player is seen
    /// only if hit nearer than the first obstruction, or nearer than 100 when no obstruction is
    /// hit.
    /// </summary>
    public virtual void FindPlayer()
    {

        Vector3 dif = player.transform.position - transform.position;
        RaycastHit2D hitPlayer = Physics2D.Raycast(transform.position, dif.normalized, lineOfSight, myLayerMaskPlayer);
        RaycastHit2D obstacleHit = Physics2D.Raycast(transform.position, dif.normalized, lineOfSight, myLayerMaskObstructions);

        if (obstacleHit.collider == null)
        {
            distanceFromObstructions = 100;
        }
        else
        {
            distanceFromObstructions = obstacleHit.distance;
        }

        if (hitPlayer.collider != null && hitPlayer.distance < distanceFromObstructions)
        {
            // The detection animation state is set once per sighting; losing sight returns it to
            // idle and rearms this.
            if (!firstDetection)
            {
                anim.SetInteger("set", 1);
                firstDetection = true;
            }
            
            LaunchBombs();
            // The cooldown timer grows only while the player is in sight, and LaunchBombs reads it
            // before this increment.
            launchingTime += Time.deltaTime;

        }

        else
        {
            firstDetection = false;
            anim.SetInteger("set", 0);
            
        }
    }

    /// <summary>
    /// Fires one bomb once launchingTime exceeds launchingCooldown, then restarts the timer; with
    /// the default 3 seconds, that is one bomb for each stretch of just over 3 seconds in sight.
    /// </summary>
    public virtual void LaunchBombs()
    {
        if (launchingTime > launchingCooldown)
        {
            PlaySound(1);
            anim.SetInteger("set", 2);
            Vector3 dif = transform.position - player.transform.position;

            // dif points from player to enemy, so negating it aims at the player; a player
            // straight to the left yields 180 degrees.
            float angle = Mathf.Atan2(-dif.y, -dif.x) * Mathf.Rad2Deg;

            // The bomb is created at the enemy's position as a child of this enemy, then rotated
            // toward the player.
            GameObject bombShot = Instantiate(bomb, transform.position, Quaternion.identity, transform);
            bombShot.transform.eulerAngles = new Vector3(0, 0, angle);
            launchingTime = 0;


        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "AttackBox")
        {
            if (!deadOrAlive)
            {
                // Here dif runs from enemy to player, the opposite of LaunchBombs, so the slash
                // sprite below points away from the player.
                Vector3 dif = player.transform.position - transform.position;
                RaycastHit2D hitPlayer = Physics2D.Raycast(transform.position, dif.normalized, 200f, myLayerMaskPlayer);
                RaycastHit2D obstacleHit = Physics2D.Raycast(transform.position, dif.normalized, 200f, myLayerMaskObstructions);

                // A slash counts only when the player ray hits and the player is nearer than any
                // obstruction.
                if ((bool)hitPlayer)
                {
                    if (!obstacleHit || obstacleHit.distance > hitPlayer.distance)
                    {


                        // Once the shield is off, a slash kills outright. While the shield is
                        // active, the slash passes with no effect.
                        if (shield != null && shield.activeSelf == false)
                        {
                            deadOrAlive = true;
                            if (!gameObject.name.Contains("Spawned"))
                            {
                                // Room numbers start at 1, so room 1 lowers element 0; spawned
                                // units leave the count unchanged.
                                RoomTransistion.instance.numberOfEnemiesInRoom[monsterCurrentRoom - 1]--;
                            }
                            // spawnExplosion stays set after death, so the effect, sound and slash
                            // sprite play only once.
                            if (!spawnExplosion)
                            {

                                GameObject exp = Instantiate(explosion, transform.position, Quaternion.identity);
                                exp.transform.parent = gameObject.transform;

                                Destroy(exp, 1f);
                                spawnExplosion = true;
                                PlaySound(0);

                                GameObject slash =
                                      Instantiate(slashSprite, transform.position, Quaternion.identity);

                                slash.transform.position = transform.position;

                                float angle = Mathf.Atan2(-dif.y, -dif.x) * Mathf.Rad2Deg;

                                slash.transform.eulerAngles = new Vector3(0, 0, angle);

                                Destroy(slash, 1f);
                            }
                        }
                        else if (shield == null)
                        {
                            // With no shield assigned, the first slash with a clear line kills the
                            // unit.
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
                                PlaySound(0);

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
            }



        }

    }

    /// <summary>
    /// Clip 0 plays on death and clip 1 on each launch, so audioClip needs at least two entries.
    /// </summary>
    protected void PlaySound(int clip)
    {
        source.clip = audioClip[clip];
        source.Play();
    }
    
}
