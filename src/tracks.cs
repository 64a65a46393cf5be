/*
 * Lays out a knockout course at scene start: places the level's lap, final-lap and snow-entrance
 * markers, then clones one more track piece than the level number end to end along z, using
 * Track[0] at odd positions 1, 3, 5 and 7.
 */
using UnityEngine;

public class tracks : MonoBehaviour {
	public static AudioSource audioSource;
	private Vector3 position = new Vector3(2.46643f,0 ,0);
	public Transform finalLap;
	public Transform lapComplete;

	private float endPoint=35.25512f;
	private float other=1060.797f;
	public Transform snowEnterance;

	public GameObject[] Track = new GameObject[5];
	private GameObject FirstTrack;
	private GameObject SecondTrack;
	private int level;
	private int totaltracks;
	// Use this for initialization
	
	void Start () {
		level= PlayerPrefs.GetInt("KnockOutLevel");

		// Levels 1 to 5 set totaltracks to the level number; other values leave it 0, so one piece
		// is still cloned and the markers are not moved.
		if(level==1) {
			totaltracks= 1;
			finalLap.position= new Vector3(2.46643f,0,3219.242f);
			lapComplete.position=new Vector3(2.258852f,-0.872813f,3241.802f);
			snowEnterance.position=new Vector3(24.14043f,15.27667f,3594.27f);
		}
		else if (level==2) {
			totaltracks= 2;
			finalLap.position= new Vector3(2.46643f,0,4287.972f);
			lapComplete.position=new Vector3(2.258852f,-0.872813f,4310.532f);
			snowEnterance.position=new Vector3(24.14043f,15.27667f,4663f);
		}
		else if (level==3) {
			totaltracks= 3;
			finalLap.position= new Vector3(2.46643f,0,5340.62f);
			lapComplete.position=new Vector3(2.258852f,-0.872813f,5310.54f);
			snowEnterance.position=new Vector3(24.14043f,15.27667f,5697.947f);
		}
		else if (level==4) {
			totaltracks= 4;
			finalLap.position= new Vector3(2.46643f,0,6411.313f);
			lapComplete.position=new Vector3(2.258852f,-0.872813f,6382.227f);
			snowEnterance.position=new Vector3(24.14043f,15.27667f,6702.437f);
		}
		else if (level==5) {
			totaltracks= 5;
			finalLap.position= new Vector3(2.46643f,0,7462.017f);
			lapComplete.position=new Vector3(2.258852f,-0.872813f,7441.958f);
			snowEnterance.position=new Vector3(24.14043f,15.27667f,7820.888f);
		}
	

		// The bound is inclusive: level 2 places three pieces, at z 1096.05212, 2156.84912 and
		// 3217.64612.
		for (int i =0; i <= totaltracks; i ++) {
			// The branch below always replaces this pick; other positions take Track[1] to
			// Track[3], since the upper bound is excluded.
			int k = Random.Range(0,3);
			
			if(i==1||i==3||i==5||i==7  ) {
				k=0;
			} else {
				k = Random.Range(1,4);
			}
			endPoint +=other;
			Instantiate (Track[k],new Vector3(position.x,position.y,endPoint),Quaternion.identity);
		}
		
	}
}
