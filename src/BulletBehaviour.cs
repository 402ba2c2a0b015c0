/*
 * A pooled bullet that, while active, is pushed along its local right axis every frame. It returns
 * to the pool position, inactive and unparented, once its age passes bulletDeathTime or it hits
 * the player, an attack box or a wall. settedPosition marks the start of a flight, so shootPlayer
 * resets the age on the first active frame after reuse.
 */
using UnityEngine;

public class BulletBehaviour : MonoBehaviour
{

    public float shootSpeed = 10.0f;

    private bool settedPosition;
    private Vector3 playerPos;
    private Vector3 vectorToPlayer;
    private Rigidbody2D rb2d;

    public GameObject explosion;
    private float time;
    public float bulletDeathTime;

    private TrailRenderer slashTR;

    // Use this for initialization
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        slashTR = GetComponent<TrailRenderer>();
        // Sorting order -1 draws the trail behind sprites at the default order of 0.
        slashTR.sortingOrder = -1;
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.activeSelf == true)
        {
            time += Time.deltaTime;
            //Pushes the bullet forward along its facing direction
            shootPlayer();
        }

        //Deactivates the bullet resets the position back to the position of the object pool
        if (time > bulletDeathTime)
        {
            this.gameObject.transform.position = ObjectPooling.objectPoolingInstance.objectPoolPosition;
            time = 0.0f;
            settedPosition = false;
            transform.parent = null;
            gameObject.SetActive(false);
        }
    }

    void shootPlayer()
    {
        if (!settedPosition)
        {
            // Each flight starts at age zero, however the last one ended.
            time = 0.0f;
            settedPosition = true;
        }
        // Force is added every frame, so the bullet keeps accelerating rather than moving at a
        // fixed speed.
        rb2d.AddForce(transform.right * shootSpeed);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // The player is matched by object name here, not by tag. The hit is ignored while the
        // player is slashing or when UIManager.damagable is false.
        if (other.name == "Player" && !PlayerController.PlayerControllerInstance.isSlash && UIManager.damagable)
        {
            gameObject.SetActive(false);
            GameObject boom = Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(boom, 0.5f);
            this.gameObject.transform.position = ObjectPooling.objectPoolingInstance.objectPoolPosition;
            settedPosition = false;
            UIManager.damaged = true;
        }

        if (other.tag == "AttackBox")
        {
            gameObject.SetActive(false);
            GameObject boom = Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(boom, 0.5f);
            this.gameObject.transform.position = ObjectPooling.objectPoolingInstance.objectPoolPosition;
            settedPosition = false;
        }

        // Walls remove the bullet without spawning an explosion.
        if (other.tag == "Wall")
        {
            gameObject.SetActive(false);
            this.gameObject.transform.position = ObjectPooling.objectPoolingInstance.objectPoolPosition;
            settedPosition = false;
        }
    }
}
