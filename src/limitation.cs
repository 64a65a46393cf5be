/*
 * Tilts the rider about the local x axis to follow steering in the two heavy-bike scenes. It acts
 * only while the race runs and the rider is neither crashed nor dead. Steering comes from the
 * horizontal axis in the editor and from the accelerometer on devices.
 */
using UnityEngine;

public class limitation : MonoBehaviour {

	
	private Vector3 idealEuler;
	public Transform player;
	private float steer;
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {

		if(Application.loadedLevelName.Equals("heavybikeGame")){		
			
			if(endlessTallguyControl.startGame&&!endlessTallguyControl.isdead&&transform.GetComponent<endlessTallguyControl>().crash==false)
			{
				if(Application.isEditor)
					steer=Input.GetAxis("Horizontal");
				else
					steer=Input.acceleration.x;
				
				// Input within ±0.07 counts as straight. Beyond that, the angle eases toward ±10
				// degrees; otherwise it eases back to the resting -1.773186.
				if(steer<-0.07f){
					
					// LerpAngle with t = 4 × deltaTime closes that share of the gap each frame and
					// goes the short way round the 0 to 360 range; at 60 fps it closes about 6.7%,
					// so the first frame from 0 toward -10 gives about -0.67.
					transform.localEulerAngles=new Vector3(Mathf.LerpAngle(transform.localEulerAngles.x,-10,4f*Time.deltaTime),transform.localEulerAngles.y,transform.localEulerAngles.z);
				}
				else if(steer>0.07f){
					
					transform.localEulerAngles=new Vector3(Mathf.LerpAngle(transform.localEulerAngles.x,10,4f*Time.deltaTime),transform.localEulerAngles.y,transform.localEulerAngles.z);
				}
				else{				
					
					transform.localEulerAngles=new Vector3(Mathf.LerpAngle(transform.localEulerAngles.x,-1.773186f,4f*Time.deltaTime),transform.localEulerAngles.y,transform.localEulerAngles.z);
					
				}	
			}
		}
		else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment")){

			if(tallguyControls.startGame&&!tallguyControls.isdead&&transform.GetComponent<tallguyControls>().crash==false)
			{
				if(Application.isEditor)
					steer=Input.GetAxis("Horizontal");
				else
					steer=Input.acceleration.x;
				
				if(steer<-0.07f){
					
					transform.localEulerAngles=new Vector3(Mathf.LerpAngle(transform.localEulerAngles.x,-10,4f*Time.deltaTime),transform.localEulerAngles.y,transform.localEulerAngles.z);
				}
				else if(steer>0.07f){
					
					transform.localEulerAngles=new Vector3(Mathf.LerpAngle(transform.localEulerAngles.x,10,4f*Time.deltaTime),transform.localEulerAngles.y,transform.localEulerAngles.z);
				}
				else{				
					
					transform.localEulerAngles=new Vector3(Mathf.LerpAngle(transform.localEulerAngles.x,-1.773186f,4f*Time.deltaTime),transform.localEulerAngles.y,transform.localEulerAngles.z);
					
				}	
			}
		}

}
}
