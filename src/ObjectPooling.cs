/*
 * Keeps a reusable list of bullet objects, filled with totalBulletObjects instances at
 * objectPoolPosition in Awake. A bullet counts as free only while it is inactive, so SpawnBullet
 * hands out inactive ones and deactivating a bullet returns it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooling : MonoBehaviour
{
    public static ObjectPooling objectPoolingInstance;

    public GameObject bulletPrefab;
    List<GameObject> bullets;

    public int totalBulletObjects = 20;
    public Vector2 objectPoolPosition = new Vector2(-150f, 250f);

    // SET TO SINGLETON
    void Awake()
    {
        // The first instance becomes the shared access point; later copies destroy their own
        // GameObject.
        if (objectPoolingInstance == null)
        {
            objectPoolingInstance = this;
        }
        else if (objectPoolingInstance != this)
        {
            Destroy(gameObject);
        }

        bullets = new List<GameObject>();
        for(int i = 0; i < totalBulletObjects; i++)
        {
            bullets.Add(Instantiate(bulletPrefab, objectPoolPosition, Quaternion.identity));
        }
    }

    // Returns an inactive bullet from the object pool
    public GameObject SpawnBullet()
    {
        // Linear scan in creation order; the first inactive bullet wins. When every bullet is
        // active, one new bullet is made and kept, so the pool grows permanently under load.
        foreach (GameObject bullet in bullets)
        {
            if (bullet.activeSelf == false)
                return bullet;
        }

        // Creates one that's not in the object pool
        GameObject newBullet = Instantiate(bulletPrefab, objectPoolPosition, Quaternion.identity);
        bullets.Add(newBullet);
        return newBullet;

    }
}
