/*
 * Keeps two track pieces ahead of the menu bike. Each time this object leaves a finish-line
 * trigger, the older piece is destroyed, a random piece is spawned one segment further along z,
 * and a new finish line is placed 100 units past it.
 */
using UnityEngine;

public class menutrack : MonoBehaviour {

	
	public static AudioSource audioSource;

	public GameObject TimeFinishLine;	
	private GameObject FirstTrack;	
	private GameObject SecondTrack;
	
	public float distance = 0f;
	bool instantiate = false;
	private Vector3 position = new Vector3(1748.389f, -290.0085f,0);
	private bool trackBool = true;
	private float endPoint=35.25512f;
	private float other = 520.797f;
	
	
	public GameObject[]Track= new GameObject[4];
	void Start () 
	{	instantiate=true;
		// endPoint is the z of the newest piece and grows by other per piece: 35.25512 + 520.797 =
		// 556.05212 here, then 1076.84912 after the first crossing.
		endPoint = endPoint + other;
		SecondTrack = (GameObject)Instantiate(Track[0], new Vector3(position.x,position.y,endPoint),Quaternion.identity);
		trackBool = !trackBool;
		
		Instantiate(TimeFinishLine, new Vector3(position.x, position.y,endPoint + 100f), Quaternion.identity);
		
	}
	
	void OnTriggerExit(Collider col) 
	{ 
	
		if(col.name.Contains("TimeFinish") && instantiate )
		{
			// The integer Range excludes its upper bound, so Num is 0, 1 or 2.
			int Num= Random.Range(0,3);
			endPoint += other;
			if(trackBool)
			{
				Destroy(SecondTrack);
				SecondTrack = (GameObject)Instantiate(Track[Num], new Vector3(position.x,position.y,endPoint),Quaternion.identity);
				
			}
			else
			{
				Destroy(FirstTrack);
				FirstTrack = (GameObject)Instantiate(Track[Num], new Vector3(position.x,position.y,endPoint),Quaternion.identity);
			}
			trackBool =  !trackBool;
			Instantiate(TimeFinishLine, new Vector3(position.x, position.y,endPoint + 100f), Quaternion.identity);
			// Ignores further crossings until setting runs 5 seconds later.
			instantiate  = false;
			Invoke("setting",5);

		
		}
	
	
	
	
	}
	void setting()
	{
	
		instantiate = true;
	
	
	
	
	}
}
