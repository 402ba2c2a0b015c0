using UnityEngine;

public class GliderBehaviour : EnemyBehaviour
{

    private GameObject player;
    private SpriteRenderer enemySprite;
    public GameObject shield;

    //Move speed
    public float moveSpeed = 10.0f;
    public float gravity = 3.0f;


    //Atack move player position each time the enemy finds the player
    private float time;
    public float maxTravelTime;
    private float checkAttackTime;
    private bool hitWall;

    //Raycast
    private bool firstDetection;
    public float lineOfSight;
    public LayerMask maskPlayer;
    public LayerMask maskShield;
    private float distanceFromObstructions;

    //explosion effect
    public GameObject explosion;
    private float deathTime;
    private bool deadOrAlive;
    private bool spawnExplosion;
    public GameObject hitPlayerExplosion;

    //attackable timer
    private float attackableTimer;
    public float attackableTime = 2.0f;

    //Vector 2 travel straight forward
    private bool setPlayerPos;
    private Vector3 playerPos;
    private Vector3 vectorToPlayer;

    //Direction
    private bool facing = false;

    private HealthBar healthBar;

    //Animation
    private Animator anim;

    //Sound
    AudioSource source;
    public AudioClip[] audioClip;

    //Spawns
    private SpawnedBehaviour spawnedScript;
    private bool spawnedOrDefault = false;

    void Start()
    {
        enemySprite = GetComponent<SpriteRenderer>();
        //Find the player for the enemy to chase
        player = GameObject.Find("Player");
        source = GetComponent<AudioSource>();
        healthBar = GetComponent<HealthBar>();
        anim = GetComponent<Animator>();

        // Objects whose name contains "Spawned" skip chasing until their SpawnedBehaviour reports
        // spawnExplosion, and are left out of the room enemy count.
        if (gameObject.name.Contains("Spawned"))
        {
            spawnedScript = GetComponent<SpawnedBehaviour>();
            spawnedOrDefault = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        attackableTimer += Time.deltaTime;

        // The shield drops after attackableTime seconds; until then slashes have no effect on a
        // shielded glider.
        if (attackableTimer > attackableTime && shield != null)
        {
            shield.SetActive(false);
        }

        CheckRoomToActive();

        //Face the right direction; sprite was originally facing right
        if (player.transform.position.x < transform.position.x && facing == false)
        {
            enemySprite.flipX = !enemySprite.flipX;
            facing = true;
        }

        if (player.transform.position.x > transform.position.x && facing == true)
        {
            enemySprite.flipX = !enemySprite.flipX;
            facing = false;
        }

        //Run this script if the player goes to the room of the unit and if the enemy is not dead
        if ((activateUnit == true && deadOrAlive == false) && (spawnedOrDefault == false))
        {
                //Find player only runs on the first frame when it has detected the player; 
                //after is activated it will continue to run the script
                if (firstDetection == false)
                {
                //Runs the function to detect the enemy
                FindPlayer();
                }

                //Run the movement script if the player is detected
                else
                {
                    GliderMovement();
                }         
        }

        //Activated upon dying; plays the death animation
        if (deadOrAlive == true)
        {
            anim.SetInteger("set", 3);
            deathTime += Time.deltaTime;

            //affected by gravity
            Falling();

            //Set the color of the mesh's alpha to 0 when the charcter is dying
            enemySprite.color = new Vector4(255, 255, 255, 1 - deathTime);


            // After a second of dying the glider is parked at the graveyard position and
            // deactivated instead of destroyed.
            if (deathTime > 1.0f)
            {
                transform.position = graveYardPosition;
                gameObject.SetActive(false);
            }
        }

        if (gameObject.name.Contains("Spawned") && spawnedScript.spawnExplosion == true)
        {
            spawnedOrDefault = false;
        }
    }

    //Raycast detection for the enemy; the player counts as seen only when no shield is closer along the line of sight.
    void FindPlayer()
    {
        //Source: https://answers.unity.com/questions/425650/making-an-enemy-ai-see-the-player-with-raycasts.html

        Vector3 vectorToPlayer = player.transform.position - transform.position;
        RaycastHit2D hitPlayer = Physics2D.Raycast(transform.position, vectorToPlayer.normalized, lineOfSight, maskPlayer);
        RaycastHit2D HitShield = Physics2D.Raycast(transform.position, vectorToPlayer.normalized, lineOfSight, maskShield);

        if (HitShield.collider == null)
        {
            // Without a shield hit the obstruction distance counts as 100, more than any useful
            // line of sight, so the player check alone decides.
            distanceFromObstructions = 100.0f;
        }
        else
        {
            distanceFromObstructions = HitShield.distance;
        } 

        //Find the player for the glider bot to detect the player is set up when the glider avoids all the objects in it's line site
        if (hitPlayer.collider != null && hitPlayer.distance < distanceFromObstructions)
        {
            //Animation
            if (firstDetection == false)
            {
                anim.SetInteger("set", 1);
                firstDetection = true;
            }
        }

        else
        {
            // Losing sight resets detection, but once detected Update stops calling FindPlayer and
            // the glider keeps attacking.
            firstDetection = false;
            anim.SetInteger("set", 0);
        }

    }

    void GliderMovement()
    {
        //Timer for attack frames and such
        time += Time.deltaTime;
        checkAttackTime += Time.deltaTime;

        //Attack animation
        if(checkAttackTime > 0.15f)
        {
            anim.SetInteger("set", 2);

            //Only run this once to detect where the player position is
            if (setPlayerPos == false || hitWall == true)
            {
                //Set the vector of the glider bot to the player for one frame so the it doesn't following the player
                playerPos = player.transform.position;
                vectorToPlayer = playerPos - transform.position;

                setPlayerPos = true;
                hitWall = false;
            }

            //Movement
            if (time < maxTravelTime && hitWall == false)
            {
                // Translate moves in local space, so this direction holds only while the glider is
                // not rotated.
                transform.Translate(vectorToPlayer.normalized * moveSpeed * Time.deltaTime);

            }

            //Timer to stop the movement of the glider bot
            else if (time > maxTravelTime)
            {
                hitWall = false;
                setPlayerPos = false;
                time = 0.0f;
            }
        }
    }

    //Activated when the player collides with the enemy
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "AttackBox" && deadOrAlive == false)
        {
            if (shield != null && shield.activeSelf == false)
            {
                Vector3 vectorToPlayer = player.transform.position - transform.position;

                //Lower the enemy's health and die when the health hits 0
                if (!spawnExplosion)
                {
                    // spawnExplosion is set and cleared within this block, so each slash entry
                    // does full damage again.
                    healthBar.unitHealth -= PlayerController.PlayerControllerInstance.slashDamage;
                    healthBar.healthChange();
                    if (healthBar.unitHealth <= 0)
                    {
                        deadOrAlive = true;
                        if(gameObject.name.Contains("Spawned") == false)
                        {
                            // Room counts are indexed from zero while room numbers start at 1.
                            RoomTransistion.instance.numberOfEnemiesInRoom[monsterCurrentRoom - 1] -= 1;
                        }
                    }
                    spawnExplosion = true;


                    //Play sound
                    PlaySound(0);
                    GameObject boom = Instantiate(explosion, transform.position, Quaternion.identity);
                    boom.transform.parent = gameObject.transform;
                    Destroy(boom, 1.0f);

                    //Spawn in the damage slash
                    GameObject shard = Instantiate(slashSprite, transform.position, Quaternion.identity);
                    shard.transform.position = this.transform.position;
                    // The slash sprite points from the player through the enemy, along the
                    // direction of the hit.
                    float damageSlashAngle = Mathf.Atan2(-vectorToPlayer.y, -vectorToPlayer.x) * Mathf.Rad2Deg;
                    shard.transform.eulerAngles = new Vector3(0, 0, damageSlashAngle);
                    Destroy(shard, 1.0f);

                    spawnExplosion = false;
                }
            }

            //Destroy the parent object of the shield when the shield is not attatched
            else if (shield == null)
            {
                // With no shield object assigned, one slash kills outright, whatever the health.
                deadOrAlive = true;


                if (gameObject.name.Contains("Spawned") == false)
                {
                    RoomTransistion.instance.numberOfEnemiesInRoom[monsterCurrentRoom - 1] -= 1;
                }

                if (!spawnExplosion)
                {
                    GameObject boom = Instantiate(explosion, transform.position, Quaternion.identity);
                    boom.transform.parent = gameObject.transform;
                    Destroy(boom, 1.0f);
                    spawnExplosion = true;

                    //Play sound
                    PlaySound(0);

                    //Spawn in the damage slash
                    Vector3 vectorToPlayer = player.transform.position - transform.position;
                    GameObject shard = Instantiate(slashSprite, transform.position, Quaternion.identity);
                    shard.transform.position = this.transform.position;
                    float damageSlashAngle = Mathf.Atan2(-vectorToPlayer.y, -vectorToPlayer.x) * Mathf.Rad2Deg;
                    shard.transform.eulerAngles = new Vector3(0, 0, damageSlashAngle);
                    Destroy(shard, 1.0f);
                }
            }
        }

        //In contact with hazards
        if(other.tag == "Hazards" && deadOrAlive == false)
        {
            // Hazards take all remaining health at once.
            healthBar.unitHealth -= healthBar.unitHealth;
            healthBar.healthChange();

            //Play sound
            PlaySound(0);

            deadOrAlive = true;


            if (gameObject.name.Contains("Spawned") == false)
            {
                RoomTransistion.instance.numberOfEnemiesInRoom[monsterCurrentRoom - 1] -= 1;
            }

            if (!spawnExplosion)
            {
                GameObject boom = Instantiate(explosion, transform.position, Quaternion.identity);
                boom.transform.parent = gameObject.transform;
                Destroy(boom, 1.0f);
                spawnExplosion = true;
            }
        }



        //In contact with the player
        else if (PlayerController.PlayerControllerInstance.isSlash == false && other.name == "Player" && deadOrAlive == false && UIManager.damagable && spawnedOrDefault == false && PlayerController.PlayerControllerInstance.slashOrDamaged == false)
        {
            deadOrAlive = true;
            GameObject boom = Instantiate(hitPlayerExplosion, transform.position, Quaternion.identity);
            Destroy(boom, 1.0f);
            UIManager.damaged = true;


            if (gameObject.name.Contains("Spawned") == false)
            {
                RoomTransistion.instance.numberOfEnemiesInRoom[monsterCurrentRoom - 1] -= 1;
            }
        }


        if (other.tag == "Wall")
        {
            hitWall = true;
        }
    }

    //Fall when killed
    void Falling()
    {
        // diff always comes out as (0, 100, 0), so this is a steady downward move at gravity units
        // per second.
        Vector3 vectorFacingDown = transform.position - new Vector3(0, 100, 0);
        Vector3 diff = (transform.position - vectorFacingDown);

            transform.Translate(-diff.normalized * Time.deltaTime * gravity);
    }

    //Change clips to play different sounds
    void PlaySound(int clip)
    {
        // clip must be a valid index into audioClip.
        source.clip = audioClip[clip];
        source.Play();
    }
}
