/*
 * Raises the shared UIManager damaged flag when the player touches these particles while not
 * slashing and damage is currently allowed.
 */
using UnityEngine;

public class DestroyBombParticles : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" && !PlayerController.PlayerControllerInstance.isSlash)
        {
            if (UIManager.damagable)
            {
                UIManager.damaged = true;
            }
        }

    }

}
