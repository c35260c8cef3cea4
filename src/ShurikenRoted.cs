using UnityEngine;

public class ShurikenRoted : MonoBehaviour {

	float spinSpeed;

	// Use this for initialization
	void Start () 
	{
		// Each star gets its own spin rate, in degrees per frame.
		spinSpeed = Random.Range(9.5f, 12.1f);
			
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.Rotate(new Vector3(0.0f, 0.0f, -spinSpeed));
	}
}
