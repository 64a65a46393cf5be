/*
 * Builds a fixed-length knockout course at scene start by cloning random track pieces end to end
 * along z, then placing the lap, final-lap and snow-entrance markers at fixed spots for the stored
 * level.
 */
using UnityEngine;

public class trackInstantiation : MonoBehaviour {

	private Vector3 position = new Vector3(16.58725f,0 ,0);
	private float endPoint=543.4663f;
	private float other=638.875f;
	public GameObject[] Track = new GameObject[4];
	private GameObject FirstTrack;
	private GameObject SecondTrack;
	public float distance;

	public static AudioSource audioSource;
	public Transform finalLap;
	public Transform lapComplete;
	public Transform snowEnterance;

	private int level;
	private int tracks;
	// Use this for initialization

	void Start () {
		distance=105.705f;
		level= PlayerPrefs.GetInt("KnockOutLevel");
		// Levels 1 to 5 give 6, 9, 12, 15 or 18 pieces; any other value leaves tracks at 0, so
		// nothing is cloned and the markers stay put.
		if(level==1) {
			tracks= 6;
			finalLap.position = new Vector3(16.58725f,0.07096714f,5015);
			lapComplete.position=new Vector3(2.458419f,-0.879f,4452.92f);
			snowEnterance.position = new Vector3(24.14043f,15.27667f,4875.171f);
		}
		else if (level==2) {
			tracks= 9;
			finalLap.position = new Vector3(16.58725f,0.07096714f,6932.5f);
			lapComplete.position=new Vector3(2.458419f,-0.879f,6385.473f);
			snowEnterance.position = new Vector3(24.14043f,15.27667f,6807.724f);
		}
		else if (level==3) {
			tracks= 12;
			finalLap.position = new Vector3(16.58725f,0.07096714f,8848.5f);
			lapComplete.position=new Vector3(2.458419f,-0.879f,8318.026f);
			snowEnterance.position = new Vector3(24.14043f,15.27667f,8740.724f);
		}
		else if (level==4) {
			tracks= 15;
			finalLap.position = new Vector3(16.58725f,0.07096714f,10764);
			lapComplete.position=new Vector3(2.458419f,-0.879f,10250.579f);
			snowEnterance.position = new Vector3(24.14043f,15.27667f,10672);
		}
		else if (level==5) {
			tracks = 18;
			finalLap.position = new Vector3(16.58725f,0.07096714f,12682f);
			lapComplete.position=new Vector3(2.458419f,-0.879f,12183.132f);
			snowEnterance.position = new Vector3(24.14043f,15.27667f,12605f);
		}

			// Each piece goes other units past the previous one; Random.Range(0,3) picks only
			// Track[0] to Track[2].
			for (int i =0; i < tracks; i ++){
				int k = Random.Range(0,3);
				endPoint +=other;
			Instantiate (Track[k],new Vector3(position.x,position.y,endPoint),Quaternion.identity);
		}
		// For level 1, endPoint grows from 543.4663 by 6 × 638.875 to 4376.7163, then to 5015.5913
		// here, making distance 105.705 + 5015.5913 - 127 = 4994.2963.
		endPoint+=other;
		distance+= (endPoint-127);
		endPoint+=other;

	}

}
