/*
 * An enemy that hangs until its rope object is deactivated, then falls at 1.5 times the player
 * controller's gravity per second, probing 0.75 units below against maskObstacles.
 */
using UnityEngine;

public class EnemyFallingFromRope : MonoBehaviour
{

    public LayerMask maskObstacles;
    public GameObject rope;

    private bool falling = true;


    // Update is called once per frame
    void Update()
    {
        if (rope.activeSelf == false && falling == true)
        {
            Falling();
        }
    }

    void Falling()
    {
        transform.Translate(Time.deltaTime * PlayerController.PlayerControllerInstance.gravity * 1.5f * Vector3.down);

        RaycastHit2D hitObstacles = Physics2D.Raycast(transform.position, Vector3.down, 0.75f, maskObstacles);
        if (hitObstacles)
        {
            falling = false;
            // Parenting to the obstacle makes the enemy move along with it once it has landed.
            transform.parent = hitObstacles.transform;
        }
    }
}
