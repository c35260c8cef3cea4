using UnityEngine;

public class BonusControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Collecting a pickup turns on the extra guns, adds 10 points and hides the pickup so it
    /// cannot be taken twice.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            BulletControl.MyInstance.FuncSetBonusActivate();
            UIControl.MyInstance.FuncAddScore(10);
            this.gameObject.SetActive(false);
        }

    }
}
