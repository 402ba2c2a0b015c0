/*
 * Scales a bar sprite horizontally to show remaining health as a fraction of the starting value
 * recorded in Start.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
    float health;

    public GameObject healthBarHolder;
    public GameObject healthBar;
    public float unitHealth = 100;

    // Start is called before the first frame update
    void Start()
    {
        health = unitHealth;
    }


    public void healthChange()
    {
        if (unitHealth <= 0)
        {
            healthBar.transform.localScale = new Vector3(0, .7f, 1);
        }
        else
        {
            // For example, 75 left of a starting 100 gives an x scale of 0.75; zero or less sets
            // the scale to 0.
            healthBar.transform.localScale = new Vector3(unitHealth / health, .7f, 1);
        }
    }
}
