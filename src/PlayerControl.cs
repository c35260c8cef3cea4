/*
 * Drives the player's body and input. The player stays still until the first click or Space, then
 * runs right at moveSpeed under light gravity and rises at jumpSpeed while the up arrow or
 * on-screen control is held. Touching a hazard destroys the player, hands off to the ad or menu
 * UI, and clears the field. Both the start path and the death path reach the other controllers
 * through their singletons.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerControl : MonoBehaviour
{
    public static PlayerControl MyInstance;

    [Header("Game Object")]
    public GameObject blastObject;

    [Header("Value")]
    public float jumpSpeed;
    public float moveSpeed;
    public float spinSpeed;
    

    float runningSpeed;
    bool isPointerEnter;
    bool firstTouchPress;
    bool isAllowAd;
    Rigidbody2D rBody;


    void Awake()
    {
        MyInstance = null;
        if (MyInstance == true)
        {
            MyInstance = this;
        }

    }


    void Start()
    {
        firstTouchPress = false;
        runningSpeed = 0f;
        isPointerEnter = false;

        rBody = GetComponent<Rigidbody2D>();

        // Without gravity before the run starts, the player hovers in place.
        rBody.gravityScale = 0f;
    }

    void Update()
    {
        if (!firstTouchPress && Input.GetMouseButtonDown(0)) {
            firstTouchPress = true;
            FuncPlayerReady();
        }

        if (isPointerEnter) {

            // While jump is held, vertical speed is set directly every frame, so the player rises
            // at a constant speed instead of accelerating.
            rBody.velocity = new Vector2(rBody.velocity.x * 0.01f, jumpSpeed);
        }

        // Horizontal speed is reassigned every frame, so any other change to it lasts at most one
        // frame; it is 0 before the run starts.
        rBody.velocity = new Vector2(runningSpeed, rBody.velocity.y);






        if (!firstTouchPress && Input.GetKeyDown(KeyCode.Space)) {
            firstTouchPress = true;
            FuncPlayerReady();
        }

        if (Input.GetKeyDown(KeyCode.UpArrow)) {
            isPointerEnter = true;
        }

        if (Input.GetKeyUp(KeyCode.UpArrow)) {
            isPointerEnter = false;
        }

        // A freezes time to pause; S restores normal speed.
        if (Input.GetKeyDown(KeyCode.A)) {

            Time.timeScale = 0f;
        }

        if (Input.GetKeyDown(KeyCode.S)) {
            Time.timeScale = 1f;
        }

    }

    public void FuncPointerEnter()
    {
        isPointerEnter = true;
    }

    public void FuncPointerExit()
    {
        isPointerEnter = false;
    }

    private void OnTriggerEnter2D(Collider2D collision) {

        if (collision.gameObject.tag == "Shuriken" || collision.gameObject.tag == "Saw" || collision.gameObject.tag== "PlayerDangerZone" || collision.gameObject.tag == "Missile") {

            Instantiate(blastObject, gameObject.transform.position, transform.rotation);
            // Deactivating the player first stops this Update and makes EnemyControl's timers skip
            // their spawns, since they check the player's active flag.
            gameObject.SetActive(false);
            isAllowAd = MyAdControl.MyInstance.FuncGetAdStatus();

            // With an ad available, the UI moves to the ad step; otherwise it goes straight to the
            // menu, sound, rate and score displays.
            if (isAllowAd)
            {
                UIControl.MyInstance.FuncAdReady();
            }
            else {

                MenuAnimationControl.MyInstance.FuncMenuActiveAnimation();
                UIControl.MyInstance.FuncActiveSoundControlButton();
                UIControl.MyInstance.FuncActiveRateButton();
                UIControl.MyInstance.FuncShowCurrentAndTopScore();
                
            }

            GameControl.MyInstance.FuncSetAllObjectFalse();
            UIControl.MyInstance.FuncPlayerControlUISetFalse();

        }
    }

    /// <summary>
    /// Turns on gravity and forward speed and starts all spawners, once a run: the first tap or
    /// Space calls it.
    /// </summary>
    public void FuncPlayerReady() {

        // Gravity 0.4 pulls the player down whenever jump is not held; runningSpeed takes effect
        // on the next Update.
        rBody.gravityScale = 0.4f;
        runningSpeed = moveSpeed;

        UIControl.MyInstance.FuncTabButtonPress();
        EnemyControl.MyInstance.FuncGameStart();
        BulletControl.MyInstance.FuncGameStart();
        PlayerRotationControl.MyInstance.FuncRotationStart();

        // The missile starts moving only now, because MissileMovement holds it at speed 0 until
        // this assignment.
        MissileMovement.MyInstance.missileSpeed = 5.5f;
    }
}
