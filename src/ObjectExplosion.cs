using UnityEngine;

public class ObjectExplosion : MonoBehaviour
{
    public float speed;

    Rigidbody2D rBody;

    // Start is called before the first frame update
    void Start()
    {
        rBody = GetComponent<Rigidbody2D>();
        // One impulse at start along the object's up axis; the rotation at spawn sets the
        // direction.
        rBody.AddForce(gameObject.transform.up * speed);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
