/*
 * Runs a 2D player that aims with the mouse, charges a dash, and then moves along it, sticks to,
 * slides down or falls off colliders on the wall layer. Update checks isPaused and isControllable,
 * then runs MouseInput and CheckConditions. MouseInput handles holding the button (slow time, grow
 * the charge, place the end marker) and releasing it (start a slash). CheckConditions then picks
 * Slashing, the cooldown, and either Falling or PlayerWallSlip from the isSlash, falling and
 * playerWallStick flags. Those flags, with objectPlayerTouch, touchYPoint and TopOrSlide, pass
 * control between the state methods, and each state sets the Animator integer "SetPlayerAnim".
 * Death is a timed sequence that ends by respawning at checkPointPos.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

public class PlayerController : MonoBehaviour
{
    // Player Stats
    [Tooltip("Do not touch, use to be accessed else where.")]
    public float slashDamage = 100f;
    /// <summary>
    /// Base damage, the whole slashDamage at zero charge.
    /// </summary>
    public float slashValue = 100f;
    /// <summary>
    /// Extra damage added in proportion to charge, so a full charge with the defaults gives 300.
    /// </summary>
    public float variantSlashDamage = 200f;
    [Tooltip("Player health")]
    public int playerhealth = 3;
    /// <summary>
    /// Dash speed grows linearly with time since release (moveTime * moveSpeed), so 0.1 s into a
    /// dash the default moves at 10 units per second.
    /// </summary>
    [Tooltip("Slashing speed")]
    public int moveSpeed = 100;
    /// <summary>
    /// Used directly as units per second while falling; wall sliding divides it by 2 for side walls
    /// and by 20 under a wall.
    /// </summary>
    [Tooltip("Well its gravity")]
    public float gravity = 1f;
    /// <summary>
    /// A dash ends once it covers minChargeDistance + chargeDistance from where aiming last sampled
    /// the player.
    /// </summary>
    [Tooltip("Min charge distance")]
    public float minChargeDistance = 1.5f;
    /// <summary>
    /// chargeDistance rises from 0 to this value as the charge grows from 0 to 1.
    /// </summary>
    [Tooltip("Max charge distance")]
    public float maxChargeDistance = 8f;
    /// <summary>
    /// Measured in unscaled seconds, because aiming slows Time.timeScale to 0.1.
    /// </summary>
    [Tooltip("Time to max charge")]
    public float maxChargeTime = 1.5f;
    /// <summary>
    /// Counted with scaled Time.deltaTime in CheckConditions; while resetSlash is set, neither the
    /// aim branch nor the release branch of MouseInput runs.
    /// </summary>
    [Tooltip("Amount of time for cooldown between slashes")]
    public float slashCooldown = 1f;

    // Player Conditionals
    public bool isControllable = true;
    /// <summary>
    /// When set and no slash is active, CheckConditions runs Falling each frame.
    /// </summary>
    public bool falling = true;
    
    // Player Main Functions
    public static PlayerController PlayerControllerInstance; // Player instance
    [Tooltip("Put in enemies under this layermask")]
    public LayerMask myLayerMaskEnemies; // player's enemy detector
    /// <summary>
    /// Every raycast in this class (aim, dash contact, floor and wall probes) is limited to this
    /// mask.
    /// </summary>
    public LayerMask maskWallObjects;
    public bool isPaused = false; // pause conditional
    public bool isSlash = false; // slashing conditional
    /// <summary>
    /// Set on a release that starts a slash, and cleared by CheckConditions once slashCountTime
    /// reaches slashCooldown.
    /// </summary>
    public bool resetSlash = false; // ready to slash conditional
    /// <summary>
    /// True after the sprite has been flipped to face left; it is always toggled together with
    /// playerSprite.flipX, so the two stay in step.
    /// </summary>
    bool playerFacing; // facing direction conditional
    /// <summary>
    /// While set, Falling leaves the animation alone and skips side-wall grabs.
    /// </summary>
    bool playerIsCharging; // charging conditional
    /// <summary>
    /// When set and the player is not in the Falling branch, CheckConditions runs PlayerWallSlip.
    /// </summary>
    [Tooltip("Do not touch, use to be accessed else where.")]
    public bool playerWallStick;

    // Objects
    GameObject objectPlayerTouch; // The object player is touching
    GameObject directionPointer; // Player direction pointer object
    Transform directionFB; // Direction child transform object
    SpriteRenderer directionSR; // Direction spriterenderer
    [Tooltip("Put in Vignette here")]
    public GameObject vignette;
    SpriteRenderer vignetteSR;
    [Tooltip("Put in the playerEndPos here")]
    public GameObject playerEndPos; 
    public GameObject playerEndPosChild; 
    /// <summary>
    /// Its offset from the player, scaled by charge, places the end marker while aiming.
    /// </summary>
    public GameObject playerEndPosChild2; 
    SpriteRenderer endPosChildSR; 
    [Tooltip("Put in the trail renderer object here")]
    public Transform slashTrail;
    TrailRenderer slashTR;

    // Variables 
    float moveTime; // Slashing move time
    Vector3 playerPos; // Player position
    Vector3 mousePos; // Mouse position
    /// <summary>
    /// Unscaled seconds the button has been held in the current aim.
    /// </summary>
    float chargingTime; // time placeholder for charging time
    /// <summary>
    /// Charge ratio from 0 to 1. It is kept after release so Slashing and DirectionCompass can
    /// still read it.
    /// </summary>
    float tmpCharge; // charge placeholder
    float chargeDistance; // charge distance placeholder
    /// <summary>
    /// Cooldown clock, reset to zero when the cooldown ends.
    /// </summary>
    float slashCountTime; // time adding to cooldown placeholder
    /// <summary>
    /// Height below which a sliding player checks whether a wall is still beside it. It is set from
    /// the lower edge of the wall or just below the contact point.
    /// </summary>
    float touchYPoint;
    /// <summary>
    /// Seconds into the current death sequence; Death adds to it on each call.
    /// </summary>
    float deathTime;

    // Animations
    SpriteRenderer playerSprite; // Player sprite object
    Animator anim;  // Animator object

    // Attack Detection Area
    [Tooltip("Put in the attack area for slashing attack size")]
    public GameObject slashEffect;

    // Charging Effect
    [Tooltip("Put in the charging particle effect")]
    public GameObject slashParticleEffect;

    // Charging Effect
    [Tooltip("Put in the charging particle effect")]
    public GameObject chargeParticleObj;

    // Position to spawn in
    public GameObject checkPointPos;

    // checkpoint sprite
    SpriteRenderer checkPointSpriteRender;

    // sound placeholders
    AudioSource source;
    public AudioClip[] audioClip;
    /// <summary>
    /// The landing clip in Slashing, PlayerWallSlip and Falling plays only while this is false. It
    /// is cleared on release and set again while charging or on landing.
    /// </summary>
    bool soundPlayed = false;
    /// <summary>
    /// False after hitting the underside of a wall, which gives the slow gravity/20 creep. True for
    /// side walls, which slide at gravity/2.
    /// </summary>
    bool TopOrSlide;

    public GameObject explosion;
    /// <summary>
    /// Raised on every qualifying release and cleared by CheckConditions 0.4 s later.
    /// </summary>
    public bool slashOrDamaged;
    /// <summary>
    /// Counts up to that 0.4 s window.
    /// </summary>
    float slashTimer;
    /// <summary>
    /// Shown at the contact point while sliding down a side wall.
    /// </summary>
    public GameObject slidingParticle;
    
    /// <summary>
    /// Singleton guard: a second PlayerController removes its whole game object, not just the
    /// component.
    /// </summary>
    private void Awake() {
        if(PlayerControllerInstance == null) {
            PlayerControllerInstance = this;
        } else if(PlayerControllerInstance != this){
            Destroy(gameObject);
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        // Start needs slashTrail, vignette, playerEndPosChild and checkPointPos assigned, a child
        // named DirectionFeedback and a scene object named Direction; these lookups fail if any is
        // missing.
        slashTR = slashTrail.GetComponent<TrailRenderer>();
        slashTR.sortingLayerName = "Behind Player";
        
        directionFB = transform.Find("DirectionFeedback");
        directionPointer = GameObject.Find("Direction");
        directionSR = directionPointer.GetComponent<SpriteRenderer>();
        playerSprite = GetComponent<SpriteRenderer>();
        source = GetComponent<AudioSource>();
        vignetteSR = vignette.GetComponent<SpriteRenderer>();
        endPosChildSR = playerEndPosChild.GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>(); 
        objectPlayerTouch = this.gameObject;

        transform.position = checkPointPos.transform.position; 

    }

    // Update is called once per frame
    void Update()
    {
        // Input and state updates stop entirely while paused or during death, when isControllable
        // is false.
        if(!isPaused && isControllable){
            MouseInput();
            CheckConditions();
        }

        // Runs even when paused or uncontrollable: while the room transition flag is up, each
        // frame forces animation 7, cancels any slash and hides the attack box.
        if(RoomTransistion.instance.setPlayerTransition){
            anim.SetInteger("SetPlayerAnim", 7);
            isSlash = false;
            ResetAttackBox();
        }
    }

    /// <summary>
    /// Runs in this order each frame: slash movement, cooldown, then one of the two gravity states,
    /// then the 0.4 s slashOrDamaged timer.
    /// </summary>
    void CheckConditions() { // Checking player's current state while animating accordingly
        // Skipped during a room transition, so a dash does not move the player then.
        if(isSlash && !RoomTransistion.instance.setPlayerTransition){ //If slashing
            Slashing();
        }

        // Only counts while a cooldown is pending.
        if(resetSlash){
            slashCountTime += Time.deltaTime;
            if(slashCountTime >= slashCooldown){
                slashCountTime = 0f;
                resetSlash = false;
            }
        }

        // The else-if means PlayerWallSlip runs only when the Falling branch does not, for example
        // after Slashing stuck the player to a wall and cleared falling.
        if(!isSlash && falling){ // If falling and not slashing
            objectPlayerTouch = this.gameObject;
            Falling();
            ResetAttackBox();
        } else if(playerWallStick){ // If player is not falling and not slashing but can touch the wall
            PlayerWallSlip();
            ResetAttackBox();
        }

        // Auto-clears the flag raised on release.
        if(slashOrDamaged){
            slashTimer += Time.deltaTime;
            if(slashTimer > .4f){
                slashTimer = 0f;
                slashOrDamaged = false;
            }
        }

    }

    /// <summary>
    /// The hold branch runs on every frame the button is down, and the release branch on the frame
    /// it comes up; both are skipped during the cooldown.
    /// </summary>
    void MouseInput(){ // A method for context based mouse input clicking and releasing

        if(Input.GetMouseButton(0) && resetSlash == false) { 

        // Aiming hides the slide particle even if the player was sliding.
        slidingParticle.SetActive(false);

        // Direction compass
        DirectionCompass();

        //Setting charging effects to player's position
        slashParticleEffect.transform.position = transform.position;
        chargeParticleObj.transform.position = transform.position;
        

        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition); // getting mouse position
        playerPos = transform.position; // getting player position
        
        // Flips the sprite only when the mouse crosses to the other side, tracked by playerFacing.
        if(playerPos.x < mousePos.x && playerFacing == true){ // Checks if facing direction is flipped based on mouse click position
            playerSprite.flipX = !playerSprite.flipX;
            playerFacing = false;
        } else if (playerPos.x > mousePos.x && playerFacing == false) {
            playerSprite.flipX = !playerSprite.flipX;
            playerFacing = true;
        }

        // Clicking during a dash cancels it and starts a fresh charge.
        if(isSlash == true) { // Checks if player is slashing and cancels slash if mouse clicked
            chargingTime = 0;
            isSlash = false;
        }

        playerIsCharging = true;
        // Aiming drops any wall grip and sets falling, so the player drifts down in slow motion
        // while charging; playerIsCharging stops Falling from grabbing side walls meanwhile.
        playerWallStick = false;

        falling = true;
        // Slow motion lasts until the charge is full, where the else branch restores full speed.
        Time.timeScale = 0.1f; // Setting timescale for slowing down to trajectory select


        // Unscaled time keeps the charge rate independent of the 0.1 slow-down.
        chargingTime += Time.unscaledDeltaTime; // adding time dependent on timescale modifier

        // Example with maxChargeTime 1.5 after holding 0.75 s: tmpCharge 0.5, chargeDistance 4,
        // vignette alpha 0.5. Past 1.5 s tmpCharge is pinned at 1 and chargeDistance keeps its
        // last value from the first branch.
        if(chargingTime <= maxChargeTime){ // charge mechanism if charging time reaches max, stops particle system
                tmpCharge = chargingTime / maxChargeTime;
                chargeDistance = maxChargeDistance * tmpCharge ;
                vignetteSR.color = new Color(255, 255, 255, tmpCharge * 1f);
        } else if(chargingTime > maxChargeTime) {
                // Full charge moves the charge effect to a fixed far point instead of disabling
                // it.
                slashParticleEffect.transform.position = new Vector3(150,150,150);
                tmpCharge = 1;
                Time.timeScale = 1f;
                vignetteSR.color = new Color(255, 255, 255, tmpCharge * .75f);
        }

        endPosChildSR.color = new Color(255, 255, 255, 1); // end position setter

        // endPos works out to playerPos + startContext * tmpCharge, so the marker moves from the
        // player toward playerEndPosChild2 as the charge grows.
        Vector3 mouseContext = mousePos - playerPos;
        Vector3 startContext = playerEndPosChild2.transform.position - playerPos;
         Vector3 endPos = playerPos - -startContext * tmpCharge;
        endPos.z = 0;

        // Looks up to 100 units toward the mouse for a wall that could cut the dash short.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, mouseContext.normalized, 100f, maskWallObjects);

        // IF raycast hit nothing -> endPosPicture is at a max distance
        if(!hit) {
            // Without a wall in range, the marker sits at the charge-scaled end point.
            playerEndPosChild.transform.position = endPos;

            // looking the player end pos towards mouse direction 
            float angle = Mathf.Atan2(mouseContext.y, mouseContext.x) * (180/Mathf.PI);
            // Atan2 gives the mouse direction in degrees, which rotates the marker parent to face
            // the mouse.
            playerEndPos.transform.localEulerAngles = new Vector3(0, 0, angle);
        }

        // If raycast sees wall -> endPosPicture in front of the wall
        if (hit)
        {
            Vector3 hitContext = hit.point - new Vector2(playerPos.x, playerPos.y);

            // Example with minChargeDistance 1.5 and chargeDistance 4: the reach is 5.5, so a wall
            // 3 units away snaps the marker onto the wall, and the rotation is not updated this
            // frame.
            if (hitContext.magnitude < minChargeDistance + chargeDistance)
            {
                playerEndPosChild.transform.position = hit.point;
            }
            else
            {
                playerEndPosChild.transform.position = endPos;

                // looking the player end pos towards mouse direction 
                float angle = Mathf.Atan2(mouseContext.y, mouseContext.x) * (180 / Mathf.PI);
                playerEndPos.transform.localEulerAngles = new Vector3(0, 0, angle);
            }
        }

        // Charging sfx
        if(soundPlayed == false) {
            soundPlayed = true;
        } 

        anim.SetInteger("SetPlayerAnim", 4);
        } 

        // Release starts a dash using the mousePos and tmpCharge from the last aim frame.
        if(Input.GetMouseButtonUp(0) && resetSlash == false) {

            slashOrDamaged = true;

            // audioClip must hold at least indices 1 to 3, because releases, deaths and landings
            // use clips 1, 2 and 3.
            PlaySound(1);
            soundPlayed = false;

            chargeParticleObj.transform.position = new Vector3(150,150,150);
            slashParticleEffect.transform.position = new Vector3(150,150,150);

            playerIsCharging = false;
            // Each charge starts from zero, whether or not this release dashes.
            chargingTime = 0;

            endPosChildSR.color = new Vector4(255,255,255,0);
            vignetteSR.color = new Color(255, 255, 255, 0);

            // The direction uses the current position but the mouse position stored during aiming.
            Vector3 mouseContext = mousePos - transform.position;
            RaycastHit2D hit = Physics2D.Raycast(transform.position, mouseContext.normalized, 100f, maskWallObjects);

            if(hit){
                // A release aimed at the surface being stood on starts no dash and no cooldown; it
                // only restores time and hides the pointer.
                if(objectPlayerTouch.name != hit.collider.gameObject.name){ // checks if player is standing on the surface, otherwise can slash
                    isSlash = true;
                    resetSlash = true;
                    moveTime = 0;

                } else {

                    Time.timeScale = 1f;
                    directionSR.color = new Color(0,0,0,0);

                }
            }
            // With no wall within 100 units the dash always starts.
            if(!hit) {
                isSlash = true;
                resetSlash = true;
                moveTime = 0;
            }
        }   
    }

    // Slashing states
    void Slashing(){ 

        // Damage is fixed by the charge of the release that started this dash.
        slashDamage = tmpCharge * variantSlashDamage + slashValue;// damage

        // for resetting parent attachment
        transform.parent = null;
        // for setting player training based on where was last stood
        objectPlayerTouch = this.gameObject;

        // Slashing animation
        anim.SetInteger("SetPlayerAnim", 3);

        // The dash direction comes from the stored mouse position and the position sampled while
        // aiming, so it stays fixed for the whole dash.
        mousePos.z = 0f; 

        // Example at 60 fps: on the second frame moveTime is about 0.033, so the speed is about
        // 3.3 units per second, and it keeps rising.
        moveTime += Time.deltaTime;
        float moveSpeedVariant = moveTime * moveSpeed;

        // The whole dash moves along this same vector.
        Vector3 mouseContext = mousePos - playerPos;
        float angle = Mathf.Atan2(mouseContext.y, mouseContext.x) * (180/Mathf.PI);

        slashEffect.SetActive(true);
        // Rotates the attack area to point along the dash.
        slashEffect.transform.eulerAngles = new Vector3(0,0,angle);
        Time.timeScale = 1f;
        directionSR.color = new Color(0,0,0,0);
        
        // Setting up player slashtrail
        slashTR.gameObject.SetActive(true);

        transform.Translate(mouseContext.normalized*Time.deltaTime*moveSpeedVariant); // player directional movemment

        
    
        // Probes 0.6 units ahead for a wall; on contact the player is set back 0.4 units from the
        // hit point.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, mouseContext.normalized, 0.6f, maskWallObjects);

        if(hit) {

            // Stops the player just short of the wall along the dash direction.
            transform.position = hit.point - (Vector2)mouseContext.normalized * 0.4f;

            if(soundPlayed == false){
                    PlaySound(3);
                    soundPlayed = true;
            }
            
            isSlash = false;
            falling = false;
            chargingTime = 0;

            slashTR.gameObject.SetActive(false);

            // Bounds extents combined with the wall's transform position decide whether the player
            // hit the top, the underside or a side.
            float width = hit.collider.bounds.size.x; // width of the raycast hit
            float height = hit.collider.bounds.size.y; // height of the raycast hit
            Vector3 wallPos = hit.transform.position;

            // Check for WALLSLIPS

            // for top sides
            if(transform.position.y > wallPos.y){
                // Above the wall's centre and within its width means landing on top: this parents
                // to moving walls and stands, with both falling and playerWallStick false.
                if(transform.position.x < wallPos.x + width/2){
                    if(transform.position.x > wallPos.x - width/2){
                        if(hit.collider.tag == "PatrolWall" || hit.collider.tag == "PatrolWallVertical"){
                            transform.parent = hit.collider.gameObject.transform;
                        }
                        anim.SetInteger("SetPlayerAnim", 2);
                        objectPlayerTouch = hit.collider.gameObject;
                        ResetAttackBox();
                    }
                }
            }
            
            
            // for bottom sides
            else if(transform.position.y < wallPos.y) {
                // Below the centre and within the width means the underside. Example: a hit at y 5
                // sets touchYPoint to 4.4, so the player creeps down at gravity/20 until it passes
                // 4.4 and PlayerWallSlip re-checks for a wall beside it.
                if(transform.position.x < wallPos.x + width/2){
                    if(transform.position.x > wallPos.x - width/2){
                        if(hit.collider.tag == "PatrolWall"){
                            transform.parent = hit.collider.gameObject.transform;
                            touchYPoint = hit.point.y - 0.6f;

                        } else if(hit.collider.tag == "PatrolWallVertical") {
                            transform.parent = hit.collider.gameObject.transform;
                            touchYPoint = hit.transform.position.y - 0.8f;
                        } else {
                            touchYPoint = hit.point.y - 0.6f;
                        } 
                        anim.SetInteger("SetPlayerAnim", 5);

                        
                        objectPlayerTouch = hit.collider.gameObject;
                        TopOrSlide = false;
                        playerWallStick = true;
                        falling = false;
                        ResetAttackBox();
                    }
                }
            }


            // for left and right sides, beyond the edges of planes
            if((transform.position.x > wallPos.x + width/2) || (transform.position.x < wallPos.x - width/2)){
                // Outside the wall's width means a side hit. touchYPoint becomes the wall's lower
                // edge (centre y minus half the height), and the player slides with the particle
                // shown.
                if(hit.collider.tag == "PatrolWall") {
                    transform.parent = hit.collider.gameObject.transform;
                    touchYPoint = hit.transform.position.y - (height/2);
                } else {
                    touchYPoint = hit.transform.position.y - (height/2);
                }

                // The particle sits 0.4 units below the contact point.
                slidingParticle.SetActive(true);
                slidingParticle.transform.position = hit.point - new Vector2(0,.4f);

                anim.SetInteger("SetPlayerAnim", 1);
                objectPlayerTouch = hit.collider.gameObject;
                TopOrSlide = true;
                playerWallStick = true;
                falling = false;
                ResetAttackBox();

            } 
        }


        // Runs even after a contact on the same frame, so reaching full reach on that frame sets
        // falling back to true. Example: reach 1.5 + 4 = 5.5 units from the aim position.
        float distanceTraveled = Vector3.Distance(transform.position, playerPos); // calculating distance for
            if(distanceTraveled >= (minChargeDistance + chargeDistance)){
                isSlash = false;
                falling = true;
                chargingTime = 0;
                chargeDistance = 0;
            }

        
    }

    // wall slipping states
    void PlayerWallSlip(){ 

        // The underside creep is ten times slower than a side slide with the same gravity.
        if(!TopOrSlide){
            transform.Translate(Vector3.down.normalized*Time.deltaTime*gravity/20);

        } else if(TopOrSlide){
            transform.Translate(Vector3.down.normalized*Time.deltaTime*gravity/2);
        }
        
        // A short floor probe from 0.4 below centre. Finding ground detaches the player, rests it
        // 0.4 above the hit and ends the slide.
        RaycastHit2D hit = Physics2D.Raycast(transform.position - new Vector3(0,0.4f,0), Vector3.down, 0.1f, maskWallObjects);

        // Landing plays the landing clip only if soundPlayed is still false.
        if(hit){
            slidingParticle.SetActive(false);

            transform.parent = null;
            objectPlayerTouch = hit.collider.gameObject;

            transform.position = hit.point - new Vector2(Vector3.down.normalized.x, Vector3.down.normalized.y) * 0.4f;
            playerWallStick = false;

            anim.SetInteger("SetPlayerAnim", 2);
            if(soundPlayed == false){
            PlaySound(3);
            soundPlayed = true;
            }
        } 
         // check point for sticky wall
        else if (transform.position.y < touchYPoint) { 


            // Once below touchYPoint, 0.7-unit rays on both sides decide whether a wall is still
            // beside the player.
            RaycastHit2D hit1 = Physics2D.Raycast(transform.position, Vector3.right.normalized, 0.7f, maskWallObjects);
            RaycastHit2D hit2 = Physics2D.Raycast(transform.position, Vector3.left.normalized, 0.7f, maskWallObjects);
            // A wall still beside the player keeps the slide going as a side slide, so an
            // underside creep turns into a faster slide here.
            if(hit1 || hit2){
                playerWallStick = true;
                TopOrSlide = true;
                falling = false;
                slidingParticle.SetActive(true);
            slidingParticle.transform.position = (hit1 ? hit1.point : hit2.point) - new Vector2(0f,.4f);
            } else {
                slidingParticle.SetActive(false);
                anim.SetInteger("SetPlayerAnim", 0);
                transform.parent = null;
                falling = true;
                playerWallStick = false;
            }
        }
        

    }

// falling states
    void Falling(){ 

        // While charging, the aim animation set by MouseInput is kept.
        if(!playerIsCharging){
            anim.SetInteger("SetPlayerAnim", 0);
        }
        slashTR.gameObject.SetActive(false);

        // Falls at gravity units per second, scaled by timeScale, so the fall slows to a tenth
        // while aiming.
        transform.Translate(Vector3.down.normalized*Time.deltaTime*gravity);
        
        // Probes 0.5 units down and 0.7 units to each side. All three checks run independently, so
        // several can fire on one frame.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector3.down, 0.5f, maskWallObjects);
        RaycastHit2D hit_Right = Physics2D.Raycast(transform.position, Vector3.right, 0.7f, maskWallObjects);
        RaycastHit2D hit_Left = Physics2D.Raycast(transform.position, Vector3.left, 0.7f, maskWallObjects);

        // Touching ground parents the player to moving walls, rests it 0.3 units above the hit and
        // clears falling.
        if(hit){
            if(hit.collider.tag == "PatrolWall" || hit.collider.tag == "PatrolWallVertical"){
            transform.parent = hit.collider.transform;
            }
            objectPlayerTouch = hit.collider.gameObject;

            // Offsets the player 0.3 units up from the ground contact point.
            transform.position = hit.point - new Vector2(Vector3.down.normalized.x, Vector3.down.normalized.y) * 0.3f;

            anim.SetInteger("SetPlayerAnim", 2);

            if(soundPlayed == false){
            PlaySound(3);
            soundPlayed = true;
            }
            falling = false;
        }

        // Side grabs are skipped while charging, so aiming never latches onto a wall.
        if(hit_Right && !playerIsCharging){
            if(hit_Right.collider.tag == "PatrolWall" || hit_Right.collider.tag == "PatrolWallVertical"){
                transform.parent = hit_Right.collider.transform;
            }
            objectPlayerTouch = hit_Right.collider.gameObject;
            touchYPoint = hit_Right.transform.position.y - (hit_Right.collider.bounds.size.y/2);
            playerWallStick = true;
            TopOrSlide = true;

            anim.SetInteger("SetPlayerAnim", 1);

            Vector3 hitContext = hit_Right.point - new Vector2(transform.position.x,transform.position.y);
            transform.position = hit_Right.point - new Vector2(hitContext.normalized.x, hitContext.normalized.y) * 0.3f;
            
            falling = false;

            // Turns the sprite to the right-facing state used when aiming right, toward the wall.
            if(playerFacing == true){
                playerSprite.flipX = !playerSprite.flipX;
                playerFacing = false;
            }
        }

        // Mirrors the right-wall grab for a wall on the left.
        if(hit_Left && !playerIsCharging){
            if(hit_Left.collider.tag == "PatrolWall" || hit_Left.collider.tag == "PatrolWallVertical"){
                transform.parent = hit_Left.collider.transform;
            }
            objectPlayerTouch = hit_Left.collider.gameObject;
            touchYPoint = hit_Left.transform.position.y - (hit_Left.collider.bounds.size.y/2);
            playerWallStick = true;
            TopOrSlide = true;

            anim.SetInteger("SetPlayerAnim", 1);

            Vector3 hitContext = hit_Left.point - new Vector2(transform.position.x,transform.position.y);
            transform.position = hit_Left.point - new Vector2(hitContext.normalized.x, hitContext.normalized.y) * 0.3f;
            
            falling = false;

            // Turns the sprite to the left-facing state, toward the wall.
            if(playerFacing == false){
                playerSprite.flipX = !playerSprite.flipX;
                playerFacing = true;
            }
            
        }
      

    }

    //  Method for direction compass and colour change
    void DirectionCompass() { 
        
        // Mouse position placeholder
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A local mousePos that hides the field, so the stored aim point is not changed here.
        mousePos.z = 0f;

        // For rotating the direction pointer tower based on mouse position
        Vector3 mouseContext = playerPos - mousePos;
        // The vector runs from the mouse to playerPos as last stored, so the pointer is rotated to
        // face away from the mouse.
        float angle = Mathf.Atan2(mouseContext.y, mouseContext.x) * (180/Mathf.PI);
        // Also colours the pointer by charge, blue at 0 and red at 1; half charge gives (0.5, 0,
        // 0.5).
        directionFB.transform.eulerAngles = new Vector3 (0, 0, angle);

        // For direction circle colored based on charging time
        directionSR.color = new Vector4(tmpCharge,0,1 - tmpCharge*1f,1);

    }

    // Death method
    public void Death() { 
        // Death advances only through repeated calls, each adding Time.deltaTime to deltaTime's
        // running total in deathTime.
        ResetAttackBox();
  
        // Stops Update from running input and state until respawn.
        isControllable = false;
        transform.parent = null;
        objectPlayerTouch = this.gameObject;

        // The death clip and the damage lock repeat on every call until respawn.
        PlaySound(2);
        UIManager.damagable = false;

        anim.SetInteger("SetPlayerAnim", 6);
        // Example timeline: before 0.1 s the player holds still; from 0.1 s to 0.3 s it rises at 5
        // units per second; after 0.3 s both moves apply for a net fall of 15 units per second;
        // after 0.8 s it respawns.
        deathTime += Time.deltaTime;

        isControllable = false;
        // Restores normal time in case death happened while aiming in slow motion; at zero health
        // the lose screen keeps time stopped.
        if (UIManager.playerHealth > 0) Time.timeScale = 1;

        // Clearing falling keeps Falling from moving the body during the sequence.
        if(deathTime < .1) {

            falling = false;

        }
        // Rises at 5 units per second, scaled by delta time.
        if (deathTime > .1) {

            Vector3 upDir = transform.position + new Vector3(0f,1f,0f);
            Vector3 upContext = upDir - transform.position;

            transform.Translate(upContext.normalized*Time.deltaTime * 5); // player directional movemment
        }

        // Adds a downward move of 20 units per second on top of the rise.
        if (deathTime > .3)  {

            Vector3 upDir = transform.position + new Vector3(0f,1f,0f);
            Vector3 upContext = upDir - transform.position;

            transform.Translate(-upContext.normalized * Time.deltaTime * 20); // player directional movemment

        }

        // Respawn resets the UI damage flags, drops a charge held at death and clears deathTime so
        // the next death replays from the start.
        if (deathTime > .8){
            
            // Undoes any slash or charge and hides the aim visuals before placing the player back
            // at the checkpoint.
            isSlash = false;
            playerIsCharging = false;
            chargingTime = 0;
            chargeParticleObj.transform.position = new Vector3(150,150,150);
            slashParticleEffect.transform.position = new Vector3(150,150,150);
            endPosChildSR.color = new Vector4(255,255,255,0);
            vignetteSR.color = new Color(255, 255, 255, 0);
            // Respawn position; falling is set again so the player drops onto ground from there.
            transform.position = checkPointPos.transform.position;
            isControllable = true;
            UIManager.healthDamaged = false;
            UIManager.damaged = false;
            UIManager.damagable = true;
            anim.SetInteger("SetPlayerAnim", 0);
            falling = true;
            deathTime = 0;

        }
    }

    /// <summary>
    /// Hides the attack area and the slash trail whenever a dash ends, on landing, on wall contact
    /// and on death.
    /// </summary>
    void ResetAttackBox() {

        slashEffect.SetActive(false);;
        slashTR.gameObject.SetActive(false);

    }

 // Sfx player
    void PlaySound(int clip) {

        // Replaces whatever clip the source was playing, so only one of these sounds plays at a
        // time.
        source.clip = audioClip[clip];
        source.Play();

    }


}
