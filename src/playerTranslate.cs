/*
 * Moves the player forward each frame and, at scene start, sets the chosen bike's speeds and
 * health. Start maps the scene to levelID, then lets bikeCount choose normal and boost speed and
 * write max health, starting health and the stamina counter into the statics of that scene's GUI
 * and control classes. Update translates the player along its local forward axis while that
 * scene's start, death, crash and game-mode flags allow it.
 */
using UnityEngine;

public class playerTranslate : MonoBehaviour {


	public Transform childplayer;
	public Transform player;
	private bool playerCrashed;
	public static bool gangsterHit = false;
	private bool start;
	private float normalSpeed;
	private float boostSpeed;
	private int levelID;
	// Use this for initialization
	void Start () {


		// Statics survive scene loads, so the flag is cleared each time the scene starts.
		gangsterHit = false;

		// Any other scene keeps levelID 0, so the endless-mode statics are written and read.
		if(Application.loadedLevelName.Equals("endlessMode"))
		{
			levelID = 0;
		}
		else if(Application.loadedLevelName.Equals("sceneNewEnv"))
		{
			levelID = 1;
		}

		// bikeCount 2, 4, 9, 10 or any other value matches no branch, so both speeds stay 0 and
		// the health statics keep whatever values they already held.
		if(bikeSelection.bikeCount == 1)
		{
			normalSpeed = 60;
			boostSpeed = 100;

			// Each scene's health, starting health and stamina counter are set to the same number,
			// for example 15 for bike 1.
			if(levelID == 0)
			{
				endlessmodeGraphics.MAX_HEALTH = 15f;
				endlessmodeGraphics.INITIAL_HEALTH = 15;
				endlessmodeControl.staminaBarCounter = 15;
			}
			else if(levelID == 1)
			{
				styleGui.MAX_HEALTH = 15f;
				styleGui.INITIAL_HEALTH = 15;
				PlayerControl.staminaBarCounter = 15;
			}
		}
		else if(bikeSelection.bikeCount == 3 || bikeSelection.bikeCount == 7)
		{
			normalSpeed = 70;
			boostSpeed = 110;

			if(levelID == 0)
			{
				if(bikeSelection.bikeCount == 3)
				{
					endlessmodeGraphics.MAX_HEALTH = 21f;
					endlessmodeGraphics.INITIAL_HEALTH = 21;
					endlessmodeControl.staminaBarCounter = 21;
				}
				else if(bikeSelection.bikeCount == 7)
				{
					endlessmodeGraphics.MAX_HEALTH = 18f;
					endlessmodeGraphics.INITIAL_HEALTH = 18;
					endlessmodeControl.staminaBarCounter = 18;
				}
			}
			else if(levelID == 1)
			{
				if(bikeSelection.bikeCount == 3)
				{
					styleGui.MAX_HEALTH = 21f;
					styleGui.INITIAL_HEALTH = 21;
					PlayerControl.staminaBarCounter = 21;
				}
				else if(bikeSelection.bikeCount == 7)
				{
					styleGui.MAX_HEALTH = 18f;
					styleGui.INITIAL_HEALTH = 18;
					PlayerControl.staminaBarCounter = 18;
				}
			}
		}
		else if(bikeSelection.bikeCount == 5 || bikeSelection.bikeCount == 6 || bikeSelection.bikeCount == 8)
		{
			normalSpeed = 80;
			boostSpeed = 120;


			if(levelID == 0)
			{
				if(bikeSelection.bikeCount == 5)
				{
					endlessmodeGraphics.MAX_HEALTH = 20f;
					endlessmodeGraphics.INITIAL_HEALTH = 20;
					endlessmodeControl.staminaBarCounter = 20;
				}
				else if(bikeSelection.bikeCount == 6)
				{
					endlessmodeGraphics.MAX_HEALTH = 18f;
					endlessmodeGraphics.INITIAL_HEALTH = 18;
					endlessmodeControl.staminaBarCounter = 18;
				}
				// This is a separate if rather than else-if, but 8 cannot also equal 5 or 6, so
				// only one of the three sets runs.
				if(bikeSelection.bikeCount == 8)
				{
					endlessmodeGraphics.MAX_HEALTH = 27f;
					endlessmodeGraphics.INITIAL_HEALTH = 27;
					endlessmodeControl.staminaBarCounter = 27;
				}
			}
			else if(levelID == 1)
			{
				if(bikeSelection.bikeCount == 5)
				{
					styleGui.MAX_HEALTH = 20f;
					styleGui.INITIAL_HEALTH = 20;
					PlayerControl.staminaBarCounter = 20;
				}
				else if(bikeSelection.bikeCount == 6)
				{
					styleGui.MAX_HEALTH = 18f;
					styleGui.INITIAL_HEALTH = 18;
					PlayerControl.staminaBarCounter = 18;
				}
				if(bikeSelection.bikeCount == 8)
				{
					styleGui.MAX_HEALTH = 27f;
					styleGui.INITIAL_HEALTH = 27;
					PlayerControl.staminaBarCounter = 27;
				}
			}



		}

	}
	
	// Update is called once per frame
	void Update () {
		if(levelID == 0)
		{
			if(endlessmodeGraphics.gameMode == "Idle")
			{
				// Normal and boost speed are exclusive through boostbool. Steps are speed times
				// the frame time.
				if(endlessmodeControl.startGame && !endlessmodeControl.isdead && !childplayer.GetComponent<endlessmodeControl>().crash && !endlessmodeControl.timeover && !childplayer.GetComponent<endlessmodeControl>().boostbool)
				{
					player.Translate(Vector3.forward * normalSpeed * Time.deltaTime);
				}
				if(endlessmodeControl.startGame && !endlessmodeControl.isdead && !childplayer.GetComponent<endlessmodeControl>().crash && !endlessmodeControl.timeover && childplayer.GetComponent<endlessmodeControl>().boostbool)
				{
					player.Translate(Vector3.forward * boostSpeed * Time.deltaTime);
				}
				
			}
		}
		// In this scene only the normal speed is used: while boostbool is true this script does
		// not move the player, and there is no time-over check.
		if(levelID == 1)
		{
			if(styleGui.gameMode == "Idle")
			{
				if(PlayerControl.startGame && !PlayerControl.isdead && !childplayer.GetComponent<PlayerControl>().crash && !childplayer.GetComponent<PlayerControl>().boostbool)
				{
					player.Translate(Vector3.forward * normalSpeed * Time.deltaTime);
				}
			}
		}
	}
}
