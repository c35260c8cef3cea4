using UnityEngine;

public class QuitApplication : MonoBehaviour {

	int maxClick;

	// Use this for initialization
	void Start () 
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Two escape releases within 0.3 seconds quit; a single release is cleared by the delayed
		// reset.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			maxClick += 1;
			// The count is clamped so it never passes 2.
			if(maxClick > 2)
				maxClick = 2;

			Invoke("FuncCheckMaxClick", 0.3f);
			if(maxClick == 2)
			{
				// The pending reset is cancelled so it cannot clear the count after quitting.
				CancelInvoke("FuncCheckMaxClick");
				Application.Quit();
			}
		}
	}

	void FuncCheckMaxClick()
	{
		maxClick = 0;
	}
}
