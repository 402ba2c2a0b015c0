/*
 * A Unity boss that waits at a fixed spawn point until its room becomes active, then loops through
 * three phases held in behaviourTrigger: falling to the ground, spawning minions on a cooldown,
 * then winding up and jumping toward the player before falling again. Update runs every frame and
 * hands control to FindPlayer, which dispatches on the phase. Falling and Jump move the boss and
 * use raycasts against maskWall to detect landing, and LaunchBombs counts spawns to switch to the
 * jump phase. Attack-box hits drain the health bar only while damagable is set; an empty bar marks
 * the boss dead, and Update then fades it out and moves it away.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WasabiBossScript : WasabiBehaviour
{
	private void Start()
	{
		this.wasabiSprite = base.GetComponent<SpriteRenderer>();
		this.player = GameObject.Find("Player");
		this.anim = base.GetComponent<Animator>();
		this.source = base.GetComponent<AudioSource>();
		// Fixed world coordinates; Update snaps the boss back here on every frame that it is
		// inactive.
		this.startingPos = new Vector3(19.39001f, 10.38f, 0f);
	}

	private void Update()
	{
		this.CheckRoomToActive();
		// deadOrAlive being true means the boss is dead.
		if (this.activateUnit && !this.deadOrAlive)
		{
			this.FindPlayer();
		}
		else
		{
			base.transform.position = this.startingPos;
			this.anim.SetInteger("set", 1);
		}
		if (this.deadOrAlive)
		{
			this.anim.SetInteger("set", 3);
			this.deathTime += Time.deltaTime;
			// Alpha falls linearly with deathTime. At deathTime 0.5 it is 0.5, and after one
			// second the object is moved and disabled.
			this.wasabiSprite.color = new Vector4(255f, 255f, 255f, 1f - this.deathTime);
			if (this.deathTime > 1f)
			{
				base.transform.position = this.graveYardPosition;
				base.gameObject.SetActive(false);
			}
		}
	}

	public override void FindPlayer()
	{
		if (!this.firstDetection)
		{
			this.anim.SetInteger("set", 1);
			this.firstDetection = true;
		}
		// facing true means the boss faces right. Flipping is blocked mid-jump (setPosition) so
		// the sprite keeps the direction the jump was launched in.
		if (this.player.transform.position.x < base.transform.position.x && this.facing && !this.setPosition)
		{
			this.wasabiSprite.flipX = !this.wasabiSprite.flipX;
			this.facing = false;
		}
		else if (this.player.transform.position.x > base.transform.position.x && !this.facing && !this.setPosition)
		{
			this.wasabiSprite.flipX = !this.wasabiSprite.flipX;
			this.facing = true;
		}
		if (this.behaviourTrigger == 0)
		{
			this.Falling();
			this.damagable = false;
			// Resetting here means the spawn cooldown starts counting only after the boss has
			// landed.
			this.launchingTime = 0f;
		}
		else if (this.behaviourTrigger == 1)
		{
			this.damagable = true;
			this.bossAnticipationParticles.SetActive(false);
			this.launchingTime += Time.deltaTime;
			if (this.launchingTime > this.launchingCooldown)
			{
				this.LaunchBombs();
			}
		}
		else if (this.behaviourTrigger == 2)
		{
			this.anim.SetInteger("set", 4);
			// LaunchBombs zeroed launchingTime when it entered this phase, so the wind-up is timed
			// from zero. Once it exceeds jumpingCooldown, Jump is called every frame until a
			// raycast ends the jump.
			this.launchingTime += Time.deltaTime;
			this.bossJumpingParticles.SetActive(true);
			if (this.launchingTime > this.jumpingCooldown)
			{
				this.anim.SetInteger("set", 5);
				this.damagable = false;
				this.bossJumpingParticles.SetActive(false);
				this.bossAnticipationParticles.SetActive(true);
				this.Jump();
			}
		}
	}

	private void Jump()
	{
		this.PlaySound(2);
		// Velocity is fixed once per jump. For example, a player 4 units away horizontally and 1
		// unit higher gives velX 4 and velY 3, which is clamped up to 6.
		if (!this.setPosition)
		{
			if (this.facing)
			{
				this.modifier = 1f;
			}
			else if (!this.facing)
			{
				this.modifier = -1f;
			}
			this.velX = Mathf.Abs(this.player.transform.position.x - base.transform.position.x);
			this.velY = Mathf.Abs(this.player.transform.position.y - base.transform.position.y) * 3f;
			if (this.velY < 6f)
			{
				this.velY = 6f;
			}
			if (this.velY > 9f)
			{
				this.velY = 9f;
			}
			this.setPosition = true;
		}
		// moveSpeed acts as gravity, reducing the upward speed each frame until the boss descends.
		this.velY -= this.moveSpeed * Time.deltaTime;
		base.transform.position += new Vector3(this.velX * this.modifier, this.velY, 0f) * Time.deltaTime;
		// Landing checks start only at 1.2 times the cooldown, which is 0.4 s of airtime with the
		// default of 2. This keeps the boss from detecting the floor it just jumped from.
		if (this.launchingTime >= this.jumpingCooldown * 1.2f)
		{
			RaycastHit2D raycastHit2D = Physics2D.Raycast(base.transform.position, Vector3.down, 2.3f, this.maskWall);
			RaycastHit2D raycastHit2D2 = Physics2D.Raycast(base.transform.position, Vector3.right, 1.5f, this.maskWall);
			RaycastHit2D raycastHit2D3 = Physics2D.Raycast(base.transform.position, Vector3.left, 1.5f, this.maskWall);
			if (raycastHit2D)
			{
				this.setPosition = false;
				this.behaviourTrigger = 0;
				this.PlaySound(3);
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.landedParticles, base.transform.position - new Vector3(0f, 2f, 0f), Quaternion.identity);
				UnityEngine.Object.Destroy(gameObject, 0.5f);
				this.anim.SetInteger("set", 6);
			}
			else if (raycastHit2D2 || raycastHit2D3)
			{
				this.setPosition = false;
				this.behaviourTrigger = 0;
			}
		}
	}

	private void Falling()
	{
		base.transform.Translate(Vector3.down * Time.deltaTime * 10f);
		RaycastHit2D raycastHit2D = Physics2D.Raycast(base.transform.position, Vector3.down, 2.3f, this.maskWall);
		if (raycastHit2D)
		{
			// Landing hands control to the spawning phase.
			this.behaviourTrigger = 1;
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.landedParticles, base.transform.position - new Vector3(0f, 2f, 0f), Quaternion.identity);
			UnityEngine.Object.Destroy(gameObject, 0.5f);
			this.PlaySound(3);
			this.anim.SetInteger("set", 6);
		}
	}

	public override void LaunchBombs()
	{
		this.PlaySound(1);
		this.anim.SetInteger("set", 2);
		UnityEngine.Object.Instantiate<GameObject>(this.randMon(), base.transform.position, Quaternion.identity);
		this.launchingTime = 0f;
		this.launchedNumber++;
		// The comparison is strictly greater, so with spawnHowMany at 6 the boss makes seven
		// spawns before it jumps.
		if (this.launchedNumber > this.spawnHowMany)
		{
			this.behaviourTrigger = 2;
			this.launchedNumber = 0;
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "AttackBox" && !this.deadOrAlive && this.damagable)
		{
			this.healthBar.fillAmount -= this.damage;
			Vector3 vector = other.transform.position - base.transform.position;
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.slashSprite, base.transform.position, Quaternion.identity);
			gameObject.transform.position = base.transform.position;
			gameObject.transform.localScale = new Vector3(2f, 2f, 2f);
			// This angle points from the attacker through the boss, converted from radians to
			// degrees, so the slash effect faces away from the hit.
			float num = Mathf.Atan2(-vector.y, -vector.x) * 57.29578f;
			gameObject.transform.eulerAngles = new Vector3(0f, 0f, num);
			UnityEngine.Object.Destroy(gameObject, 1f);
			this.anim.SetInteger("set", 7);
			// With damage 0.5 and a full bar of 1, the second hit meets this threshold.
			if (this.healthBar.fillAmount <= 0.01)
			{
				// monsterCurrentRoom is used as a 1-based index into the room counts.
				RoomTransistion.instance.numberOfEnemiesInRoom[this.monsterCurrentRoom - 1]--;
				if (!this.spawnExplosion)
				{
					GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(this.explosion, base.transform.position, Quaternion.identity);
					gameObject2.transform.parent = base.gameObject.transform;
					UnityEngine.Object.Destroy(gameObject2, 1f);
					this.PlaySound(0);
					this.spawnExplosion = true;
					this.deadOrAlive = true;
					UnityEngine.Object.Destroy(base.gameObject, 1f);
				}
			}
		}
		// Contact damages the player only while the boss itself can't be hit, which covers falling
		// and the jump.
		if (other.tag == "Player" && !this.deadOrAlive && global::UIManager.damagable && !this.damagable)
		{
			UIManager.damaged = true;
		}
	}

	private GameObject randMon()
	{
		// The integer overload excludes 3, so 0, 1 and 2 are equally likely, and enemiesSpawn
		// needs at least three entries.
		int num = UnityEngine.Random.Range(0, 3);
		if (num < 1)
		{
			return this.enemiesSpawn[0];
		}
		if (num < 2)
		{
			return this.enemiesSpawn[1];
		}
		if (num < 3)
		{
			return this.enemiesSpawn[2];
		}
		return null;
	}

	public float velY = 5f;

	private float velX = 5f;

	public float moveSpeed = 5f;

	public int spawnHowMany = 6;

	private int behaviourTrigger;

	private float modifier;

	private bool setPosition;

	public LayerMask maskWall;

	private int launchedNumber;

	public GameObject landedParticles;

	public GameObject explosionParticles;

	public float jumpingCooldown = 2f;

	public Image healthBar;

	public float damage = 0.5f;

	public GameObject[] enemiesSpawn;

	private bool damagable;

	private Vector3 startingPos;

	public GameObject bossAnticipationParticles;

	public GameObject bossJumpingParticles;
}
