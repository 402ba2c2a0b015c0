/*
 * Shooter that fires a three-bullet spread instead of a single shot. Its own Update runs detection
 * whenever the room has activated it and it is alive. It keeps the base class's death fade and
 * sprite flipping, without the shield timer, the death animation state or the spawn wait.
 */
using UnityEngine;

public class ShooterTier2Behaviour : ShooterBehaviour
{
    private int i;

    // Update is called once per frame
    void Update()
    {
        CheckRoomToActive();

        if (activateUnit && !deadOrAlive)
        {
            FindPlayer();
        }

        if (deadOrAlive)
        {
            deathTime += Time.deltaTime;
            enemySprite.color = new Vector4(255f, 255f, 255f, 1 - deathTime);
            if (deathTime > 1f)
            {
                transform.position = graveYardPosition;
                gameObject.SetActive(false);
            }
        }

        if (player.transform.position.x < transform.position.x && facing)
        {
            enemySprite.flipX = !enemySprite.flipX;
            facing = false;

        }

        if (player.transform.position.x > transform.position.x && !facing)
        {
            enemySprite.flipX = !enemySprite.flipX;
            facing = true;
        }

      
    }

    public override void ShootAtPlayer()
    {
        if (shootingTime > shootingCooldown)
        {
            PlaySound(1);
            i = 0;

            // Each pass places a pooled bullet at the enemy's position. The first flies straight
            // at the player, the second 10 degrees clockwise of it and the third 10 degrees
            // counterclockwise. For a player directly to the right, that gives 0, -10 and 10
            // degrees.
            while (i < 3)
            {
                Vector3 dif = transform.position - player.transform.position;
                GameObject bullet = ObjectPooling.objectPoolingInstance.SpawnBullet();
                bullet.transform.position = transform.position;

                float angle = Mathf.Atan2(-dif.y, -dif.x) * Mathf.Rad2Deg;

                if (i == 0)
                {
                    bullet.transform.eulerAngles = new Vector3(0, 0, angle);
                }
                else if (i == 1)
                {
                    bullet.transform.eulerAngles = new Vector3(0, 0, angle - 10f);
                }
                else
                {
                    bullet.transform.eulerAngles = new Vector3(0, 0, angle + 10f);
                }

                bullet.SetActive(true);
                i += 1;
            }
            // The counter is cleared again so the next volley starts from the straight shot.
            i = 0;

            shootingTime = 0;

        }

    }
}
