/*
 * This trigger recycles what touches it: shurikens and saws go back to EnemyControl to be reset,
 * and bonus pickups are simply deactivated.
 */
using UnityEngine;

public class BoarderControl : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Shuriken")
        {
            EnemyControl.MyInstance.FuncShurikenReset(collision);
        }

        if (collision.gameObject.tag == "Saw")
        {
            EnemyControl.MyInstance.FuncSawReset(collision);
          
        }
        if (collision.gameObject.tag == "Bonus")
        {
            collision.gameObject.SetActive(false);
        }
    }
}
