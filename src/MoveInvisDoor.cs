/*
 * Moves this object between two positions and retargets the camera's minTile from the boss
 * script's flags. While activateUnit is true it sits at position with minTile2 as the camera
 * bound; otherwise it sits at outPos and, once firstDetection is true, minTile1 is used.
 */
using UnityEngine;

public class MoveInvisDoor : MonoBehaviour
{
    public Vector3 position;
    public Vector3 outPos;
    public GameObject WB;
    WasabiBossScript WBS;
    public Vector3 lockDoorMintilePos;
    public GameObject player;
    public GameObject minTile1;
    public GameObject minTile2;

    // Start is called before the first frame update
    void Start()
    {
        WBS = WB.GetComponent<WasabiBossScript>();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so the camera bound is reasserted continuously and overrides other
        // changes to minTile.
        if(WBS.activateUnit == true)
        {
            transform.position = position;
            CameraFollow.instance.minTile = minTile2.transform;
        }

        else if(WBS.activateUnit == false)
        {
            transform.position = outPos;
            if(WBS.firstDetection == true)
            {
                CameraFollow.instance.minTile = minTile1.transform;
            }
        }
    }
}
