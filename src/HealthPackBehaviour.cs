/*
 * Health pickup that destroys itself when the player touches it. It spawns a one-second effect and
 * raises the shared player health by one.
 */
using UnityEngine;

public class HealthPackBehaviour : MonoBehaviour
{

    public GameObject explosion;
    bool checkExplode;
    

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            Destroy(gameObject);
            if (!checkExplode)
            {
                GameObject exp = Instantiate(explosion, transform.position, Quaternion.identity);
                Destroy(exp, 1f);
            }

            // Health is capped at 3: at 2 it becomes 3 and the heal flag is raised, while at 3
            // nothing changes.
            if (UIManager.playerHealth < 3)
            {
                UIManager.playerHealth += 1;
                UIManager.heal = true;
            }
        }
    }
}
