/*
 * Optionally mirrors the object on x once, then loops the riding clip and spins two wheels about
 * their local z axis.
 */
using UnityEngine;

public class run : MonoBehaviour {

	public Transform player;				// player gameobject

	public AnimationClip race1;				// race riding animation
	
	public bool xScale=false;				// for physical scaling

	public Transform wheelFL;				// Front-left wheel
	public Transform wheelRL;					// Rear-left wheel


	/// <summary>
	/// Negating x scale flips the model; this runs once, so it never flips back.
	/// </summary>
	void Start () {

		//For physical scaling
		
		if(xScale){
			Vector3 thisScale = transform.localScale;
			thisScale.x *= -1;
			transform.localScale = thisScale;
		}
		
		//animation...
		animation.Play(race1.name, PlayMode.StopAll);
	}
	
	/// <summary>
	/// Spin is 1000 degrees per second, about 16.7 degrees per frame at 60 fps.
	/// </summary>
	void Update (){

		//animation...
		animation.Play(race1.name, PlayMode.StopAll);

		//wheels Rotation
		wheelFL.Rotate(0f, 0f, 1000 * Time.deltaTime);
		wheelRL.Rotate(0f, 0f, 1000 * Time.deltaTime);
	}
}
