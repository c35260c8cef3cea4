/*
 * Steers an enemy shuriken toward the Player-tagged object and hands it back to EnemyControl once
 * it hits something. Each time it is enabled, it takes the current move speed from UIControl and
 * homes in for one second, after which FuncStopRotation fixes its heading. FixedUpdate then drives
 * it straight along transform.up. Hits on bullets, saws, other shurikens and missiles each spawn a
 * blast and reset the shuriken. Only bullet hits add score and push the bullet back onto
 * BulletControl's stack.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody2D))]
public class ShurikenControl : MonoBehaviour {
	
	private Transform player;
	private Rigidbody2D rBody;

	private bool isRotation;
	private float moveSpeed;

	private AudioSource audioSource;

	// Use this for initialization
	void Start () 
	{
		rBody = GetComponent<Rigidbody2D>();
		player = GameObject.FindGameObjectWithTag("Player").transform;

		// The AudioSource is muted only when the stored sound setting is 0.
		if(PlayerPrefs.GetInt("SoundAction") == 0)
		{
			audioSource = GetComponent<AudioSource>();
			audioSource.volume = 0.0f;
		}
	}

	void OnEnable()
	{
		isRotation = true;
		moveSpeed = UIControl.MyInstance.shurikenMoveSpeed;

		// Cancelling first gives a re-enabled shuriken a full one-second homing window, so an
		// older pending stop cannot cut it short.
		CancelInvoke("FuncStopRotation");
		Invoke("FuncStopRotation", 1.0f);


	}

	void FuncStopRotation()
	{
		isRotation = false;
		GetComponent<Rigidbody2D>().angularVelocity = 0.0f;
	}

	void FixedUpdate () {
		if(isRotation)
		{
			Vector2 direction = (Vector2)player.position - rBody.position;
			direction.Normalize();
			// The cross product's z is the sine of the angle between the heading and the target
			// direction. Its sign tells which side the target is on. For example, with up (0,1)
			// and the target straight right (1,0), z is 1, giving -200 degrees per second, a
			// clockwise turn toward the target.
			float rotationAmount = Vector3.Cross(direction, transform.up).z;

			rBody.angularVelocity = -rotationAmount * 200;
		}

		// This runs even after homing stops, so the shuriken keeps flying along its last heading.
		rBody.velocity = transform.up * moveSpeed;
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.gameObject.tag == "Bullet")
		{
			rBody.velocity = new Vector2(0.0f, 0.0f);

			collision.gameObject.SetActive(false);
			GameControl.MyInstance.FuncShurikenBlast(gameObject.transform.position);

			UIControl.MyInstance.FuncAddScore(1);
			BulletControl.MyInstance.BulletStack.Push(collision.gameObject);

			EnemyControl.MyInstance.FuncShurikenReset(gameObject.GetComponent<Collider2D>());

		}

		if(collision.gameObject.tag == "Saw")
		{
			rBody.velocity = new Vector2(0.0f, 0.0f);

			GameControl.MyInstance.FuncShurikenBlast(gameObject.transform.position);

			EnemyControl.MyInstance.FuncShurikenReset(gameObject.GetComponent<Collider2D>());
		}

		if(collision.gameObject.tag == "Shuriken")
		{
			rBody.velocity = new Vector2(0.0f, 0.0f);
			
			GameControl.MyInstance.FuncShurikenBlast(gameObject.transform.position);
			
			EnemyControl.MyInstance.FuncShurikenReset(gameObject.GetComponent<Collider2D>());
		}

		if(collision.gameObject.tag == "Missile")
		{
			rBody.velocity = new Vector2(0.0f, 0.0f);

			//move missile a little bit
			GameControl.MyInstance.FuncMissilePositionChange(gameObject.transform.position);

			GameControl.MyInstance.FuncShurikenBlast(gameObject.transform.position);
			
			EnemyControl.MyInstance.FuncShurikenReset(gameObject.GetComponent<Collider2D>());
		}
	}
}
