using UnityEngine;

public class CustomCursor : MonoBehaviour
{
    //Source: https://docs.unity3d.com/ScriptReference/Cursor.SetCursor.html

    //This takes two Texture2D cursor image textures and swaps
    //between the default cursor and the alternate while the mouse button is held

    public Texture2D defaultCursor;
    public Texture2D slashCursor;


    public CursorMode curMode;

    public Vector2 hotSpot = Vector2.zero;


    void Start()
    {
        Cursor.SetCursor(defaultCursor, hotSpot, curMode);
    }
    void Update()
    {
        // The sprite follows the mouse at z 0, so it stays in the 2D plane.
        Vector3 mousePosz = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(mousePosz.x, mousePosz.y, 0f);
        // The slash cursor appears only while the button is held and the player's slash is not
        // resetting.
        if (!PlayerController.PlayerControllerInstance.resetSlash && Input.GetMouseButton(0))
        {
            Cursor.SetCursor(slashCursor, hotSpot, curMode);
        }

        // Script below applies after mouse button is released or while the slash resets
        else
        {
            Cursor.SetCursor(defaultCursor, hotSpot, curMode);
        }

        

    }
}
