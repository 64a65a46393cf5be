/*
 * Shows a race position number on a TextMesh by counting how many of five tracked bikes are ahead
 * of the itself transform on z. Update also switches the text between two rotations when the
 * object's x scale passes plus or minus 1.53.
 */
using UnityEngine;

public class positioningText : Common {

	public TextMesh positionNo;
	
	public Transform bike1;
	public Transform bike2;
	public Transform bike3;
	public Transform bike4;
	public Transform playerBike;
	public Transform itself;

	private Quaternion qLeft;
	// Use this for initialization
	void Start () {
		qLeft = Quaternion.Euler (270, 180, 0);
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// Between -1.53 and 1.53 neither test matches, so the last rotation is kept.
		if(transform.localScale.x <= -1.53f)
		{
			qLeft = Quaternion.Euler (90, 360, 0);
		}

		if(transform.localScale.x >= 1.53f)
		{
			qLeft = Quaternion.Euler (270, 180, 0);
		}

		positionNo.transform.localRotation = qLeft;
		
		// position comes from Common. Each bike with a larger z adds one, so two bikes ahead gives
		// 3. Once the lap completes, the last count stays shown.
		if(!tallguyControls.lapCompletebool)
		{
			position = 1;
			if(bike1.transform.position.z > itself.transform.position.z)
			{
				position++;
			}
			
			if(bike2.transform.position.z > itself.transform.position.z)
			{
				position++;
			}
			
			if(bike3.transform.position.z > itself.transform.position.z)
			{
				position++;
			}
			
			if(bike4.transform.position.z > itself.transform.position.z)
			{
				position++;
			}
			
			if(playerBike.transform.position.z > itself.transform.position.z)
			{
				position++;
			}
		}
		positionNo.text = position.ToString();
	}
}
