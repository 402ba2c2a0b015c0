/*
 * A single follow camera that snaps to the player on start, then each frame eases toward the
 * player and clamps its view inside the rectangle between minTile and maxTile. When useOffset is
 * set, it is nudged toward the mouse. It pauses while a room transition is moving the player.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class CameraFollow : MonoBehaviour
{

    public static CameraFollow instance;

    public Transform player;

    public bool useOffset;
    public Vector3 offset;
    public float followSpeed;

    //Camera restrictions using tilesets
    public Transform minTile;
    public Transform maxTile;

    private Vector3 camPos;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        transform.position = new Vector3(player.position.x, player.position.y, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        if (!RoomTransistion.instance.setPlayerTransition)
        {
            Vector3 playerPos = new Vector3(player.position.x, player.position.y, transform.position.z);
            //Follow the player
            if (useOffset)
            {
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector3 followMouse = mousePos - player.position;
                playerPos += new Vector3(followMouse.normalized.x, followMouse.normalized.y, 0) * 2;
            }
            // Uses unscaled delta time, so the easing keeps its normal speed when Time.timeScale
            // is changed.
            camPos = Vector3.Lerp(transform.position, playerPos, Time.unscaledDeltaTime * followSpeed);

            //Stop the camera from seeing the outside of the boundaries
            float cameraHeight = Camera.main.orthographicSize;
            // orthographicSize is half the view height, and multiplying it by the aspect ratio
            // gives half the width. For example, size 5 at 1920x1080 gives 8.89.
            float cameraLength = cameraHeight * Screen.width / Screen.height;

            camPos.x = Mathf.Clamp(camPos.x, minTile.position.x + cameraLength, maxTile.position.x - cameraLength);
            camPos.y = Mathf.Clamp(camPos.y, minTile.position.y + cameraHeight, maxTile.position.y - cameraHeight);

            transform.position = camPos;
        }
    }
}
