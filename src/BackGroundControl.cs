/*
 * Keeps the backgrounds scrolling through one shared instance. At startup it may give every
 * background object the same randomly chosen sprite. After that, each background object it is
 * handed moves to the next free slot along the x axis. Slots are 11.2 units apart, and each call
 * takes the next one in turn.
 */
using UnityEngine;

public class BackGroundControl : MonoBehaviour
{
    public static BackGroundControl MyInstance;

    [Header("BackGround")]
    public GameObject[] allBackGround;
    [Header("Sprite")]
    public Sprite[] allBackGroundSprite;

    private int backGroundCounter;
    private float backGroundXPosition;
    private Vector3 backGroundNewPosition;
    private int randomSelect;
    private int backGroundSpriteLength;
    private int backGroundObjectLength;
    private int index;

    private void Awake()
    {
        if (MyInstance == null)
        {
            MyInstance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // The counter starts at 2, so the first moved tile goes to x = 11.2 * 2 = 22.4.
        backGroundCounter = 2;
        randomSelect = Random.Range(0, 2);
        backGroundObjectLength = allBackGround.Length;
        backGroundSpriteLength = allBackGroundSprite.Length;
        randomSelect = Random.Range(0, backGroundSpriteLength);

        // This is a coin flip. On 0, every background gets the sprite picked above and a white
        // tint. On 1, the sprites set in the scene stay.
        int tempRandom = Random.Range(0, 2);

        if (tempRandom == 0)
        {
            for (index = 0;index< backGroundObjectLength;index++)
            {
                allBackGround[index].GetComponent<SpriteRenderer>().sprite = allBackGroundSprite[randomSelect];
                allBackGround[index].GetComponent<SpriteRenderer>().color = Color.white;
            }
        }
    }

    public void FuncBackGroundPositionChange(GameObject backGroundSprite)
    {
        // Each call uses the counter and then bumps it, so calls land at 22.4, 33.6, 44.8 in order
        // of arrival. The y and z values are reset to 0.
        backGroundXPosition = 11.2f * backGroundCounter;
        backGroundNewPosition = new Vector3(backGroundXPosition, 0, 0);
        backGroundSprite.transform.position = backGroundNewPosition;
        backGroundCounter++;
    }
}
