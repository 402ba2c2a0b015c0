/*
 * Spins the object about its z axis at moveSpeed degrees per second, wrapping back to 0 after a
 * full turn; at the default 100, one turn takes about 3.6 seconds.
 */
using UnityEngine;

public class SpinningBlade : MonoBehaviour
{
    private float angle = 0;

    public float moveSpeed = 100;

    // Update is called once per frame
    void Update()
    {
        if (angle < 360)
        {
            angle += Time.deltaTime * moveSpeed;
        }
        else
        {
            angle = 0;
        }

        transform.eulerAngles = new Vector3(0, 0, angle);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Contains("Wall"))
        {
           
        }
        
    }
}
