using UnityEngine;

public class MonsterCounter : MonoBehaviour
{
    int monCount;
    public TextMesh monCountUI; 
    private GameObject gameManager;
    private RoomTransistion gameRT;    
    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager");
        gameRT = gameManager.GetComponent<RoomTransistion>();
        
    }

    // Update is called once per frame
    void Update()
    {
        // The count is left alone during a camera transition, so the label keeps the old room's
        // number until the transition ends.
        if(!gameRT.camTransitionTriggered)
        {
        monCount = gameRT.numberOfEnemiesInRoom[gameRT.i];
        monCountUI.text = "x " + monCount;
        }
    }
}
