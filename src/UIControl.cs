/*
 * Runs the game's HUD and end menu. It keeps the score and shurikenMoveSpeed, which shurikens read
 * when they are enabled. As the score rises it speeds shurikens up and shortens EnemyControl's
 * repeat time. It stores the top score and the sound setting in PlayerPrefs. It also handles the
 * restart, rating, sound toggle and ad-panel buttons. Start fills in missing PlayerPrefs defaults
 * before reading them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIControl : MonoBehaviour 
{
	// make this script singalgaton
	public static UIControl MyInstance;

	[Header("Game Object")]
	public GameObject tabTextObj;
	public GameObject playerControlUI;
	public GameObject soundControlButton;
	public GameObject rateButton;
	public GameObject adUI;

	[Header("UI Item")]
	public Text scoreText;
	public Text currentScoreText;
	public Text topScoreText;

	[Header("Sprite")]
	public Sprite soundAllowImage;
	public Sprite soundNotAllowImage;

	[HideInInspector]
	public float shurikenMoveSpeed;
	private int score;

	private int topScore;

	// Use this for initialization
	void Awake () 
	{
		if(MyInstance == null)
		{
			MyInstance = this;
		}
	}

	void Start () 
	{
		score = 0;
		// Base speed used until the score passes 20.
		shurikenMoveSpeed = 5.0f;

		playerControlUI.SetActive(false);
		adUI.SetActive(false);

		FuncShowScore();

		if(!PlayerPrefs.HasKey("TopScore"))
		{
			PlayerPrefs.SetInt("TopScore", 0);
		}

		// Sound defaults to on (1) when no setting exists yet.
		if(!PlayerPrefs.HasKey("SoundAction"))
		{
			PlayerPrefs.SetInt("SoundAction", 1);
		}

		if(PlayerPrefs.GetInt("SoundAction") == 1)
		{
			soundControlButton.gameObject.GetComponent<Image>().sprite = soundAllowImage;
		}
		else
		{
			soundControlButton.gameObject.GetComponent<Image>().sprite = soundNotAllowImage;
		}

		soundControlButton.SetActive(false);
		rateButton.SetActive(false);

		topScore = PlayerPrefs.GetInt("TopScore");
	
	}
	
	// Update is called once per frame
	void Update () {
		//start again
		if(Input.GetKeyDown(KeyCode.Z))
		{
			FuncAgainStart();
		}
	}

	public void FuncAgainStart()
	{
		// The scene reloads 0.6 seconds after the menu's deactivate animation begins.
		Invoke("FuncPlayAgain", 0.6f);

		MenuAnimationControl.MyInstance.FuncMenuDeactiveAnimation();
	}

	void FuncPlayAgain()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void FuncAddScore(int scoreUnit)
	{
		score += scoreUnit;

		// Scores 21 to 80 give 5.5 and above 80 give 6. At 20 or below the speed is left
		// unchanged, so it stays at 5.0 from Start.
		if(score > 80)
		{
			shurikenMoveSpeed = 6.0f;
		}
		else
		{
			if(score > 20)
			{
				shurikenMoveSpeed = 5.5f;
			}
		}


		// The repeat time steps down as the score climbs: above 10 it is 0.9, above 20 0.8, above
		// 30 0.7, above 50 0.6, and above 70 0.5. For example, a score of 35 gives 0.7. At 10 or
		// below it is not changed. It is resent on every score gain.
		if(score > 70)
		{
			EnemyControl.MyInstance.FuncChangeShurikenRepetedTime(0.5f);
		}
		else
		{
			if(score > 50)
			{
				EnemyControl.MyInstance.FuncChangeShurikenRepetedTime(0.6f);
			}
			else
			{
				if(score > 30)
				{
					EnemyControl.MyInstance.FuncChangeShurikenRepetedTime(0.7f);
				}
				else
				{
					if(score > 20)
					{
						EnemyControl.MyInstance.FuncChangeShurikenRepetedTime(0.8f);
					}
					else
					{
						if(score > 10)
						{
							EnemyControl.MyInstance.FuncChangeShurikenRepetedTime(0.9f);
						}
					}
				}
			}
		}



		FuncShowScore();
	}

	void FuncShowScore()
	{
		scoreText.text = score.ToString();
	}

	public void FuncTabButtonPress()
	{
		tabTextObj.SetActive(false);
		playerControlUI.SetActive(true);
	}

	public void FuncPlayerControlUISetFalse()
	{
		playerControlUI.SetActive(false);
	}

	public void FuncShowCurrentAndTopScore()
	{
		// The top score is written to PlayerPrefs only when this run beats it.
		if(topScore < score)
		{
			topScore = score;
			PlayerPrefs.SetInt("TopScore", topScore);
		}

		currentScoreText.text = "Your Score: " + score.ToString();
		topScoreText.text = "Top Score: " + topScore.ToString();
	}

	public void FuncChangeSoundControl()
	{
		// Flips the setting between 1 and 0. ShurikenControl reads it only in Start.
		if(PlayerPrefs.GetInt("SoundAction") == 1)
		{
			PlayerPrefs.SetInt("SoundAction", 0);
			soundControlButton.GetComponent<Image>().sprite = soundNotAllowImage;
		}
		else
		{
			PlayerPrefs.SetInt("SoundAction", 1);
			soundControlButton.GetComponent<Image>().sprite = soundAllowImage;
		}
	}

	public void FuncActiveSoundControlButton()
	{
		soundControlButton.SetActive(true);
	}

	public void FuncActiveRateButton()
	{
		rateButton.SetActive(true);
	}

	public void FuncRatingButtonPress()
	{
		// Nothing happens when there is no network.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			//Internet not available
		}
		else
		{

			Application.OpenURL("market://details?id=com.GarviZa.FidgetSpinner.shooter.ninja.shuriken&hl=en");
		}
	}

	/// <summary>
	/// Closing the ad panel brings up the end menu and then updates both score texts.
	/// </summary>
	public void FuncPressCrossButton()
	{
		adUI.SetActive(false);
		MenuAnimationControl.MyInstance.FuncMenuActiveAnimation();
		FuncActiveSoundControlButton();
		FuncActiveRateButton();
		FuncShowCurrentAndTopScore();
	}

	public void FuncPressPlayNowButton()
	{
		MyAdControl.MyInstance.FuncShowAd();//show add video
	}

	public void FuncAdReady()
	{
		// adShowCount is set to 1 before the ad panel is shown.
		PlayerPrefs.SetInt("adShowCount", 1);

		adUI.SetActive(true);
	}
}
