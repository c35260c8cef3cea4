/*
 * Steers a missile toward the object tagged Player on each physics step, turning its up axis
 * toward the player and driving it forward at missileSpeed. missileSpeed stays 0 until the run
 * starts. When the missile touches a saw, it asks GameControl to blast and relocate it.
 */
using UnityEngine;

public class MissileMovement : MonoBehaviour
{
    public static MissileMovement MyInstance;
    Rigidbody2D rBody;
    Transform player;
    [HideInInspector]
    public float missileSpeed;

    void Awake() {
        if (MyInstance == null)
        {
            MyInstance = this;
        }
    }
    void Start()
    {
        missileSpeed = 0f;
        rBody = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void FixedUpdate()
    {
        Vector2 direction = (Vector2)player.position - rBody.position;
        direction.Normalize();

        // The z of the cross product is the sine of the angle between up and the target direction.
        // With the player straight to the right of an upward-facing missile, (1,0,0)×(0,1,0) gives
        // z = 1, so an angular velocity of -200 turns the missile clockwise toward the player; z
        // is near 0 once the two are aligned.
        float rotateAmount = Vector3.Cross(direction, transform.up).z;

        rBody.angularVelocity = -rotateAmount * 200f;
        rBody.velocity = transform.up * missileSpeed;
    }

    private void OnTriggerEnter2D(Collider2D collision) {

        if (collision.gameObject.tag == "Saw") {

            GameControl.MyInstance.FuncMissilePositionChange(collision.gameObject.transform.position);
        }
    }
}
