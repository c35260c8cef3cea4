/*
 * Pools bullets in a stack and fires them from six spawn points on repeating timers that start
 * when FuncGameStart is called. Points 0, 2 and 4 fire whenever the parent object is active.
 * Points 1, 3 and 5 also need the bonus flag, which a pickup turns on for six seconds. Firing pops
 * a bullet, activates it and copies a spawn point's position and rotation onto it. Bullets come
 * back through BulletStack, where other scripts push them after deactivating them. If the stack is
 * empty when a shot is due, ten more bullets are created first.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletControl : MonoBehaviour
{
    public static BulletControl MyInstance;

    //탄환 하나이 발사되는 간격 값
    [Range(0f, 1f)]
    public float BulletRepetedTime;

    // 하나의 총알
    public GameObject bullet;
    //총알이 생성되는 위치 값
    public GameObject[] bulletPositionObj;

    /// <summary>
    /// Holds bullets waiting for reuse. Popping only activates and repositions a bullet, so
    /// anything pushed here should already be inactive.
    /// </summary>
    private Stack<GameObject> bulletStack = new Stack<GameObject>();

    private int index;
    /// <summary>
    /// When true, spawn points 1, 3 and 5 fire as well. It is cleared six seconds after the latest
    /// pickup.
    /// </summary>
    private bool bonusActivate;
    private GameObject tempGameObj;
    private GameObject parentObject;

    /// <summary>
    /// Public so bullets can return themselves to the pool. The setter replaces the whole pool.
    /// </summary>
    public Stack<GameObject> BulletStack
    {
        get
        {
            return bulletStack;
        }
        set
        {
            bulletStack = value;
        }
    }

    private void Awake()
    {
        // Only the first instance registers; later ones leave MyInstance pointing at the first.
        if (MyInstance == null)
        {
            MyInstance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        bonusActivate = false;
        // Creates 20 inactive bullets before any firing starts.
        FuncInitialBullet(20);
        // This needs a parent transform. Each shot checks that the parent is active, so hiding the
        // parent pauses firing while the timers keep running.
        parentObject = this.gameObject.transform.parent.gameObject;
    }

    public void FuncGameStart()
    {

        // The methods are found by name, so renaming one stops it firing. The delays (0.75 to 1.26
        // s) stagger the first shots, and each point then repeats every BulletRepetedTime seconds.
        // Each call to FuncGameStart adds another full set of timers.
        InvokeRepeating("FuncGenerateBulletPosition01", 1.0f, BulletRepetedTime);
        InvokeRepeating("FuncGenerateBulletPosition02", 1.15f, BulletRepetedTime);
        InvokeRepeating("FuncGenerateBulletPosition03", 0.75f, BulletRepetedTime);
        InvokeRepeating("FuncGenerateBulletPosition04", 1.15f, BulletRepetedTime);
        InvokeRepeating("FuncGenerateBulletPosition05", 1.26f, BulletRepetedTime);
        InvokeRepeating("FuncGenerateBulletPosition06", 1.15f, BulletRepetedTime);

    }

    private void FuncInitialBullet(int bulletCount)
    {

        // The loop counter is the shared index field, not a local variable.
        for (index = 0; index < bulletCount; index++)
        {
            bulletStack.Push(Instantiate(bullet));
            // Instantiate names copies with a "(Clone)" suffix, so each one is renamed here.
            bulletStack.Peek().name = "Bullet";
            bulletStack.Peek().SetActive(false);
        }
    }

    private void FuncGenerateBulletPosition01()
    {
        if (parentObject.activeSelf)
        {
            // Growing the pool by ten when it is empty keeps Pop from throwing on an empty stack.
            if (bulletStack.Count == 0)
            {
                FuncInitialBullet(10);
            }

            tempGameObj = bulletStack.Pop();
            tempGameObj.SetActive(true);
            tempGameObj.transform.position = bulletPositionObj[0].transform.position;
            // Copying the rotation sets the direction of travel, because BulletRun pushes along
            // transform.up.
            tempGameObj.transform.rotation = bulletPositionObj[0].transform.rotation;
        }
    }

    private void FuncGenerateBulletPosition02()
    {
        // Gated on the bonus flag as well as on the parent being active.
        if (bonusActivate && parentObject.activeSelf)
        {
            if (bulletStack.Count == 0)
            {
                FuncInitialBullet(10);
            }

            tempGameObj = bulletStack.Pop();
            tempGameObj.SetActive(true);
            tempGameObj.transform.position = bulletPositionObj[1].transform.position;
            tempGameObj.transform.rotation = bulletPositionObj[1].transform.rotation;
        }
    }

    private void FuncGenerateBulletPosition03()
    {
        if (parentObject.activeSelf)
        {
            if (bulletStack.Count == 0)
            {
                FuncInitialBullet(10);
            }

            tempGameObj = bulletStack.Pop();
            tempGameObj.SetActive(true);
            tempGameObj.transform.position = bulletPositionObj[2].transform.position;
            tempGameObj.transform.rotation = bulletPositionObj[2].transform.rotation;
        }
    }

    private void FuncGenerateBulletPosition04()
    {
        if (bonusActivate && parentObject.activeSelf)
        {
            if (bulletStack.Count == 0)
            {
                FuncInitialBullet(10);
            }

            tempGameObj = bulletStack.Pop();
            tempGameObj.SetActive(true);
            tempGameObj.transform.position = bulletPositionObj[3].transform.position;
            tempGameObj.transform.rotation = bulletPositionObj[3].transform.rotation;
        }
    }

    private void FuncGenerateBulletPosition05()
    {
        if (parentObject.activeSelf)
        {
            if (bulletStack.Count == 0)
            {
                FuncInitialBullet(10);
            }

            tempGameObj = bulletStack.Pop();
            tempGameObj.SetActive(true);
            tempGameObj.transform.position = bulletPositionObj[4].transform.position;
            tempGameObj.transform.rotation = bulletPositionObj[4].transform.rotation;
        }
    }

    private void FuncGenerateBulletPosition06()
    {
        if (bonusActivate && parentObject.activeSelf)
        {
            if (bulletStack.Count == 0)
            {
                FuncInitialBullet(10);
            }

            tempGameObj = bulletStack.Pop();
            tempGameObj.SetActive(true);
            tempGameObj.transform.position = bulletPositionObj[5].transform.position;
            tempGameObj.transform.rotation = bulletPositionObj[5].transform.rotation;
        }
    }

    /// <summary>
    /// Each pickup gives the bonus a fresh 6 seconds; an earlier pickup's timer is cancelled.
    /// </summary>
    public void FuncSetBonusActivate()
    {
        bonusActivate = true;
        CancelInvoke("FuncSetBonusDeactivate");
        // For example, pickups at t = 0 and t = 4 keep the bonus on until t = 10.
        Invoke("FuncSetBonusDeactivate", 6);
    }

    private void FuncSetBonusDeactivate()
    {
        bonusActivate = false;
    }
}
