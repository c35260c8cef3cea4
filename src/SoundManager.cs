using UnityEngine;

/// <summary>
/// Holds a shared audio source and clip for other scripts; the first instance to wake becomes
/// MyInstance.
/// </summary>
public class SoundManager : MonoBehaviour {

	// make this script singalgaton
	public static SoundManager MyInstance;

	public AudioSource audioSource;

	public AudioClip jumpSound;

	// Use this for initialization
	void Awake () {
		if(MyInstance == null)
		{
			MyInstance = this;
		}
	}

	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
