/*
 * Picks one promoted game at random on start and shows its image. It also decides once per scene
 * load whether ads are allowed, which happens only when the stored adShowCount is 0.
 * FuncGetAdStatus adds a network-reachability check to that flag, and FuncShowAd opens the store
 * page for the chosen id under the same two checks.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyAdControl : MonoBehaviour
{
    public static MyAdControl MyInstance;

    public GameObject adBackGroundImage;
    public string[] myGamesId;  
    public Sprite[] gamesImage;

    bool isAllowAd;

    int gameCount;
    int gameIndex;
    int adShowCount;

    void Awake() {
        if (MyInstance == null)
        {
            MyInstance = this;
        }
    }

    void Start()
    {
        gameCount = myGamesId.Length;
        // myGamesId and gamesImage share this index, so gamesImage needs at least as many entries
        // as myGamesId.
        gameIndex = Random.Range(0, gameCount);

        adBackGroundImage.GetComponent<Image>().sprite = gamesImage[gameIndex];


        // A missing key reads as 0, so a first launch allows ads.
        adShowCount = PlayerPrefs.GetInt("adShowCount");

        if (adShowCount == 0) {
            isAllowAd = true;
        }
        else {
            isAllowAd = false;
        }
    }

    public void FuncShowAd() {

        if (isAllowAd) {

            if (Application.internetReachability != NetworkReachability.NotReachable) {

                string url = "market://details?id=" + myGamesId[gameIndex];

                Application.OpenURL(url);
            }
        }
    }

    public bool FuncGetAdStatus() {
        if (isAllowAd)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
               
               return true; 
            }
            else
            {
               
              return false; 
            }
        }
        else
        {
          
          return false; 
        }
    }
}
