using UnityEngine;

/// <summary>
/// Race camera. Once followPlayer is set it keeps the offset it had from target at the start;
/// reverse turns it round to face the rider from ahead. The scripts point target and player at the
/// ragdoll when the rider dies.
/// </summary>
public class MotorCamera : MonoBehaviour {
	public Transform target;
	public Transform player;
	public static bool followPlayer;
	public static bool reverse;
	private Vector3 offset;
	private Quaternion startRotation;

	void Start () {
		// Statics outlive a scene load, so every race starts unfollowed and facing forward.
		followPlayer = false;
		reverse = false;
		offset = transform.position - target.position;
		startRotation = transform.rotation;
	}

	void Update () {
		if(followPlayer){
			if(reverse){
				transform.position = target.position + new Vector3(-offset.x, offset.y, -offset.z);
				transform.rotation = Quaternion.Euler(0, 180, 0) * startRotation;
			}
			else{
				transform.position = target.position + offset;
				transform.rotation = startRotation;
			}
		}
	}
}
