/*
 * Draws the race HUD and the pause, game-over and level-complete dialogs with Unity's
 * immediate-mode GUI, using the static string gameMode as a state machine ("Idle", "Pause",
 * "GameOver", "LevelComplete", "DoneVideo"). Start reads the stored sound, level and bundle
 * settings, lays out every button rectangle as a fraction of the screen size, and resets the time
 * scale. OnGUI switches on gameMode on each GUI event, draws the matching screen, and reacts to
 * button presses by changing timeScale, audio volume and PlayerPrefs and by loading scenes. Update
 * enlarges buttons under a finger, toggles pause on Escape and times out the video-unavailable
 * message. The callbacks at the end move gameMode or raise that message, and state is shared with
 * PlayerControl and bikeSelection through static fields.
 */
using UnityEngine;

public class styleGui : MonoBehaviour {
	/// <summary>
	/// Level read from the "KnockOutLevel" pref. It picks the opponent count in Start and whether
	/// LevelComplete shows the lap dialog (4 or less) or the final dialog.
	/// </summary>
	int klevel = 1;
	/// <summary>
	/// Guards the 1000-point final-level bonus so it is added on the first LevelComplete draw only.
	/// </summary>
	bool                			scoreOnce;
	bool                			showBanner;

	Rect 							levelclearMenu;
	Rect 							levelclearRestart;
	
	public						GUIStyle 			labels;
	public GUIStyle 				pauseStyle; 
	public GUIStyle 				nextStyle; 
	public GUIStyle 				resumeStyle; 
	public GUIStyle 				newGameStyle;
	public GUIStyle 				retryStyle;
	public GUIStyle 				replayStyle;
	public Texture2D 				lapclearDialog;
	
	public Texture2D 				lifeEndtexture;
	public Texture2D 				youloseTexture;
	
	
	/// <summary>
	/// Static, so it keeps its value across scene reloads. Set by the every-third-game-over rule
	/// and cleared once acted on.
	/// </summary>
	public static bool 				gameOverAd=true;
	
	public GUIStyle 				continueStyle;
	public GUIStyle 				okStyle;
	public GUIStyle 				NothanksStyle;
	
	public Texture 					watchVideo;
	public Texture 					continuedialog;
	public Texture2D 				levelclearDialog;
	public Texture2D 				scoreDisplay;
	public Texture2D 				positionDisplay;
	/// <summary>
	/// Static. While true, a touch can enlarge continueRect. The DoneVideo state clears it, and the
	/// cleared value survives the reload that follows.
	/// </summary>
	public static bool 				showContinue=true;
	public GUIStyle 				menuStyle;
	
	public AudioClip 				clickSound;
	
	Rect                			pauseaddbuttonRect;
	
	Rect                			smallerRect;
	Rect 							biggerRect;
	public Texture2D                pauseDialogue;

	public Texture2D                scoreTexture;
	public Texture2D                distanceTexture;
	public Texture2D                overDialogue;

	bool                			playonce;
	/// <summary>
	/// True until the first pause after a resume. Pausing clears it, and resume, menu and new game
	/// set it back.
	/// </summary>
	bool                			pauseadd;
	public Texture2D                staminaBar;

	Rect 							dpGrp;
	/// <summary>
	/// Static and resized by Update under touches. The Idle pause button itself is drawn with
	/// pausePosBtn, which is never resized.
	/// </summary>
	public static Rect 				pausePos; 
	public static Rect 				continueRect;
	/// <summary>
	/// Fixed pause button in the top-right corner, 5% of screen width square.
	/// </summary>
	Rect 							pausePosBtn;

	/// <summary>
	/// Full-screen rect at the origin. The dialog button rects are fractions of its size.
	/// </summary>
	Rect 							grpRect;
	
	/// <summary>
	/// Shared frame for the pause, game-over and level-complete dialog textures.
	/// </summary>
	Rect 							pauseDialoguePos; 
	Rect 							resumePos;
	Rect 							menuPos;
	Rect 							pausenewGamePos;
	Rect 							pausemenuPos;
	Rect 							newGamePos;
	
	public static string 			gameMode;

	bool 							showOnce=  false;
	bool 							levelCompleteAdd;
	/// <summary>
	/// Lets counterGameOver grow by one per scene instance, however many GUI events the GameOver
	/// screen gets.
	/// </summary>
	bool                			gameoverCounterOnce;
	/// <summary>
	/// Static, so it counts game overs across scene reloads within one run.
	/// </summary>
	public static int 				counterGameOver = 0;

	/// <summary>
	/// Opponent count shown as the denominator of the "position/total" text on the result dialogs.
	/// </summary>
	public int 						totalOpp;

	bool                			showPauseAd = false;
	bool                			showGameoverAd = false;
	bool                			showLevelcompleteAd = false;
	
	// Health bar varialbes
	public Texture 					clockBG;
	public Texture 					clockFG;
	float 							clockFGMaxWidth;
	float 							currentHealth;
	int 							btnHealthX;
	int 							btnHealthY;
	int 							btnHealthWidth;
	int 							btnHealthHeight;
	float 							newBarWidth;
	/// <summary>
	/// Current stamina shared with other scripts. When it equals INITIAL_HEALTH the bar is drawn at
	/// full length.
	/// </summary>
	public static float 			MAX_HEALTH;
	public static int 				INITIAL_HEALTH;
	
	/// <summary>
	/// Compared against "true". Any other value, including the empty string GetString returns for a
	/// missing key, counts as not purchased.
	/// </summary>
	string							isBundlePurchased;
	
	/// <summary>
	/// Once set, it stops AdsManager.ShowUnityAdmobHeyzAp from being called again by this
	/// component. It is never cleared here, so the call happens at most once per scene instance.
	/// </summary>
	bool 							showad= false;
	/// <summary>
	/// Shows the "Video not available!" label while true. Update clears it after about 1.5 unscaled
	/// seconds.
	/// </summary>
	bool 							videoUnavailable=false;
	
	/// <summary>
	/// Unscaled seconds accumulated while the video message is shown.
	/// </summary>
	float							adder=0.0f;
	
	bool 							resize=false;

	/// <summary>
	/// Both use realtimeSinceStartup rather than scaled time, so the message timer still runs while
	/// timeScale is 0.
	/// </summary>
	public static float 			deltaTime;
	static float 					_lastframetime;
	
	void Start () 
	{
		// Lets the bike-selection script know ads may be shown.
		bikeSelection.adsShow = true;
		
		isBundlePurchased = PlayerPrefs.GetString("bundlePurchase"); // initialize it with false/true as per purchace 
		
		clockFGMaxWidth = clockFG.width;
		// The health-bar size comes from screen height. At 720 px high: width 324, height
		// (int)(324*65/320) = 65, X 818, Y 21. The bar is drawn upright, with width and height
		// swapped.
		btnHealthWidth	= ( int )( Screen.height * 0.45f );
		btnHealthHeight = ( int )( Screen.height * 0.45f * 65/320 );
		btnHealthX		= ( int )( Screen.height * 1.1365f );
		btnHealthY		= ( int )( Screen.height * 0.03f );
		currentHealth	= 102.0f;
		
		// Continue button is 35% of screen width, with height from a 512:69 aspect ratio, placed
		// right of centre at 68% height.
		continueRect = new Rect(Screen.width*0.49f,Screen.height*0.68f,Screen.width*0.35f,(Screen.width*0.35f)*69f/512);
		
		showBanner = true;
		showPauseAd = false;
		showGameoverAd = false;
		showLevelcompleteAd = false;
		
		pauseadd = true;
		scoreOnce = true;

		showOnce = true;
		if(!isBundlePurchased.Equals("true"))
			_lastframetime = Time.realtimeSinceStartup;
		
		// Levels 1 to 5 map to 6, 5, 4, 3 and 2 opponents. Any other value, such as 0 for a
		// missing key, leaves totalOpp at its inspector value.
		klevel = PlayerPrefs.GetInt("KnockOutLevel");
		if(klevel == 1)
		{
			totalOpp = 6;
		}
		if(klevel == 2)
		{
			totalOpp = 5;
		}
		if(klevel == 3)
		{
			totalOpp = 4;
		}
		if(klevel == 4)
		{
			totalOpp = 3;
		}
		if(klevel == 5)
		{
			totalOpp = 2;
		}
	
		playonce = true;
		gameoverCounterOnce = true;
		levelCompleteAdd=true;
		// Sound on lets the AudioSource start on awake. Sound off pauses it straight away.
		if( PlayerPrefs.GetInt("SoundOff") == 0 )
		{
		audio.playOnAwake = true;
		}
		else
		{
			audio.Pause();
		}
		
	
		// timeScale is global and survives scene loads. Several dialog buttons set it to 0 before
		// reloading, so the new scene restarts it here.
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;

		// gameMode is static and would otherwise keep the previous scene's state, such as
		// "GameOver", after a reload.
		gameMode = "Idle";
		dpGrp  = new Rect(Screen.width * 0.02f, Screen.height* 0.02f, Screen.width * 0.5f, Screen.width * 0.5f );
		pausePos = new Rect(Screen.width * 0.87f, 10f, Screen.width * 0.1f, Screen.width * 0.1f);
	
		pausePosBtn = new Rect(Screen.width * 0.93f, Screen.height * 0.04f, Screen.width * 0.05f, Screen.width * 0.05f);
		
		grpRect = new Rect(0f, 0f, Screen.width, Screen.height);
		// Dialog is centred and 80% of screen width, with a 512:226 aspect ratio. At 1280x720 it
		// is 1024x452 at (128, 134).
		pauseDialoguePos = new Rect((Screen.width - Screen.width * 0.8f)/2 , (Screen.height - (Screen.width * 0.8f) * 226f/512)/2 , Screen.width  * 0.8f, (Screen.width * 0.8f) * 226f/512);
		
		// Pause buttons are each 20% wide with a 275:75 aspect ratio, in a row at half height: new
		// game at 17%, menu at 40%, resume at 63%.
		resumePos = new Rect(grpRect.width * 0.63f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f/275);
		pausenewGamePos = new Rect(grpRect.width * 0.17f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f/275f);
		pausemenuPos = new Rect(grpRect.width * 0.4f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f/275f);

		// Game-over buttons use the same size, with retry at 25% and menu at 55%.
		menuPos = new Rect(grpRect.width * 0.55f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f/275f);
		newGamePos = new Rect(grpRect.width * 0.25f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f/275f);
		
		// The final-level dialog has a taller layout, so its restart and menu buttons sit lower,
		// at 65% height.
		levelclearRestart = new Rect(grpRect.width * 0.45f, grpRect.height * 0.65f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f/275);
		levelclearMenu = new Rect(grpRect.width * 0.68f, grpRect.height* 0.65f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f/275f);		
		// Applies the SoundOff pref to the global listener volume and to this object's
		// AudioSource.
		if(PlayerPrefs.GetInt("SoundOff") == 0)
		{
			AudioListener.volume =  1;
		}
		else
		{
			AudioListener.volume = 0;
		}
		if(PlayerPrefs.GetInt("SoundOff") == 0)
        	{
            		audio.enabled = true;
        	}
        	else
        	{
            	audio.enabled = false;
        	}
		// Baseline for the unscaled timing in Update.
		_lastframetime = Time.realtimeSinceStartup;
    }
		
	void OnGUI()
	{
		// This component's GUI draws at depth 0 unless the GameOver case changes it.
		GUI.depth = 0;
		
		// errr video status
		if(videoUnavailable)
		{
			// Large label, 5% of screen width, drawn on every GUI event while the flag is set.
			labels.fontSize = System.Convert.ToInt32(Screen.width*0.05f);
			GUI.Label(new Rect(Screen.width*0.3f,Screen.height*0.1f,Screen.width*1.5f,(Screen.width*0.7f)*104f/402f),"Video not available!",labels);
		}
		
	
		
 
		// OnGUI can run several times per frame, so the call is scheduled only while none is
		// pending. Invoke uses scaled time, so the 2-second delay only runs while timeScale is
		// above 0.
		if(PlayerControl.isdead && !IsInvoking("gameoverstatus"))
		{
			Invoke("gameoverstatus",2);
			
		}
		
		// Any value not listed falls to default and becomes "Idle".
		switch(gameMode)
		{		
		
		case "Idle":
							
							
			// HUD draws only after the race starts and while the player is alive.
			if(!PlayerControl.isdead && PlayerControl.startGame)
			{
			
				if(PlayerControl.emptyStamina)
				{
					
					
				// The empty-stamina signal is consumed here. A refill happens only if the score
				// can pay for it and the counter is at 0.
				PlayerControl.emptyStamina = false;					
					if (PlayerControl.score >= 1000 && PlayerControl.staminaBarCounter == 0 )
					{
						PlayerControl.emptyStamina = false;
						MAX_HEALTH = INITIAL_HEALTH;
						PlayerControl.staminaBarCounter = INITIAL_HEALTH;
						// A refill costs 1000 points, so a score of 1500 becomes 500. The green
						// background texture is loaded from Resources.
						PlayerControl.score -= 1000;
						staminaBar = Resources.Load("staminabr-Green_BG") as Texture2D;
						
					}
					
				}
				
				
				// Full bar length is btnHealthWidth/1.39. Otherwise the length scales with
				// MAX_HEALTH: with INITIAL_HEALTH 100, MAX_HEALTH 50 and btnHealthWidth 324, it is
				// 0.5*324/1.39 ≈ 116.6.
				if ( MAX_HEALTH == INITIAL_HEALTH)
				{
					newBarWidth = btnHealthWidth/1.39f;
				}
				else
				{
					currentHealth = MAX_HEALTH;
					newBarWidth = (currentHealth/INITIAL_HEALTH) * btnHealthWidth/1.39f;
				}
				// Width and height are passed swapped, so the background stands vertically.
				GUI.DrawTexture(new Rect(Screen.width * 0.01f,Screen.height* 0.25f,btnHealthHeight, btnHealthWidth), staminaBar);
				if(MAX_HEALTH > 0)
				{
					// The width (btnHealthHeight*-0.4) and the height (-newBarWidth) are negative.
					// The fill therefore extends left and up from its anchor at 62.5% height, and
					// it rises as newBarWidth grows.
					GUI.DrawTexture(new Rect(  Screen.width * 0.043f, Screen.height*0.625f , btnHealthHeight- ( btnHealthHeight * 1.4f ) , -(newBarWidth)   ), clockFG);
				}
				GUI.BeginGroup( new Rect( 0f, 0f, Screen.width, Screen.height ));
				GUI.DrawTexture(new Rect(Screen.width * 0.000f, Screen.height * 0.03f,	Screen.width * 0.15f , Screen.width * 0.15f* 55/215), scoreTexture);
				
				GUI.DrawTexture(new Rect(Screen.width * 0.000f, Screen.height * 0.11f,	Screen.width * 0.15f, Screen.width * 0.15f*55/215), distanceTexture);
				
			
			// HUD font size is 2.2% of screen width.
			labels.fontSize = System.Convert.ToInt32(Screen.width*0.022f);
				
				// Pausing sets timeScale to 0 here only when the bundle is not purchased. The
				// "Pause" case itself sets timeScale to 0 on every draw, so the game stops either
				// way.
				if(GUI.Button(pausePosBtn,"",pauseStyle))
				{
					audio.PlayOneShot(clickSound);
					if(pauseadd)
					{
						if(!isBundlePurchased.Equals("true"))
						{
							 	
						}
							pauseadd = false;
					}
					if(!isBundlePurchased.Equals("true"))
						{
						Time.timeScale = 0;}
						gameMode = "Pause";
					// The listener is muted only when sound is on, so resume can restore the
					// volume to 1.
					if( PlayerPrefs.GetInt("SoundOff") == 0 )
					{
						AudioListener.volume = 0f;
					}
				}
				
			
				
				
				// Distance is truncated to whole units for display.
				GUI.Label(new Rect(Screen.width * 0.02f, Screen.height * 0.125f, Screen.width * 0.05f, Screen.width * 0.05f), ((int)PlayerControl.distance).ToString(),labels);
				GUI.Label(new Rect(Screen.width * 0.02f, Screen.height * 0.045f, Screen.width * 0.05f, Screen.width * 0.05f),PlayerControl.score.ToString(),labels);
                		GUI.EndGroup();
				
                		
       
   
			}
				
			break;
			
		case "Pause":
			
			Debug.Log("game paused ");
	        // Re-applied on each GUI event while paused.
	        Time.timeScale = 0;
        		if(!showad)
	        {
		        showad = true;
			AdsManager.ShowUnityAdmobHeyzAp();
	        }
		showPauseAd = true;
			GUI.BeginGroup(grpRect);
				GUI.DrawTexture (pauseDialoguePos, pauseDialogue);
				
                		
              
                		// Resume returns to the HUD, restarts time and re-arms pauseadd.
                		if (GUI.Button(resumePos, "",resumeStyle))
                		{
                    		audio.PlayOneShot(clickSound);
                    		if(!isBundlePurchased.Equals("true"))
                    		{
                        		
                        
                    		}
                    		gameMode = "Idle";
                    		Time.timeScale = 1;
                    		pauseadd = true;
                    		showPauseAd = false;
					if( PlayerPrefs.GetInt("SoundOff") == 0 )
						AudioListener.volume = 1;
                		}
                		if (GUI.Button(pausemenuPos, "",menuStyle))
                		{
                			Debug.Log("home clicked ");
                    		audio.PlayOneShot(clickSound);
					
					// Leaving for the menu stores the score as cash, resets the saved level to 1
					// and the score to 0, and flags bikeSelection.backToMode before loading the
					// bike-selection scene. The statements after LoadLevel still run in this call.
					PlayerControl.cash = PlayerControl.score;
					PlayerPrefs.SetInt("cash", PlayerControl.cash);	
					PlayerPrefs.Save();
                    		showPauseAd = false;
					if(!isBundlePurchased.Equals("true"))
					{
						
					}
					pauseadd = true;
        	         		      PlayerPrefs.SetInt("KnockOutLevel", 1);
  						PlayerPrefs.SetInt("score", 0);          	          
                    		bikeSelection.backToMode = true;
					Application.LoadLevel("bikeSelectLevel 2");
                    		Time.timeScale = 1;
					if( PlayerPrefs.GetInt("SoundOff") == 0 )
						AudioListener.volume = 1;
                		}
                		// New game keeps the earned score as cash, reloads the current scene and
                		// resets the saved level and score.
                		if (GUI.Button(pausenewGamePos, "",newGameStyle))
                		{
                    		audio.PlayOneShot(clickSound);
                    		if(!isBundlePurchased.Equals("true"))
                    		{
                        		
                    		}
                    		pauseadd = true;
                    		showPauseAd = false;
                    		PlayerControl.cash = PlayerControl.score;
					PlayerPrefs.SetInt("cash", PlayerControl.cash);	
					PlayerPrefs.Save();
					Application.LoadLevel(Application.loadedLevel);
					PlayerPrefs.SetInt("score",0);
					PlayerPrefs.SetInt("KnockOutLevel",1);
                    		Time.timeScale = 1;
					if( PlayerPrefs.GetInt("SoundOff") == 0 )
						AudioListener.volume = 1;
                		}
                		
			GUI.EndGroup();
			break;
		
		case "GameOver":
			// Game over draws at depth 1 and keeps the game frozen.
			GUI.depth = 1;
			Time.timeScale = 0;
			if(!showad)
	        		{
		       		showad = true;
					AdsManager.ShowUnityAdmobHeyzAp();
	        		}
            		showGameoverAd = true;

			
			labels.normal.textColor = new Color(200f/255f,230f/255f,1,1);
			

			
			// The first GUI event of each scene's game over increments the static counter.
			if(gameoverCounterOnce)
			{

				counterGameOver++;
				gameoverCounterOnce = false;
				
			
				
			}
			

			
			// Fires when the counter is 1, 4, 7 and so on (4 % 3 = 1, for example), and only once
			// per scene instance because of showOnce.
			if(counterGameOver % 3 == 1 && showOnce)
			{
				gameOverAd = true;
				showOnce = false;
			}
			
			if(showBanner)
			{
				
				if(!isBundlePurchased.Equals("true"))
				{
					showBanner = false;
				}
			}
			

			if(gameOverAd== true)
			{
				print("show add");		
				
			if(!isBundlePurchased.Equals("true"))
			{
				
						
			}
				
				
				
				gameOverAd = false;
		
			}
			
			
			// With sound on, the AudioSource is disabled. gameoverstatus has already muted the
			// listener.
			if( PlayerPrefs.GetInt("SoundOff") == 0 )
					{
						audio.enabled = false;
					}
			
			GUI.BeginGroup(grpRect);
				GUI.DrawTexture (pauseDialoguePos, overDialogue);
				
				// The crash and lost textures are checked separately, so both can be drawn.
				if(PlayerControl.carCrash == true)
				GUI.DrawTexture(new Rect((Screen.width - Screen.width * 0.35f)/2, Screen.height * 0.22f, Screen.width *0.4f, (Screen.width*0.4f)*(59f/365f)),lifeEndtexture);
				if(PlayerControl.lost == true)
				GUI.DrawTexture(new Rect((Screen.width-Screen.width* 0.25f)/2, Screen.height * 0.27f, Screen.width *0.25f,(Screen.width*0.25f)*27/187),youloseTexture);
				
				labels.fontSize = System.Convert.ToInt32(Screen.width*0.03f);	
				GUI.DrawTexture(new Rect(Screen.width * 0.27f,Screen.height * 0.385f, Screen.width * 0.07f, Screen.width * 0.07f*45f/57), scoreDisplay);
				GUI.Label(new Rect(Screen.width * 0.36f,Screen.height * 0.4f, Screen.width *0.1f, Screen.width * 0.1f), PlayerControl.score.ToString(), labels);
				
				// The rank comes from the Common component on the first child of "Player". The
				// total is read from the styleGui on the object named "graphics".
				int position = GameObject.Find("Player").transform.GetChild(0).GetComponent<Common>().position;
				string pos = position + "/" + GameObject.Find("graphics").GetComponent<styleGui>().totalOpp;
				labels.fontSize = System.Convert.ToInt32(Screen.width*0.03f);
				GUI.DrawTexture(new Rect(Screen.width * 0.56f,Screen.height * 0.38f, Screen.width * 0.08f, Screen.width * 0.08f*30f/57), positionDisplay);
				GUI.Label(new Rect(Screen.width * 0.66f,Screen.height * 0.4f, Screen.width *0.1f, Screen.width * 0.1f), pos, labels);

				
				// Menu button: store cash, reset level and score, restore volume, then load the
				// bike-selection scene.
				if(GUI.Button(menuPos, "",menuStyle))
				{
                    audio.PlayOneShot(clickSound);
                    if(!isBundlePurchased.Equals("true"))
                    {
                        
                    }
					PlayerControl.cash = PlayerControl.score;
					PlayerPrefs.SetInt("cash", PlayerControl.cash);	
					PlayerPrefs.Save();
							      PlayerPrefs.SetInt("KnockOutLevel", 1);
  							PlayerPrefs.SetInt("score", 0);            	         
                    bikeSelection.backToMode = true;
					if( PlayerPrefs.GetInt("SoundOff") == 0 )
						AudioListener.volume = 1;
					Application.LoadLevel("bikeSelectLevel 2");
                }
				// Retry reloads the current scene. Start there sets timeScale back to 1.
				if(GUI.Button(newGamePos,"", retryStyle))
				{
                    audio.PlayOneShot(clickSound);
                    if(!isBundlePurchased.Equals("true"))
                    {
                        
                    }
					PlayerControl.cash = PlayerControl.score;
					PlayerPrefs.SetInt("cash", PlayerControl.cash);	
					PlayerPrefs.Save();
				    PlayerPrefs.SetInt("KnockOutLevel", 1);
					PlayerPrefs.SetInt("score", 0);    
					if( PlayerPrefs.GetInt("SoundOff") == 0 )
						AudioListener.volume = 1;
        				Application.LoadLevel(Application.loadedLevel);
                }
         
			GUI.EndGroup();
			break;
		
		case "LevelComplete":
            // Keeps time frozen and mutes audio while the result dialog is up.
            showLevelcompleteAd = true;
			labels.normal.textColor = new Color(200f/255f,230f/255f,1,1);
			Time.timeScale = 0;
			if(!showad)
	        {
		        showad = true;
			AdsManager.ShowUnityAdmobHeyzAp();
	        }
			if(levelCompleteAdd)
			{
					if(!isBundlePurchased.Equals("true"))
					{
						
					}
					
						levelCompleteAdd = false;
			}
			
			
				if( PlayerPrefs.GetInt("SoundOff") == 0 )
					{
						AudioListener.volume = 0f;
						audio.enabled = false;
					}
						
			GUI.BeginGroup(grpRect);
			// Levels 1 to 4 show the lap-clear dialog with a Next button. Level 5 or above shows
			// the final dialog with only menu and restart.
			if(klevel <=4 )
			{
				Debug.Log("lap cleared called");

				

				
				GUI.DrawTexture (pauseDialoguePos, lapclearDialog);
                		
                
				GUI.DrawTexture(new Rect(Screen.width * 0.27f,Screen.height * 0.385f, Screen.width * 0.07f, Screen.width * 0.07f*45f/57), scoreDisplay);
				GUI.Label(new Rect(Screen.width * 0.36f,Screen.height * 0.4f, Screen.width *0.1f, Screen.width * 0.1f), PlayerControl.score.ToString(), labels);
				
				// position and pos were declared in the GameOver section. Switch sections share
				// one scope, so they are only assigned here.
				position = GameObject.Find("Player").transform.GetChild(0).GetComponent<Common>().position;
				pos = position + "/"+ totalOpp;
				labels.fontSize = System.Convert.ToInt32(Screen.width*0.03f);
				GUI.DrawTexture(new Rect(Screen.width * 0.56f,Screen.height * 0.38f, Screen.width * 0.08f, Screen.width * 0.08f*30f/57), positionDisplay);
				GUI.Label(new Rect(Screen.width * 0.66f,Screen.height * 0.4f, Screen.width *0.1f, Screen.width * 0.1f), pos, labels);
				
                		if (GUI.Button(pausemenuPos, "",menuStyle))
                		{
                    		audio.PlayOneShot(clickSound); 
                        			showLevelcompleteAd = false;
						if(!isBundlePurchased.Equals("true"))
						{
							
						}
					PlayerControl.cash = PlayerControl.score;
					PlayerPrefs.SetInt("cash", PlayerControl.cash);	
					PlayerPrefs.Save();
					PlayerPrefs.SetInt("score",0);
					// timeScale stays 0 through the load. The next scene's Start resets it.
					Time.timeScale = 0;
					PlayerPrefs.SetInt("KnockOutLevel", 1);
                    bikeSelection.backToMode = true;
					Application.LoadLevel("bikeSelectLevel 2");
					if( PlayerPrefs.GetInt("SoundOff") == 0 )
						AudioListener.volume = 1;

                }
                if (GUI.Button(pausenewGamePos, "",replayStyle))
                {
                    audio.PlayOneShot(clickSound);
                        		showLevelcompleteAd = false;
					PlayerControl.cash = PlayerControl.score;
					PlayerPrefs.SetInt("cash", PlayerControl.cash);	
					PlayerPrefs.Save();

					if(!isBundlePurchased.Equals("true"))
					{
						
					}
					PlayerPrefs.SetInt("KnockOutLevel", 1);
					PlayerPrefs.SetInt("score", 0);       
        				Application.LoadLevel(Application.loadedLevel);
					Time.timeScale = 1;
					if( PlayerPrefs.GetInt("SoundOff") == 0 )
					AudioListener.volume = 1;
                }
				
                // Next stores klevel+1 before the reload, so the new scene's Start reads it. Level
                // 3 becomes 4 with 3 opponents.
                if (GUI.Button(resumePos, "",nextStyle))
                {
                    audio.PlayOneShot(clickSound);
                        	if(!isBundlePurchased.Equals("true"))
							{
							 	
							}
                    		showLevelcompleteAd = false;
					PlayerControl.cash = PlayerControl.score;
					PlayerPrefs.SetInt("cash", PlayerControl.cash);	
					PlayerPrefs.Save();
					Time.timeScale = 0;
					Application.LoadLevel(Application.loadedLevel);

					PlayerPrefs.SetInt("KnockOutLevel", klevel + 1);
                    if( PlayerPrefs.GetInt("SoundOff") == 0 )
					AudioListener.volume = 1;
                }
			}
			else
			{
				GUI.DrawTexture(pauseDialoguePos,levelclearDialog);
				GUI.DrawTexture(new Rect(Screen.width * 0.27f,Screen.height * 0.55f, Screen.width * 0.07f, Screen.width * 0.07f*45f/57), scoreDisplay);
				GUI.Label(new Rect(Screen.width * 0.36f,Screen.height * 0.565f, Screen.width*0.1f, Screen.width * 0.1f), PlayerControl.score.ToString(), labels);
				
				position = GameObject.Find("Player").transform.GetChild(0).GetComponent<Common>().position;
				pos = position + "/" + totalOpp;

				labels.fontSize = System.Convert.ToInt32(Screen.width*0.03f);
				GUI.DrawTexture(new Rect(Screen.width * 0.56f,Screen.height * 0.54f, Screen.width * 0.1f, Screen.width * 0.1f*30f/57), positionDisplay);
				GUI.Label(new Rect(Screen.width * 0.68f,Screen.height * 0.565f, Screen.width *0.1f, Screen.width * 0.1f), pos, labels);
				Time.timeScale = 0;
                
				// The 1000-point bonus is added once per scene instance, on the first draw of the
				// final dialog.
				if (scoreOnce)
				{
					PlayerControl.score += 1000;
					scoreOnce = false;
				}
				
				// Saves a new high score whenever the score beats PlayerControl.high. That value
				// is not updated here, so the save repeats on each GUI event.
				if(PlayerControl.score > PlayerControl.high)
				{
					PlayerPrefs.SetInt("high",PlayerControl.score);
					PlayerPrefs.Save();
				}

				// Final-dialog menu and restart do the same as the lap-clear ones, but use the
				// lower rectangles.
				if (GUI.Button(levelclearMenu, "",menuStyle))
				{
                    audio.PlayOneShot(clickSound); 
                        		showLevelcompleteAd = false;
					if(!isBundlePurchased.Equals("true"))
					{
						
					}
					PlayerControl.cash = PlayerControl.score;
					PlayerPrefs.SetInt("cash", PlayerControl.cash);	
					PlayerPrefs.Save();
					PlayerPrefs.SetInt("score",0);
					Time.timeScale = 0;
					PlayerPrefs.SetInt("KnockOutLevel", 1);
                    bikeSelection.backToMode = true;
					Application.LoadLevel("bikeSelectLevel 2");
					if( PlayerPrefs.GetInt("SoundOff") == 0 )
						AudioListener.volume = 1;
                }
                if (GUI.Button(levelclearRestart, "",replayStyle))
                {
                    audio.PlayOneShot(clickSound);
                        		showLevelcompleteAd = false;
					PlayerControl.cash = PlayerControl.score;
					PlayerPrefs.SetInt("cash", PlayerControl.cash);	
					PlayerPrefs.Save();

					if(!isBundlePurchased.Equals("true"))
					{
						
					}
					PlayerPrefs.SetInt("KnockOutLevel", 1);
					PlayerPrefs.SetInt("score", 0);       
        				Application.LoadLevel(Application.loadedLevel);
					Time.timeScale = 1;
					if( PlayerPrefs.GetInt("SoundOff") == 0 )
					AudioListener.volume = 1;
				}
				
			}
			GUI.EndGroup();
			break;
		
		case "DoneVideo":
			
				
			
			// Static, so the continue option stays off in the reloaded scene.
			showContinue=false;
				
				
			// Saves the current cash and restarts the scene.
			PlayerPrefs.SetInt("cash", PlayerControl.cash);	
			Application.LoadLevel(Application.loadedLevel);
			break;
			
		default:
			gameMode ="Idle";
			break;
		}

	}
	
	void Update()
	{
		// video feedback reset
		if(videoUnavailable)
		{
		// Measures unscaled time since the last frame. onModuleFailed resets the baseline, so the
		// 1.5 s countdown starts when the failure arrives.
		deltaTime = Time.realtimeSinceStartup - _lastframetime;
        _lastframetime = Time.realtimeSinceStartup;
			adder+=deltaTime;
			if(adder>1.5f)
			{
				videoUnavailable = false;
				adder = 0.0f;
			}
		}
		
	Vector2 touch;
		// Touch positions have a bottom-left origin and GUI rects a top-left one, so y is flipped
		// before the Contains checks.
		foreach (Touch t in Input.touches) 
		{
			if (t.phase != TouchPhase.Ended &&  t.phase != TouchPhase.Canceled )
			{
				touch = new Vector2(t.position.x, Screen.height - t.position.y);
 			
 			// A button under an active touch grows from 20% to 22% width and moves 1% up and left,
 			// so it stays centred. Every touch rewrites all rects, so with several fingers the
 			// last touch processed decides.
 			if(resumePos.Contains(touch))
				{
					resumePos = new Rect(grpRect.width * 0.62f, grpRect.height * 0.49f, grpRect.width * 0.22f, grpRect.width * 0.22f * 75/275);
				}
				else
				{
					resumePos = new Rect(grpRect.width * 0.63f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75/275);
				}
			
			if(pausemenuPos.Contains(touch))
				{
					pausemenuPos = new Rect(grpRect.width * 0.39f, grpRect.height * 0.49f, grpRect.width * 0.22f, grpRect.width * 0.22f * 75/275);
				}
				else
				{
					pausemenuPos = new Rect(grpRect.width * 0.4f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75/275);
				}
			  
			
			
			
			
			
			if(levelclearMenu.Contains(touch))
				{
					levelclearMenu = new Rect(grpRect.width * 0.67f, grpRect.height * 0.64f, grpRect.width * 0.22f, grpRect.width * 0.22f * 75/275);
				}
				else
				{
					levelclearMenu = new Rect(grpRect.width * 0.68f, grpRect.height * 0.65f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75/275);
				}
			
			if(pausenewGamePos.Contains(touch))
				{
					pausenewGamePos = new Rect(grpRect.width * 0.16f, grpRect.height * 0.49f, grpRect.width * 0.22f, grpRect.width * 0.22f * 75/275);
				}
				else
				{
					pausenewGamePos = new Rect(grpRect.width * 0.17f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75/275);
				}
			
			
			// Continue grows only while showContinue is true.
			if(continueRect.Contains(touch) && showContinue)
			{
				continueRect = new Rect(Screen.width*0.48f,Screen.height*0.67f,Screen.width*0.37f,(Screen.width*0.37f)*69f/512);
			}
			else
			{
				continueRect = new Rect(Screen.width*0.49f,Screen.height*0.68f,Screen.width*0.35f,(Screen.width*0.35f)*69f/512);
			}
			
			
			if(levelclearRestart.Contains(touch))
				{
					levelclearRestart = new Rect(grpRect.width * 0.44f, grpRect.height * 0.64f, grpRect.width * 0.22f, grpRect.width * 0.22f * 75/275);
				}
				else
				{
					levelclearRestart = new Rect(grpRect.width * 0.45f, grpRect.height * 0.65f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75/275);
				}
			
			if(menuPos.Contains(touch))
				{
					menuPos = new Rect(grpRect.width * 0.54f, grpRect.height * 0.49f, grpRect.width * 0.22f, grpRect.width * 0.22f * 75/275);
				}
				else
				{
					menuPos = new Rect(grpRect.width * 0.55f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75/275);
				}
			
			if(newGamePos.Contains(touch))
				{
					newGamePos = new Rect(grpRect.width * 0.24f, grpRect.height * 0.49f, grpRect.width * 0.22f, grpRect.width * 0.22f * 75/275);
				}
				else
				{
					newGamePos = new Rect(grpRect.width * 0.25f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75/275);
				}
			
			if(pausePos.Contains(touch))
			{
				pausePos = new Rect(Screen.width * 0.86f, 9f, Screen.width * 0.12f, Screen.width * 0.12f);
			}
			else
			{
				pausePos = new Rect(Screen.width * 0.87f, 10f, Screen.width * 0.1f, Screen.width * 0.1f);
			}
			}
			else
			{
					// An ended or cancelled touch puts every dialog button back at its normal size
					// and place.
					pausenewGamePos = new Rect(grpRect.width * 0.17f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75/275);
				
			
			
			
			levelclearRestart = new Rect(grpRect.width * 0.45f, grpRect.height * 0.65f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75/275);
			
			
			 			levelclearMenu = new Rect(grpRect.width * 0.68f, grpRect.height* 0.65f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75/275);
			
			menuPos = new Rect(grpRect.width * 0.55f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75/275);
			
			newGamePos = new Rect(grpRect.width * 0.25f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75/275);
		resumePos = new Rect(grpRect.width * 0.63f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75/275);
		pausemenuPos = new Rect(grpRect.width * 0.4f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75/275);
			pausePos = new Rect(Screen.width * 0.87f, 10f, Screen.width * 0.1f, Screen.width * 0.1f);
			 continueRect = new Rect(Screen.width*0.49f,Screen.height*0.68f,Screen.width*0.35f,(Screen.width*0.35f)*69f/512);
			}
		}
		
		
	// With sound off, the AudioSource is paused again every frame.
	if( PlayerPrefs.GetInt("SoundOff") == 0 )
	{
	}
	else
	{
		audio.Pause();
	}
	// Escape toggles between Idle and Pause, but only while the player is alive and the race has
	// started. In other modes it only plays the click.
	if(!PlayerControl.isdead)
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			audio.PlayOneShot(clickSound);
			
			if(PlayerControl.startGame)
			{			
				if(gameMode=="Idle")
				{
					// Pausing by key stops time and mutes audio, like the on-screen pause button.
					Time.timeScale = 0;
					gameMode = "Pause";


					if(!isBundlePurchased.Equals("true"))
					{	
						if(pauseadd)
						{
							if(!isBundlePurchased.Equals("true"))
							{
							 	
							}
							pauseadd = false;
						}
					}
						if( PlayerPrefs.GetInt("SoundOff") == 0 )
						{
						AudioListener.volume = 0f;
						}
				}
				else if(gameMode.Equals("Pause"))
				{
					// Resuming by key restores Idle, time, volume and pauseadd.
					showPauseAd = false;
					gameMode = "Idle";
					Time.timeScale = 1;
					
										if( PlayerPrefs.GetInt("SoundOff") == 0 )
					AudioListener.volume = 1;

					
					if(!isBundlePurchased.Equals("true"))
					{
						
					}
					pauseadd = true;	
				}
			}
		}
	}
	}
	/// <summary>
	/// Returns the smaller screen dimension divided by Ratio, using integer division. At 1280x720 a
	/// Ratio of 20 gives 36. A Ratio of 0 throws.
	/// </summary>
	int GetFontSize(int Ratio)
	{
		return Mathf.Min(Screen.width, Screen.height) /Ratio;
	}
		
	/// <summary>
	/// Scheduled by OnGUI two seconds after death. It mutes all audio and switches to the game-over
	/// dialog.
	/// </summary>
	void gameoverstatus()
    {
		AudioListener.volume = 0;
 
		gameMode = "GameOver";
		Time.timeScale =  0;
    }
	
	void gameOverVideo()
	{
    }
	
	/// <summary>
	/// A fully watched video leads to DoneVideo, which reloads the scene. Otherwise the game-over
	/// dialog returns.
	/// </summary>
	void onMediaFinished( bool viewCompleted )
	{
		if( viewCompleted )
		{
			gameMode="DoneVideo";
		}
		else
			gameMode="GameOver";
	}

	/// <summary>
	/// Load, close and cache callbacks only log.
	/// </summary>
	private void onModuleLoaded(string placement)
	{
		print("Ad successfully loaded");
	}

	private void onModuleClosed(string placement)
	{
		print("Ad closed by user");
	}

	/// <summary>
	/// A caching failure only logs. A load failure shows the video-unavailable message and restarts
	/// its timing baseline.
	/// </summary>
	private void onModuleFailed(string placement, string error, bool cached)
	{
		if(cached)
			print("Ad failed to cache");
		else
		{
			_lastframetime = Time.realtimeSinceStartup;
			videoUnavailable = true;
			print("Ad failed to load");
		}
	}

	private void onModuleCached(string placement)
	{
		print("Ad successfully cached");
	}
}
