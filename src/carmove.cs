/*
 * Drives one traffic car. Start picks a random first sideways direction and two speeds from the
 * static bike choice. Each Update reads a stage counter and a game mode from scene-specific
 * statics, then moves the car forward, weaves it between two x limits, or removes it once the
 * stage has passed.
 */
using UnityEngine;

public class carmove : MonoBehaviour {
	bool movingLeft;
	bool movingRight;
	public Transform player;
	int counter;
	string move;
	float normalSpeed,tiltSpeed;

	void Start () {
		move="start";
		player=GameObject.FindGameObjectWithTag("Player").transform;
		// r is 0, 1 or 2: a value of 1 starts the car moving left, and 0 or 2 start it moving
		// right.
		int r=Random.Range(0,3);
		if(r==1||r==3)
		{
			movingLeft=true;
			movingRight=false;
		}
		else if(r==0 || r==2)
		{
			movingRight=true;
			movingLeft=false;
		}
		// Both speeds are per-frame Translate steps, so faster bikes get faster cars; a bikeCount
		// outside 1 to 10 leaves both at zero.
		if(bikeSelection.bikeCount==2 || bikeSelection.bikeCount==1)
		{
			normalSpeed=0.6f;
			tiltSpeed=0.05f;
		}	
		else if(bikeSelection.bikeCount==4 || bikeSelection.bikeCount==3 || bikeSelection.bikeCount==7)
		{
			normalSpeed=0.7f;
			tiltSpeed=0.05f;
		}
		else if(bikeSelection.bikeCount==5 || bikeSelection.bikeCount==6 || bikeSelection.bikeCount==8)
		{
			normalSpeed=0.7f;
			tiltSpeed=0.07f;
		}
		else if(bikeSelection.bikeCount==9)
		{
			normalSpeed=1f;
			tiltSpeed=0.07f;
		}
		else if(bikeSelection.bikeCount==10)
		{
			normalSpeed=1.2f;
			tiltSpeed=0.08f;
		}
	}
		
	void Update () {
		// Endless scenes read the counter from trackEndless.checkPoints, while knockout scenes
		// read it from the saved KnockOutLevel preference and the mode from whichever GUI script
		// that scene uses.
		if(Application.loadedLevelName.Equals("endlessMode")||Application.loadedLevelName.Equals("heavybikeGame")){
			counter=trackEndless.checkPoints;
			move=endlessmodeGraphics.gameMode;
		}
		else if(Application.loadedLevelName.Equals("sceneNewEnv")||Application.loadedLevelName.Equals("heavyBikeEnvoirment")){
			counter = PlayerPrefs.GetInt("KnockOutLevel");
			if(Application.loadedLevelName.Equals("sceneNewEnv")){
				move=styleGui.gameMode;}
			else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment")){
				move=graphicsStyle.gameMode;}		
		}	
		// Nothing moves while paused or after game over. The car is destroyed from counter 6
		// onward, or at 5 once it is at least 100 units ahead of the player on z.
		if(!move.Equals("Pause") && !move.Equals("GameOver")){
			if(counter>=6 || (counter==5 && transform.position.z-player.position.z>=100))
			{
				Destroy (transform.gameObject);
			}
			// Forward motion runs at counters 2 to 4 and weaving only at 3 to 4. Translate works
			// in local space, so right, forward and back depend on the car's rotation.
			if(counter>=2 && counter<5){
				transform.Translate(Vector3.right*normalSpeed);}
			if(counter>=3 && counter<5 ){
				if(movingLeft==true)
				{
					// The direction flips at each limit, so the car bounces between world x
					// 0.7581589 and 5.021975.
					if(transform.position.x>0.7581589f)
					{
						transform.Translate(Vector3.forward * tiltSpeed);
					}
					else if(transform.position.x<=0.7581589f)
					{
						movingLeft=false;
						movingRight=true;
					}
				}
				else if(movingRight==true)
				{
					if(transform.position.x<5.021975f)
					{
						transform.Translate(Vector3.back * tiltSpeed);
					}
					else if(transform.position.x>=5.021975f)
					{
						movingLeft=true;
						movingRight=false;
					}
				}
			}
		}
	}
	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == "hurdles") {
			Destroy (gameObject);
		}
	}
}
