/*
 * Spawns hazards around the player from object pools. Each of the nine shuriken kinds and four saw
 * kinds has a stack of inactive instances, and there is one bonus object that is moved rather than
 * pooled. Start fills the pools, and FuncGameStart starts repeating timers that pop an instance,
 * place it ahead of or behind the player at a random height, and activate it. FuncShurikenReset
 * and FuncSawReset deactivate a returned instance and push it onto the stack matching its name. An
 * empty stack is refilled on demand, so the pools grow rather than run out, and no spawn callback
 * does anything while the player object is inactive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyControl : MonoBehaviour
{
    /// <summary>
    /// Set only by the first instance to wake, so a later EnemyControl leaves it pointing at the
    /// first; other scripts reach the spawner through it.
    /// </summary>
    public static EnemyControl MyInstance;


    /// <summary>
    /// Every spawn takes its x from this object's position, and its active flag gates every spawn
    /// and bonus attempt.
    /// </summary>
    public GameObject player;
    /// <summary>
    /// A single scene object that FuncSetBonus repositions and shows; it is not pooled.
    /// </summary>
    public GameObject bonus;


    /// <summary>
    /// Prefabs cloned by FuncCreateSawN; saw prefab N fills sawNStck.
    /// </summary>
    [Header("All Saw GameObject")]

    public GameObject saw01Obj;
    public GameObject saw02Obj;
    public GameObject saw03Obj;
    public GameObject saw04Obj;


    /// <summary>
    /// Prefabs cloned by FuncCreateShurikenN; prefab N fills shurikenNStack.
    /// </summary>
    [Header("All Shuriken GameObject")]
    public GameObject shuriken01Obj;
    public GameObject shuriken02Obj;
    public GameObject shuriken03Obj;
    public GameObject shuriken04Obj;
    public GameObject shuriken05Obj;
    public GameObject shuriken06Obj;
    public GameObject shuriken07Obj;
    public GameObject shuriken08Obj;
    public GameObject shuriken09Obj;

    /// <summary>
    /// Pools of inactive clones, one per shuriken kind; last-in-first-out, so the most recently
    /// returned instance is reused first.
    /// </summary>
    Stack<GameObject> shuriken01Stack = new Stack<GameObject>();
    Stack<GameObject> shuriken02Stack = new Stack<GameObject>();
    Stack<GameObject> shuriken03Stack = new Stack<GameObject>();
    Stack<GameObject> shuriken04Stack = new Stack<GameObject>();
    Stack<GameObject> shuriken05Stack = new Stack<GameObject>();
    Stack<GameObject> shuriken06Stack = new Stack<GameObject>();
    Stack<GameObject> shuriken07Stack = new Stack<GameObject>();
    Stack<GameObject> shuriken08Stack = new Stack<GameObject>();
    Stack<GameObject> shuriken09Stack = new Stack<GameObject>();

    /// <summary>
    /// Loop counter shared by every FuncCreate method; those loops never nest, so they don't
    /// overwrite each other's count.
    /// </summary>
    int index;
    int leftRightSelection;
    int selectShurikenIndex;
    int selectSawIndex;

    /// <summary>
    /// randomSelect and the fields below through tempGameObject are scratch values overwritten by
    /// each spawn or return; no method reads a value left by an earlier call.
    /// </summary>
    int randomSelect;
    
    float randomYValue;
    float playerXOffset;
    /// <summary>
    /// Seconds between shuriken throws, read when FuncGameStart schedules the timer and when
    /// FuncChangeShurikenRepetedTime reschedules it.
    /// </summary>
    float shurikenRepetedTime;

    Vector3 newPosition;
    GameObject tempGameObject;
    
    Stack<GameObject> saw01Stck = new Stack<GameObject>();
    Stack<GameObject> saw02Stck = new Stack<GameObject>();
    Stack<GameObject> saw03Stck = new Stack<GameObject>();
    Stack<GameObject> saw04Stck = new Stack<GameObject>();

    /// <summary>
    /// Spawning also requires this flag; Start and FuncGameStart set it to true.
    /// </summary>
    bool isGameRunning;

    /// <summary>
    /// These accessors expose each pool to other scripts; a setter replaces the whole stack, and
    /// later pops, refills and returns then work on the new one.
    /// </summary>
    public Stack<GameObject> Shuriken01Stack
    {
        get { return shuriken01Stack; }
        set { shuriken01Stack = value; }
    }

    public Stack<GameObject> Shuriken02Stack
    {
        get { return shuriken02Stack; }
        set { shuriken02Stack = value; }
    }

    public Stack<GameObject> Shuriken03Stack
    {
        get { return shuriken03Stack; }
        set { shuriken03Stack = value; }
    }

    public Stack<GameObject> Shuriken04Stack
    {
        get { return shuriken04Stack; }
        set { shuriken04Stack = value; }
    }

    public Stack<GameObject> Shuriken05Stack
    {
        get { return shuriken05Stack; }
        set { shuriken05Stack = value; }
    }

    public Stack<GameObject> Shuriken06Stack
    {
        get { return shuriken06Stack; }
        set { shuriken06Stack = value; }
    }

    public Stack<GameObject> Shuriken07Stack
    {
        get { return shuriken07Stack; }
        set { shuriken07Stack = value; }
    }

    public Stack<GameObject> Shuriken08Stack
    {
        get { return shuriken08Stack; }
        set { shuriken08Stack = value; }
    }

    public Stack<GameObject> Shuriken09Stack
    {
        get { return shuriken09Stack; }
        set { shuriken09Stack = value; }
    }

    public Stack<GameObject> Saw01Stck
    {
        get { return saw01Stck; }
        set { saw01Stck = value; }
    }

    public Stack<GameObject> Saw02Stck
    {
        get { return saw02Stck; }
        set { saw02Stck = value; }
    }

    public Stack<GameObject> Saw03Stck
    {
        get { return saw03Stck; }
        set { saw03Stck = value; }
    }

    public Stack<GameObject> Saw04Stck
    {
        get { return saw04Stck; }
        set { saw04Stck = value; }
    }

   
    void Awake() {
        // A second EnemyControl does not replace the registered instance.
        if (MyInstance == null)
        {
            MyInstance = this;
        }
    }

    void Start()
    {
      
        // The starting shuriken interval; FuncChangeShurikenRepetedTime reschedules the running
        // timer when it changes.
        shurikenRepetedTime = 1.0f;
        isGameRunning = true;
  

        // Pre-creates five inactive instances in the listed shuriken pools and three in each saw
        // pool, so early throws reuse clones instead of instantiating them mid-run.
        FuncCreateShuriken01(5);
        FuncCreateShuriken02(5);
        FuncCreateShuriken03(5);
        FuncCreateShuriken04(5);
        FuncCreateShuriken05(5);
        FuncCreateShuriken07(5);
        FuncCreateShuriken08(5);
        FuncCreateShuriken09(5);

        FuncCreateSaw01(3);
        FuncCreateSaw02(3);
        FuncCreateSaw03(3);
        FuncCreateSaw04(3);

        // The bonus stays hidden until FuncSetBonus places it.
        bonus.SetActive(false);
    }

    public void FuncGameStart() {

        isGameRunning = true;
        // A bonus attempt every 10 s, starting at 7 s; each attempt succeeds one time in two.
        InvokeRepeating("FuncSetBonus", 7.0f, 10f);

        // Two timers on the same method, offset by 15 s, fire at 5, 15, 25, 35 s and at 20, 30, 40
        // s. From 20 s onward, a saw therefore comes every 5 s.
        InvokeRepeating("FuncThrowSaw", 5f, 10f);
        InvokeRepeating("FuncThrowSaw", 20f, 10f);

        // The first shuriken comes after 1 s, then one every shurikenRepetedTime seconds, using
        // the value held at the time of this call.
        InvokeRepeating("FuncThrowShuriken", 1f, shurikenRepetedTime);
    }

    /// <summary>
    /// A new interval restarts the shuriken timer at that interval, since InvokeRepeating copies it
    /// when it is scheduled; the same value changes nothing.
    /// </summary>
    public void FuncChangeShurikenRepetedTime(float repetedTime) {
        if (repetedTime != shurikenRepetedTime) {
            shurikenRepetedTime = repetedTime;
            CancelInvoke("FuncThrowShuriken");
            // The first throw after a change waits one full new interval: changing to 0.5 gives a
            // throw 0.5 s later, then one every 0.5 s.
            InvokeRepeating("FuncThrowShuriken", shurikenRepetedTime, shurikenRepetedTime);
        }
    }

    void FuncSetBonus() {

        if (player.activeSelf && isGameRunning) { 

                // Integer Range excludes the upper bound, so this yields 0 or 1; a bonus that is
                // already visible is left where it is.
                randomSelect = Random.Range(0, 2);

                if (randomSelect == 0 && !bonus.activeSelf) {


                    // Places the bonus 13 units ahead of the player at a height in [-4.51, 4.51],
                    // with z kept at 0. With the player at x = 20, the bonus lands at x = 33.
                    randomYValue = Random.Range(-4.51f, 4.51f);
                    playerXOffset = 13.0f;
                    newPosition = new Vector3(player.transform.position.x + playerXOffset, randomYValue, 0.0f);

                    bonus.transform.position = newPosition;
                    bonus.transform.rotation = Quaternion.identity;
                    bonus.SetActive(true);
                    
                }

        }
    }

    void FuncThrowSaw() {
  
        if (player.activeSelf && isGameRunning) {

            // Picks 1 to 4, because the upper bound is excluded; 4 falls to the else branch.
            selectSawIndex = Random.Range(1, 5); 

         
            if(selectSawIndex == 1){
                // An empty pool first gets two new clones, so the Pop below always has an item.
                if (saw01Stck.Count == 0) {
                    FuncCreateSaw01(2);
                }
                tempGameObject = saw01Stck.Pop();
            }
            else if(selectSawIndex == 2){
                if (saw02Stck.Count == 0) {
                    FuncCreateSaw02(2);
                }
                tempGameObject = saw02Stck.Pop();
            }
            else if(selectSawIndex == 3){
                if (saw03Stck.Count == 0) {
                    FuncCreateSaw03(2);
                }
                tempGameObject = saw03Stck.Pop();
            }
            else{

                if (saw04Stck.Count == 0) {
                    FuncCreateSaw04(2);
                }
                tempGameObject = saw04Stck.Pop();
            }


           
            // Saws appear 13 units ahead of the player in a height band of [-4.2, 4.2], slightly
            // narrower than the shuriken band.
            randomYValue = Random.Range(-4.2f, 4.2f);
                   playerXOffset = 13f;
            newPosition = new Vector3(player.transform.position.x + playerXOffset, randomYValue, 0.0f);


            // Position and rotation are both reset, because a reused instance keeps the transform
            // it had when it was returned.
            tempGameObject.transform.position = newPosition;
            tempGameObject.transform.rotation = Quaternion.identity;
            tempGameObject.SetActive(true);
        }
    }

    void FuncThrowShuriken() {
     

        if (player.activeSelf && isGameRunning) {

            // Picks 1 to 9; 9 takes the else branch.
            selectShurikenIndex = Random.Range(1, 10);

            if (selectShurikenIndex == 1) {

                // An empty shuriken pool gets five new clones before the Pop.
                if (shuriken01Stack.Count == 0) {
                    FuncCreateShuriken01(5);
                }
                tempGameObject = shuriken01Stack.Pop();
            }
            else if (selectShurikenIndex == 2) {

                if (shuriken02Stack.Count == 0) { 
                    FuncCreateShuriken02(5);
                }
                tempGameObject = shuriken02Stack.Pop();
            }
            else if (selectShurikenIndex == 3) {

                if (shuriken03Stack.Count == 0) {
                    FuncCreateShuriken03(5);
                }
                tempGameObject = shuriken03Stack.Pop();
            }
            else if (selectShurikenIndex == 4) {
                if (shuriken04Stack.Count == 0) {
                    FuncCreateShuriken04(5);
                }
                tempGameObject = shuriken04Stack.Pop();
            }
            else if (selectShurikenIndex == 5) {

                if (shuriken05Stack.Count == 0) {
                    FuncCreateShuriken05(5);
                }
                tempGameObject = shuriken05Stack.Pop();
            }
            else if (selectShurikenIndex == 6) {
                if (shuriken06Stack.Count == 0) {
                    FuncCreateShuriken06(5);
                }
                tempGameObject = shuriken06Stack.Pop();
            }
            else if (selectShurikenIndex == 7) {
                if (shuriken07Stack.Count == 0) {
                    FuncCreateShuriken07(5);
                }
                tempGameObject = shuriken07Stack.Pop();
            }
            else if (selectShurikenIndex == 8) {
                if (shuriken08Stack.Count == 0) {
                    FuncCreateShuriken08(5);
                }
                tempGameObject = shuriken08Stack.Pop();
            }
            else {
                if (shuriken09Stack.Count == 0) {
                    FuncCreateShuriken09(5);
                }
                tempGameObject = shuriken09Stack.Pop();
            }

            randomYValue = Random.Range(-4.5f, 4.5f);
            // Yields 0, 1 or 2, and only 2 spawns the shuriken 8 units behind the player. A third
            // of throws therefore come from behind and two thirds from 13 units ahead; with the
            // player at x = 50, that is x = 42 or x = 63.
            leftRightSelection = Random.Range(0, 3);

            if (leftRightSelection == 2) {
                playerXOffset = -8f;
            }
            else { 
                   playerXOffset = 13f;
            }
            
     
            newPosition = new Vector3(player.transform.position.x + playerXOffset, randomYValue, 0.0f);


            tempGameObject.transform.position = newPosition;
            tempGameObject.transform.rotation = Quaternion.identity;
            tempGameObject.SetActive(true);
        }
    }



    /// <summary>
    /// Appends shurikenCount inactive clones; a count of 0 or less adds none.
    /// </summary>
    void FuncCreateShuriken01(int shurikenCount) {

        for (index = 0; index < shurikenCount; index++) {

            shuriken01Stack.Push(Instantiate(shuriken01Obj, new Vector2(0.0f, 6f), Quaternion.identity));
            // Instantiate names clones with a "(Clone)" suffix. Overwriting the name gives the
            // exact string FuncShurikenReset compares, so changing it here or there stops
            // instances returning to this pool.
            shuriken01Stack.Peek().name = "shuriken01";
            // Clones wait inactive at (0, 6) until a throw positions and activates them.
            shuriken01Stack.Peek().SetActive(false);
        }
    }

    void FuncCreateShuriken02(int shurikenCount) {

        for (index = 0; index < shurikenCount; index++) {

            shuriken02Stack.Push(Instantiate(shuriken02Obj, new Vector2(0.0f, 6f), Quaternion.identity));
            shuriken02Stack.Peek().name = "shuriken02";
            shuriken02Stack.Peek().SetActive(false);
        }
    }

    void FuncCreateShuriken03(int shurikenCount) {

        for (index = 0; index < shurikenCount; index++) {

            shuriken03Stack.Push(Instantiate(shuriken03Obj, new Vector2(0.0f, 6f), Quaternion.identity));
            shuriken03Stack.Peek().name = "shuriken03";
            shuriken03Stack.Peek().SetActive(false);
        }
    }

    void FuncCreateShuriken04(int shurikenCount) {

        for (index = 0; index < shurikenCount; index++) {

            shuriken04Stack.Push(Instantiate(shuriken04Obj, new Vector2(0.0f, 6f), Quaternion.identity));
            shuriken04Stack.Peek().name = "shuriken04";
            shuriken04Stack.Peek().SetActive(false);
        }
    }

    void FuncCreateShuriken05(int shurikenCount) {

        for (index = 0; index < shurikenCount; index++) {

            shuriken05Stack.Push(Instantiate(shuriken05Obj, new Vector2(0.0f, 6f), Quaternion.identity));
            shuriken05Stack.Peek().name = "shuriken05";
            shuriken05Stack.Peek().SetActive(false);
        }
    }

    void FuncCreateShuriken06(int shurikenCount) {

        for (index = 0; index < shurikenCount; index++) {

            shuriken06Stack.Push(Instantiate(shuriken06Obj, new Vector2(0.0f, 6f), Quaternion.identity));
            shuriken06Stack.Peek().name = "shuriken06";
            shuriken06Stack.Peek().SetActive(false);
        }
    }

    void FuncCreateShuriken07(int shurikenCount) {

        for (index = 0; index < shurikenCount; index++) {

            shuriken07Stack.Push(Instantiate(shuriken07Obj, new Vector2(0.0f, 6f), Quaternion.identity));
            shuriken07Stack.Peek().name = "shuriken07";
            shuriken07Stack.Peek().SetActive(false);
        }
    }

    void FuncCreateShuriken08(int shurikenCount) {

        for (index = 0; index < shurikenCount; index++) {

            shuriken08Stack.Push(Instantiate(shuriken08Obj, new Vector2(0.0f, 6f), Quaternion.identity));
            shuriken08Stack.Peek().name = "shuriken08";
            shuriken08Stack.Peek().SetActive(false);
        }
    }

    void FuncCreateShuriken09(int shurikenCount) {

        for (index = 0; index < shurikenCount; index++) {

            shuriken09Stack.Push(Instantiate(shuriken09Obj, new Vector2(0.0f, 6f), Quaternion.identity));
            shuriken09Stack.Peek().name = "shuriken09";
            shuriken09Stack.Peek().SetActive(false);
        }
    }

    /// <summary>
    /// Same pattern for saws; the name set here must match the comparisons in FuncSawReset.
    /// </summary>
    void FuncCreateSaw01(int sawCount) {

        for (index = 0; index < sawCount; index++) {

            saw01Stck.Push(Instantiate(saw01Obj, new Vector2(0.0f, 6f), Quaternion.identity));
            saw01Stck.Peek().name = "Saw01";
            saw01Stck.Peek().SetActive(false);
        }
    }

    void FuncCreateSaw02(int sawCount) {

        for (index = 0; index < sawCount; index++) {

            saw02Stck.Push(Instantiate(saw02Obj, new Vector2(0.0f, 6f), Quaternion.identity));
            saw02Stck.Peek().name = "Saw02";
            saw02Stck.Peek().SetActive(false);
        }
    }

    void FuncCreateSaw03(int sawCount) {

        for (index = 0; index < sawCount; index++) {

            saw03Stck.Push(Instantiate(saw03Obj, new Vector2(0.0f, 6f), Quaternion.identity));
            saw03Stck.Peek().name = "Saw03";
            saw03Stck.Peek().SetActive(false);
        }
    }

    void FuncCreateSaw04(int sawCount) {

        for (index = 0; index < sawCount; index++) {

            saw04Stck.Push(Instantiate(saw04Obj, new Vector2(0.0f, 6f), Quaternion.identity));
            saw04Stck.Peek().name = "Saw04";
            saw04Stck.Peek().SetActive(false);
        }
    }



    /// <summary>
    /// Routes a returned shuriken to its pool by name. An object whose name matches none of the
    /// nine is left untouched and stays active.
    /// </summary>
    public void FuncShurikenReset(Collider2D collision) {

        if (collision.gameObject.name == "shuriken01") {

            tempGameObject = collision.gameObject;
            tempGameObject.SetActive(false);
            shuriken01Stack.Push(tempGameObject);
        }

        if (collision.gameObject.name == "shuriken02") {

            tempGameObject = collision.gameObject;
            tempGameObject.SetActive(false);
            shuriken02Stack.Push(tempGameObject);
        }

        if (collision.gameObject.name == "shuriken03") {

            tempGameObject = collision.gameObject;
            tempGameObject.SetActive(false);
            shuriken03Stack.Push(tempGameObject);
        }

        if (collision.gameObject.name == "shuriken04") {

            tempGameObject = collision.gameObject;
            tempGameObject.SetActive(false);
            shuriken04Stack.Push(tempGameObject);
        }

        if (collision.gameObject.name == "shuriken05") {

            tempGameObject = collision.gameObject;
            tempGameObject.SetActive(false);
            shuriken05Stack.Push(tempGameObject);
        }

        if (collision.gameObject.name == "shuriken06") {

            tempGameObject = collision.gameObject;
            tempGameObject.SetActive(false);
            shuriken06Stack.Push(tempGameObject);
        }

        if (collision.gameObject.name == "shuriken07") {

            tempGameObject = collision.gameObject;
            tempGameObject.SetActive(false);
            shuriken07Stack.Push(tempGameObject);
        }

        if (collision.gameObject.name == "shuriken08") {

            tempGameObject = collision.gameObject;
            tempGameObject.SetActive(false);
            shuriken08Stack.Push(tempGameObject);
        }

        if (collision.gameObject.name == "shuriken09") {

            tempGameObject = collision.gameObject;
            tempGameObject.SetActive(false);
            shuriken09Stack.Push(tempGameObject);
        }
    }

    /// <summary>
    /// Unlike the shuriken version, this ends in a catch-all: any object not named Saw01 to Saw03,
    /// whatever its name, is deactivated and pushed onto the Saw04 pool.
    /// </summary>
    public void FuncSawReset(Collider2D collision) {

        if (collision.gameObject.name == "Saw01") {

            tempGameObject = collision.gameObject;
            tempGameObject.SetActive(false);
            saw01Stck.Push(tempGameObject);
        }
        else if(collision.gameObject.name == "Saw02") {

            tempGameObject = collision.gameObject;
            tempGameObject.SetActive(false);
            saw02Stck.Push(tempGameObject);
        }
        else if (collision.gameObject.name == "Saw03") {

            tempGameObject = collision.gameObject;
            tempGameObject.SetActive(false);
            saw03Stck.Push(tempGameObject);
        }
        else {

            tempGameObject = collision.gameObject;
            tempGameObject.SetActive(false);
            saw04Stck.Push(tempGameObject);
        }
    }
}
