using UnityEngine;

/// <summary>
/// Moves knockout opponents along local left while the game mode is Idle, by speed times the
/// frame's time.
/// </summary>
public class opponentTranslate : MonoBehaviour {

	public Transform childplayer;
	public Transform player;
	
	private bool isOpponent1;
	private opponentControl script;
	private bool knockoutenter;
	private int level;

	private float normalSpeed;
	private float crashedSpeed;
	// Use this for initialization
	void Start () {
		
		level = PlayerPrefs.GetInt("KnockOutLevel");
		script = childplayer.GetComponent<opponentControl>();
		if(transform.name.Equals("opponent1"))
		{
			isOpponent1 = true;
		}
		else
		{
			isOpponent1 = false;
		}
		
		// An unmatched bikeCount leaves both speeds at zero.
		if(bikeSelection.bikeCount == 2 || bikeSelection.bikeCount == 1)
		{
			normalSpeed = 60;
			crashedSpeed = 50;
		}
		else if(bikeSelection.bikeCount == 4 || bikeSelection.bikeCount == 3 || bikeSelection.bikeCount == 7)
		{
			normalSpeed = 70;
			crashedSpeed = 60;
		}
		else if(bikeSelection.bikeCount == 5 || bikeSelection.bikeCount == 6 || bikeSelection.bikeCount == 8)
		{
			normalSpeed = 80;
			crashedSpeed = 70;
		}
		else if(bikeSelection.bikeCount == 9)
		{
			normalSpeed = 90;
			crashedSpeed = 80;
		}
		else if(bikeSelection.bikeCount == 10)
		{
			normalSpeed = 100;
			crashedSpeed = 90;
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(graphicsStyle.gameMode == "Idle")
		{
			if(tallguyControls.startGame && script.startRace && !script.crashed && isOpponent1 && !player.GetComponent<tallguyControls>().crash)
			{
				// Levels 1 and 3 add 50 to the speed, e.g. (60 + 50) * 0.02 gives 2.2 units a
				// frame, and only there opponent1 keeps moving while the player is crashed.
				if(level !=1 && level !=3)
				transform.Translate(Vector3.left * normalSpeed* Time.deltaTime);
				else if(level == 1 || level ==3)
				transform.Translate(Vector3.left * (normalSpeed+50f)* Time.deltaTime);
			}
			else if(tallguyControls.startGame && script.startRace && !script.crashed && isOpponent1 && player.GetComponent<tallguyControls>().crash)
			{
				if(level == 1 || level ==3)
				transform.Translate(Vector3.left * (normalSpeed+50f)* Time.deltaTime);
			}
			else if(!isOpponent1 && tallguyControls.startGame && script.startRace && !script.crashed)
			{
				if(script.left)
				{
					knockoutenter = knockoutMovement.enter;
				}
				else if(script.right)
				{
					knockoutenter = knockoutMovement.rightenter;
				}
				
				if(!player.GetComponent<tallguyControls>().crash)
				{
					transform.Translate(Vector3.left * normalSpeed* Time.deltaTime);
				}
				else if(player.GetComponent<tallguyControls>().crash && !knockoutenter)
				{
					transform.Translate(Vector3.left * normalSpeed* Time.deltaTime);
				}
			}
			if(tallguyControls.startGame && script.startRace && script.crashed && !script.bikeCrashed)
			{
				transform.Translate(Vector3.left * crashedSpeed* Time.deltaTime);
			}
			
			
			// After the player dies every opponent drifts 35 units a second (0.7 a frame at 50).
			if(tallguyControls.startGame && tallguyControls.isdead)
			{
				transform.Translate(Vector3.left * 35f * Time.deltaTime);
			}
		}
	}
}
