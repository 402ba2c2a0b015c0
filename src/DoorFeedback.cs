/*
 * Starts a room transition when the object named "Player" enters this trigger.
 */
using UnityEngine;

public class DoorFeedback : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Player")
        {
            RoomTransistion.instance.setPlayerTransition = true;
        }
    }

}
