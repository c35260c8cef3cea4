/*
 * Sends any background tile this trigger touches to BackGroundControl, which moves it further
 * along x.
 */
using UnityEngine;

public class DallCollisionControl : MonoBehaviour
{
   
    private void OnTriggerEnter2D(Collider2D hitObj)
    {
        if (hitObj.gameObject.tag == "BackGround")
        {
            BackGroundControl.MyInstance.FuncBackGroundPositionChange(hitObj.gameObject);
        }
    }
}
