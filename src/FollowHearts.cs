/*
 * Makes an object trail toward the "HeartFollow" object each frame, slowing as it closes in. While
 * the player falls or clings to a wall without slashing, the object is parented to the player;
 * otherwise it is unparented.
 */
using UnityEngine;

public class FollowHearts : MonoBehaviour
{
    GameObject heartFollowObj;

    GameObject player;

    bool nearObj;
    // Start is called before the first frame update
    void Start()
    {
        heartFollowObj = GameObject.Find("HeartFollow");
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 dif = heartFollowObj.transform.position - transform.position;

        RaycastHit2D hitPlayer = Physics2D.Raycast(transform.position, dif.normalized, 100f, 8192);

        // A ray that hits nothing reports distance 0, so the object counts as near and stays put.
        if (hitPlayer.distance > .5)
        {
            nearObj = false;
        }
        else
        {
            nearObj = true;
        }

        if (!nearObj)
        {
            // Speed scales with distance: at 2 units away it moves 20 units per second, so the
            // motion eases out as it arrives.
            transform.Translate(dif.normalized * Time.unscaledDeltaTime * (hitPlayer.distance * 10));
        }

        if ((PlayerController.PlayerControllerInstance.falling || PlayerController.PlayerControllerInstance.playerWallStick) && !PlayerController.PlayerControllerInstance.isSlash)
        {
            transform.parent = player.transform;
        }
        else if((!PlayerController.PlayerControllerInstance.falling && !PlayerController.PlayerControllerInstance.playerWallStick)
            || PlayerController.PlayerControllerInstance.isSlash)
        {
            transform.parent = null;
        }
    }
}
