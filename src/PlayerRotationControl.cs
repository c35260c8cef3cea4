/*
 * Spins this object about its z axis, easing the spin rate up toward spinHighSpeed while the
 * pointer is over it and back down toward spinLowSpeed otherwise, at 8 units per second.
 */
using UnityEngine;

public class PlayerRotationControl : MonoBehaviour {

	// make this script singalgaton
	public static PlayerRotationControl MyInstance;

	public float spinLowSpeed;
	public float spinHighSpeed;
	private float spinSpeed;

	private bool isPointerEnter;

	// Use this for initialization
	
	void Awake () {
		if(MyInstance == null)
		{
			MyInstance = this;
		}
	}

	void Start () {
		isPointerEnter = false;
		spinSpeed = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		if(isPointerEnter)
		{
			// The check happens before adding, so the speed can pass spinHighSpeed by up to one
			// frame's step.
			if(spinSpeed < spinHighSpeed)
			{
				spinSpeed +=  (Time.deltaTime * 8.0f);
			}
		}
		else
		{
			if(spinSpeed > spinLowSpeed)
			{
				spinSpeed -= (Time.deltaTime * 8.0f);
			}
		}

		// spinSpeed is degrees per frame.
		transform.Rotate(new Vector3(0.0f, 0.0f, spinSpeed));
	}

	public void FuncPointerEnter()
	{
		isPointerEnter = true;
	}

	public void FuncPointerExit()
	{
		isPointerEnter = false;
	}

	public void FuncRotationStart()
	{
		spinSpeed = spinLowSpeed;
	}
}
