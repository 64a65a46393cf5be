/*
 * Optionally mirrors the object on x once, then loops the riding clip and spins two wheels about
 * their local y axis.
 */
using UnityEngine;

public class runing : MonoBehaviour {

	public Transform player;				// player gameobject

	public AnimationClip race1;				// race riding animation

	public bool xScale=false;				// for physical scaling

	public Transform wheelFL, wheelRL;		// Left-Front and Left-Rear wheels


	void Start () {

		//For physical x-scaling
		if(xScale){
			Vector3 thisScale = transform.localScale;
			thisScale.x *= -1;
			transform.localScale = thisScale;
		}
		
		//animation...
		animation.Play(race1.name, PlayMode.StopAll);

	}
	
	/// <summary>
	/// Spin is 700 degrees per second, about 11.7 degrees per frame at 60 fps.
	/// </summary>
	void Update (){
		//animation...
		animation.Play(race1.name, PlayMode.StopAll);

		//wheels rotation
		wheelFL.Rotate(0f, 700 * Time.deltaTime, 0f);
		wheelRL.Rotate(0f, 700 * Time.deltaTime, 0f);
	}
}
