using UnityEngine;

/// <summary>
/// Traffic switch: the controllers turn it off while the rider is down or the game is paused.
/// </summary>
public class TrafficManager : MonoBehaviour {
	public static bool gameStatus;
}
