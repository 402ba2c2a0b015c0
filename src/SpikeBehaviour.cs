/*
 * Raises the shared UIManager damaged flag when the object named "Player" touches it while damage
 * is allowed.
 */
using UnityEngine;

public class SpikeBehaviour : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.name == "Player")
        {
            if (UIManager.damagable)
            {
                UIManager.damaged = true;
            }    
        }
    }
}
