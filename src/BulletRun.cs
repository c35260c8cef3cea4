/*
 * Drives one pooled bullet. When enabled, it clears its velocity and starts a one-second lifetime.
 * Each physics step pushes it along its up direction. Hitting a saw or a missile, or running out
 * of time, deactivates it and pushes it back onto BulletControl's stack. A missile hit also adds 5
 * points and sends the hit position to GameControl.
 */
using UnityEngine;

public class BulletRun : MonoBehaviour
{
    public float speed;

    Rigidbody2D rBody;

    private void OnEnable()
    {

        rBody = GetComponent<Rigidbody2D>();
        rBody.velocity = new Vector2(0.0f, 0.0f);
        // Cancelling first stops a timer left over from this bullet's previous use from ending it
        // early.
        CancelInvoke("FuncDestroyedObject");
        Invoke("FuncDestroyedObject", 1.0f);
    }

    private void FixedUpdate()
    {
        rBody.AddForce(transform.up * 10.0f);

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Saw")
        {
            this.gameObject.SetActive(false);
            BulletControl.MyInstance.BulletStack.Push(this.gameObject);
        }

        if (collision.gameObject.tag == "Missile")
        {
            UIControl.MyInstance.FuncAddScore(5);
            GameControl.MyInstance.FuncMissilePositionChange(this.gameObject.transform.position);

            this.gameObject.SetActive(false);
            BulletControl.MyInstance.BulletStack.Push(this.gameObject);
        }
    }

    private void FuncDestroyedObject()
    {
        // This check stops a bullet already returned by a hit from being pushed a second time.
        if (this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(false);
            //return to the stack 
            BulletControl.MyInstance.BulletStack.Push(this.gameObject);
        }
    }
}
