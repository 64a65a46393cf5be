/*
 * Once the PlayerControl on this object reports a finished lap, it enables the front wheel's
 * WheelSkidmarks component, checking on every physics step.
 */
using UnityEngine;

public class controlsofPlayer : MonoBehaviour {

	public WheelCollider frontWheel1;
	WheelSkidmarks skidmarks;
	void Start () {

	}
	
	void FixedUpdate () {
		if (transform.GetComponent<PlayerControl> ().lapCompletebool == true) 
		{
			skidmarks = frontWheel1.GetComponent<WheelSkidmarks>();
			skidmarks.enabled = true;
		}
	}
}
