/*
 * Spins the object each frame around its local axes at the given degrees per second, scaled by
 * Time.deltaTime. For example, yRotation 90 turns the object 45 degrees in half a second.
 */
using UnityEngine;

/// <summary>
/// MyRotation - object spinner with X,Y,Z axis
/// </summary>

public class MyRotation : MonoBehaviour 
{
	public float xRotation = 0;
	public float yRotation = 0;
	public float zRotation = 0;
 
	void Update () 
	{
		transform.Rotate(new Vector3(xRotation * Time.deltaTime, yRotation * Time.deltaTime, zRotation * Time.deltaTime));
	}
}
