/*
 * Base for enemies. CheckRoomToActive sets activateUnit true only when monsterCurrentRoom equals
 * RoomManager.currentRoomNumber; subclasses such as GliderBehaviour call it each frame to decide
 * whether to act.
 */
using UnityEngine;

public class EnemyBehaviour : MonoBehaviour
{
    public int monsterCurrentRoom = 1;

    public bool activateUnit;

    //Room value of the player
    private int playerCurrentRoom;

    public Vector3 graveYardPosition = new Vector3(150, 150, 150);

    public GameObject slashSprite;

    //Checks the room for the unit
    public void CheckRoomToActive()
    {
        playerCurrentRoom = RoomManager.currentRoomNumber;

        if (monsterCurrentRoom == playerCurrentRoom)
        {
            activateUnit = true;
        }

        else
        {
            activateUnit = false;
        }
    }
}
