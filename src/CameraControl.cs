/*
 * Follows the player along x only, keeping the camera's starting horizontal offset. The camera's y
 * and z stay where they began.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public GameObject player;
    Vector3 offset;

    Vector3 playerXPosition;

    // Start is called before the first frame update
    void Start()
    {
        Vector3 tempVector = new Vector3(player.transform.position.x, 0, 0);
        offset = transform.position - tempVector;
       

    }

    /// <summary>
    /// Runs in LateUpdate, so the player has already moved this frame.
    /// </summary>
    private void LateUpdate()
    {
        playerXPosition = new Vector3(player.transform.position.x, 0, 0);
        transform.position = playerXPosition + offset;
    }
}
