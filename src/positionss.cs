/*
 * Shows this bike's race rank on a TextMesh. Each frame it turns the text to match which way this
 * object is mirrored, then recounts how many tracked bikes are further along the z axis. Once the
 * player object's PlayerControl reports its lap complete, the count stops, so the last rank stays
 * on screen.
 */
using UnityEngine;

public class positionss : Common {

	public TextMesh positionNo;				//Object to display position on screen

	
	public Transform bike1,bike2,bike3,bike4,playerBike,itself;		//All bikes on race track and itself
	
	Quaternion qLeft;						//Quaternation to maintain position text normal irrespective of the parent object rotaion
	
	void Start () {

		// Starting text rotation, kept until the local x scale crosses one of the thresholds in
		// Update.
		qLeft = Quaternion.Euler(0,180,360);
	}
	
	void Update () {

		// Between -1.53 and 1.53 neither branch fires, so qLeft keeps its previous value.
		if (transform.localScale.x <= -1.53f)
			qLeft = Quaternion.Euler(0, 0, 0);
		
		if(transform.localScale.x >= 1.53f)	
			qLeft = Quaternion.Euler(0, 180, 0);
		
		positionNo.transform.localRotation = qLeft;
		
		//check if player laps have not completed and the laps are not displayed
		if(!GameObject.Find("Fatguy-on-harley_animated-FBX 1").GetComponent<PlayerControl>().lapCompletebool){
			
			// Rank starts at 1 and each bike strictly ahead in z adds one; two bikes ahead gives
			// 3. A bike level in z, including itself if listed, adds nothing.
			position = 1;
			
			//if bike1 is ahead, make position +1
			if(bike1.transform.position.z > itself.transform.position.z)
				position += 1;	
			
			//if bike2 is ahead, make position +1
			if(bike2.transform.position.z > itself.transform.position.z)
				position += 1;	
			
			//if bike3 is ahead, make position +1
			if(bike3.transform.position.z > itself.transform.position.z)
				position += 1;
			
			//if bike4 is ahead, make position +1
			if(bike4.transform.position.z > itself.transform.position.z)
				position += 1;
			
			//if playerBike is ahead, make position +1
			if(playerBike.transform.position.z > itself.transform.position.z)
				position += 1;
		}
		//convert the final pisition to String and display
		positionNo.text = ""+position;
	}
}
