/*
 * Holds the coin tally as a single shared instance: Awake keeps the first and destroys later
 * copies, Start counts objects tagged "Coins" into totalCoin, and Update shows collectedCoin as
 * text every frame.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance;

    public int collectedCoin;
    public int totalCoin;
    
    public GameObject scoreText;
    private TextMesh scoreItem;

     void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }

        else if(instance != null)
        {
            Destroy(gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // totalCoin is only added to, so it starts from its inspector value and counts only coins
        // present when Start runs.
        GameObject[] coins = GameObject.FindGameObjectsWithTag("Coins");
        foreach(GameObject coin in coins)
        {
            totalCoin ++;
        }
        scoreItem = scoreText.GetComponent<TextMesh>();

    }

    // Update is called once per frame
    void Update()
    {
        scoreItem.text = "x " + collectedCoin;
        
    }
}
