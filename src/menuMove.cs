/*
 * Plays the race clip at start, then every frame moves the bike 20 units a second along its local
 * back axis and turns both wheels 400 degrees a second about z.
 */
using UnityEngine;

public class menuMove : MonoBehaviour {
	
	public AnimationClip race;
	public Transform wheelFL;
	public Transform wheelRL;
	// Use this for initialization
	void Start () 
	{
		
		transform.animation.Play(race.name,PlayMode.StopAll);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		transform.Translate(Vector3.back * 20 * Time.deltaTime);
		wheelFL.Rotate(0, 0, 400 * Time.deltaTime);
		wheelRL.Rotate(0, 0, 400 * Time.deltaTime);
	}
}
