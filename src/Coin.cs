/*
 * Coin that the player or the player's attack box can touch. On contact it plays a sound and an
 * effect, then flies to the "CoinUI" object. Once it rises past that object's height, it is
 * destroyed, an effect appears on the counter and the shared ScoreManager coin count goes up by
 * one.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    GameObject coinObj;

    public GameObject coinObtainEffect;

    bool moveCoin;

    bool allowExplosion;

    AudioSource source;
    // Start is called before the first frame update
    void Start()
    {
        coinObj = GameObject.Find("CoinUI"); 
        source = GetComponent<AudioSource>();  
    }

    // Update is called once per frame
    void Update()
    {
        if (moveCoin)
        {
            Vector3 dif = coinObj.transform.position - transform.position;
            // Moves 10 units per second toward the counter using unscaled time, so the flight
            // continues even when the time scale is zero.
            transform.Translate(Time.unscaledDeltaTime * 10 *  dif.normalized);
            
            // Arrival is judged by height only: the coin finishes as soon as its y passes the
            // counter's y.
            if(transform.position.y > coinObj.transform.position.y)
            {
                moveCoin = false;
                // Destroy takes effect at the end of the frame, so the lines below still run.
                Destroy(gameObject);
                GameObject coinEf = Instantiate(coinObtainEffect, coinObj.transform.position, Quaternion.identity, coinObj.transform);
                coinEf.transform.position = coinObj.transform.position;
                Destroy(coinEf, 1f);

                ScoreManager.instance.collectedCoin++;

            }




            
            
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "AttackBox")
        {
            moveCoin = true;
            source.Play();
            // The pickup effect plays only on the first touch, even if more triggers fire while
            // the coin is flying.
            if (!allowExplosion)
            {
                allowExplosion = true;
                GameObject coinEf = Instantiate(coinObtainEffect, transform.position, Quaternion.identity);
                Destroy(coinEf, 1f);
            }
            
        }
        

        


    }
}
