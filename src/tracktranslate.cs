using UnityEngine;

public class tracktranslate : MonoBehaviour {

	void Start () {
	}	
	// Update is called once per frame
	void Update () {
		// Moves 20 units per second toward local -z, independent of frame rate.
		transform.Translate(Vector3.back * 20 * Time.deltaTime);
	}
}
