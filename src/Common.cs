using UnityEngine;

/// <summary>
/// Base of the rank scripts (positionss, positioningText): the rider's place in the race, which
/// the controllers and the dialogs read.
/// </summary>
public class Common : MonoBehaviour {
	public int position;
}
