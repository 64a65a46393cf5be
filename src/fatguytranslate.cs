/*
 * Moves this object forward along its local z axis, at a speed set by the selected bike, while the
 * race runs and the player has not crashed. Start picks the player controller type from the scene
 * name and the speeds from bikeSelection.bikeCount. Update then reads that controller's started,
 * crashed and dead state each frame. The child Opponentendless decides between normal and crashed
 * speed. FixedUpdate keeps pushing the object on after the player dies.
 */
using UnityEngine;

public class fatguytranslate : MonoBehaviour {
	public  Transform       childplayer;
	private bool            playerCrashed;
	private bool            playerDeath;
	public  Transform       itself;
	private int             levelID;
	private bool            start;
	public  Transform       player;
	private int             showTutorial;
	private float           normalSpeed;
	private float           crashedSpeed;
	
	void Start () 
	{                                                                          //Called at the first frame
		showTutorial = PlayerPrefs.GetInt("show");
		
		// Any other scene leaves levelID at its default 0, so the endlessmodeControl state is
		// read.
		if(Application.loadedLevelName.Equals("endlessMode"))
			levelID = 0;
		else if(Application.loadedLevelName.Equals("heavybikeGame"))
			levelID = 1;
		
		// Each tier keeps crashed speed 10 below normal speed, e.g. bikeCount 4 gives 70 and 60
		// units per second. A bikeCount outside 1 to 10 leaves both at 0, so the object never
		// moves in Update.
		if(bikeSelection.bikeCount == 2 || bikeSelection.bikeCount == 1)
		{
			normalSpeed = 60f;
			crashedSpeed = 50f;
		}	
		else if(bikeSelection.bikeCount == 4 || bikeSelection.bikeCount == 3 || bikeSelection.bikeCount == 7)
		{
			normalSpeed = 70f;
			crashedSpeed = 60f;
		}	
		else if(bikeSelection.bikeCount == 5 || bikeSelection.bikeCount == 6 || bikeSelection.bikeCount == 8)
		{
			normalSpeed = 80f;
			crashedSpeed = 70f;
		}	
		else if(bikeSelection.bikeCount == 9)
		{
			normalSpeed = 90f;
			crashedSpeed = 80f;
		}	
		else if(bikeSelection.bikeCount == 10)
		{
			normalSpeed = 100f;
			crashedSpeed = 90f;
		}		
	}
	
	
	void Update () 
	{                                                                        //Called at each frame
		if(levelID == 0)
		{
			start        = endlessmodeControl.startGame;
			playerCrashed = player.GetComponent<endlessmodeControl>().crash;
			playerDeath  = endlessmodeControl.isdead;
		}
		else if(levelID == 1)
		{
			start         = endlessTallguyControl.startGame;
			playerCrashed = player.GetComponent<endlessTallguyControl>().crash;
			playerDeath   = endlessTallguyControl.isdead;
		}
		
		if(!childplayer.GetComponent<Opponentendless>().crashed && start && endlessmodeGraphics.gameMode == "Idle" && !playerCrashed)
		{
			// With the tutorial flag at 0, movement waits until tutorialScript.demoMode reads
			// "play".
			if(showTutorial == 1)
				itself.Translate(Vector3.forward * normalSpeed * Time.deltaTime);
			else if(showTutorial == 0 && tutorialScript.demoMode == "play")
				itself.Translate(Vector3.forward * normalSpeed * Time.deltaTime);
		}
		// Once the opponent child has crashed but its bike has not, the object keeps rolling at
		// the lower speed, even if the player has crashed.
		if(start && childplayer.GetComponent<Opponentendless>().crashed && !childplayer.GetComponent<Opponentendless>().bikeCrashed && endlessmodeGraphics.gameMode == "Idle")
		{
			itself.Translate(Vector3.forward * crashedSpeed * Time.deltaTime);
		}
	}
	
	void FixedUpdate ()
	{
		if(start && playerDeath && endlessmodeGraphics.gameMode != "GameOver")
		{
			// The step is not scaled by time, so at the default 0.02 s physics step this is 0.5
			// units per step, about 25 units per second, until the mode becomes "GameOver".
			itself.Translate(Vector3.forward *0.5f);
		}
	}
}
