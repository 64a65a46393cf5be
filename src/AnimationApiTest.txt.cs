/*
 * Calls GoToAndStop(4) once, when the object starts, on the animation assigned in the inspector.
 */
using UnityEngine;

public class AnimationApiTest : MonoBehaviour 
{
	public TPSpriteAnimation anim;
	
	void Start () 
	{
		anim.GoToAndStop(4);
	}
}
