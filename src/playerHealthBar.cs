/*
 * Shows the player's health bar as a GUITexture, picking one of four textures from the current
 * scene's player hit counter. Start maps the scene name to levelID. Update copies that scene's
 * counter, death flag and game-mode string each frame and shows or hides the texture. OnGUI then
 * applies a texture from the values Update stored.
 */
using UnityEngine;

public class playerHealthBar : MonoBehaviour {

	public Transform target;
	public Texture[] healthbar = new Texture[4];
	private int counter;
	private bool playerDeath;
	private string gameOver;

	private GUITexture myGUITexture;
	private int levelID;
	// Use this for initialization
	void Start () {
		// A scene with none of these names keeps levelID 0 and reads the endlessmodeControl
		// player.
		if(Application.loadedLevelName.Equals("endlessMode"))
		{
			levelID = 0;
		}
		else if(Application.loadedLevelName.Equals("heavybikeGame"))
		{
			levelID = 1;
		}
		else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment"))
		{
			levelID = 2;
		}
		else if(Application.loadedLevelName.Equals("sceneNewEnv"))
		{
			levelID = 3;
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(levelID == 1)
		{
			counter = target.transform.GetComponent<endlessTallguyControl>().counter;
			playerDeath = endlessTallguyControl.isdead;
			gameOver = endlessmodeGraphics.gameMode;
		}
		else if(levelID == 2)
		{
			counter = tallguyControls.attackCount;
			playerDeath = tallguyControls.isdead;
			gameOver = graphicsStyle.gameMode;
		}
		else if(levelID == 3)
		{
			counter = target.transform.GetComponent<PlayerControl>().attackCount;
			playerDeath = PlayerControl.isdead;
			gameOver = styleGui.gameMode;
		}
		else if(levelID == 0)
		{
			counter = target.transform.GetComponent<endlessmodeControl>().counter;
			playerDeath = endlessmodeControl.isdead;
			gameOver = endlessmodeGraphics.gameMode;
		}

		// Any mode other than these two leaves the texture's enabled state as it was.
		if(gameOver.Equals("GameOver"))
		{
			guiTexture.enabled = false;
		}
		else if(gameOver.Equals("Idle"))
		{
			guiTexture.enabled = true;
		}




		
	}
	void OnGUI()
	{
		if(!playerDeath)
		{
			// A counter of 0 or below shows healthbar[0]; a counter above 3 changes nothing, so
			// the previous texture stays. Death always shows healthbar[3].
			if(counter<=0)
			{
				guiTexture.texture = healthbar[0];
			}
			else if(counter ==1)
			{
				guiTexture.texture = healthbar[1];
			}
			else if(counter ==2)
			{
				guiTexture.texture = healthbar[2];
			}
			else if(counter ==3 )
			{
				guiTexture.texture = healthbar[3];
			}
		}
		else if(playerDeath)
		{
			guiTexture.texture = healthbar[3];
		}
	}
}
