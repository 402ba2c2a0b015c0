/*
 * Entering this trigger as the object named "Player" copies roomNumber into the static
 * currentRoomNumber.
 */
using UnityEngine;

public class RoomManager : MonoBehaviour
{

    public static int currentRoomNumber;
    public int roomNumber;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.name == "Player")
        {
            currentRoomNumber = roomNumber;
        }
    }
}
