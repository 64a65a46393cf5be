/*
 * Keeps the road going: Start places the first track piece and a finish marker 500 units past it,
 * then each time this object leaves a trigger whose name contains TimeFinish it spawns a random
 * piece 562 units past that marker and a new marker beyond it. It then locks itself for five
 * seconds, so a single crossing spawns only one piece.
 */
using UnityEngine;

public class bikeselectionTrack : MonoBehaviour {
	public GameObject TimeFinishLine;
	bool instantiate;
	Vector3 position = new Vector3(-114.3209f,0,0);
	bool trackBool = true;
	float endPoint = 43.005f;
	float other=620.797f;
	public GameObject[] Track = new GameObject[4];
	void Start()
	{
		instantiate = true;
		// The first piece lands at z = 43.005 + 620.797 = 663.802, and its marker at 1163.802.
		endPoint = endPoint +other;
		Instantiate (Track[0],new Vector3 (position.x, position.y, endPoint), Quaternion.identity);
		trackBool = !trackBool;
		Instantiate (TimeFinishLine, new Vector3 (position.x, 0.05f, endPoint+500f), Quaternion.identity);
	}
	void OnTriggerExit(Collider col)
	{
		if (col.name.Contains("TimeFinish") && instantiate == true) {
			// With int arguments the upper bound is excluded, so temp is 0, 1 or 2.
			int temp = Random.Range (0, 3);
			endPoint = col.gameObject.transform.position.z + 562f;
			if(trackBool == true)
			{
				Instantiate (Track[temp],new Vector3 (position.x, position.y, endPoint), Quaternion.identity);
			}
			else if(trackBool != true)
			{
				Instantiate (Track[temp],new Vector3 (position.x, position.y, endPoint), Quaternion.identity);
			}
			trackBool = !trackBool;
			Instantiate (TimeFinishLine, new Vector3 (position.x, 0.05f, endPoint+500f), Quaternion.identity);
			instantiate = false;
			Invoke("setting", 5f);
		}

	}
	void setting()
	{
		instantiate = true;
	}
	
}
