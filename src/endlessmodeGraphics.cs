/*
 * Draws the riding HUD and the pause, game-over and post-video screens for two endless riding
 * scenes with Unity's immediate-mode GUI. A string state machine in the static gameMode ("Idle",
 * "Pause", "GameOver", "DoneVideo") drives it. Start reads PlayerPrefs, picks levelID from the
 * scene name and lays out the button rects from the screen size. OnGUI then pulls static score,
 * distance, stamina and death state from endlessmodeControl or endlessTallguyControl by scene
 * name, and sets Time.timeScale and AudioListener.volume as the state changes. Update enlarges
 * touched buttons, toggles pause on Escape and times out the "Video not available!" notice;
 * gameoverstatus and onMediaFinished switch gameMode from outside OnGUI.
 */
using UnityEngine;

public class endlessmodeGraphics: MonoBehaviour
{

	public Transform player;
	private Rect levelclearMenu;
	private Rect levelclearRestart;


	public GUIStyle labels;

	public GUIStyle pauseStyle;
	
	public GUIStyle nextStyle;

	public GUIStyle resumeStyle;

	public GUIStyle newGameStyle;

	public GUIStyle menuStyle = new GUIStyle ();

	public GUIStyle retryStyle;

	public GUIStyle replayStyle;

	public GUIStyle continueStyle;

	public GUIStyle okStyle;

	public GUIStyle NothanksStyle;
	
	public Texture watchVideo;
	public Texture continuedialog;

	
	public AudioClip clickSound;

	/// <summary>
	/// Lets the game-over branch raise its scene flag at most once per scene load; Start sets it
	/// true and the GameOver case clears it.
	/// </summary>
	private bool showOnce;
	public Texture2D scoreDisplay;
	public Texture2D positionDisplay;
	public Texture2D checkPointDisplay;
	/// <summary>
	/// Guards AdsManager.ShowUnityAdmobHeyzAp so it is requested once per entry into Pause or
	/// GameOver instead of every OnGUI call; resuming by button or Escape clears it.
	/// </summary>
	private bool showad;
	public Texture2D pauseDialogue;
	public Texture2D filledCircle1;
	public Texture2D overDialogue;
	public Texture2D scoreTexture;
	public Texture2D distanceTexture;
	public Texture2D timerTexture;
	bool gp_pauseAD = true;
	bool pauseadd;
	Rect dpGrp;
	public Texture timeovertexture, gameovertexture;
	public static Rect pausePos;
	Rect pausePosBtn;
	Rect grpRect;
	Rect pauseDialoguePos;
	Rect resumePos;
	Rect menuPos;
	Rect pausenewGamePos;
	Rect pausemenuPos;
	Rect newGamePos;
	float w,h;
	/// <summary>
	/// Static state read by OnGUI's switch each call; any value outside the four handled cases is
	/// turned back into "Idle" by the default branch.
	/// </summary>
	public static string gameMode;
	string textTime;
	/// <summary>
	/// These statics outlive scene reloads; DoneVideo clears the one continue flag matching the
	/// current levelID and levels pair.
	/// </summary>
	public static bool gameoverbool=true;
	public static bool tallguygameover=true;
	public static bool showContinueEndless=true;
	public static bool showContinueTimetrail=true;
	public static bool showContinueEndlessHeavy=true;
	public static bool showContinueTimetrailHeavy=true;
	
	static int secs;
	static int mins;
	/// <summary>
	/// Copied from PlayerPrefs "levels" in Start: 0 shows distance on the game-over screen, 1 adds
	/// the countdown timer to the HUD and shows checkpoints instead.
	/// </summary>
	int levels;
	int distance;
	bool showBanner=false;
	
	public Texture2D staminaBar;


	bool showPauseAd=false,showGameoverAd=false,showLevelcompleteAd=false;

	/// <summary>
	/// Number of filled circles the HUD draws, from three down to one; Start and DoneVideo reset it
	/// to 3.
	/// </summary>
	public int chances;
	
	bool gameoverCounterOnce;
	/// <summary>
	/// Static, so it keeps counting across scene reloads; gameoverCounterOnce limits it to one
	/// increment per scene load.
	/// </summary>
	public static int counterGameOver;

	/// <summary>
	/// PlayerPrefs "show": 1 enables every control, 0 gates the pause and resume buttons, and the
	/// pause menu button writes 2.
	/// </summary>
	int showTutorial;
	int staminaCounter;
	Rect continueRect;

	public Texture clockBG;
	public Texture clockFG;
	private float clockFGMaxWidth;
	private float currentHealth;
	private int btnHealthX;
	private int btnHealthY;
	private int btnHealthWidth;
	private int btnHealthHeight;
	private float newBarWidth;

	/// <summary>
	/// MAX_HEALTH is the current stamina level that scales the bar against INITIAL_HEALTH; both are
	/// static and shared with whatever else sets them.
	/// </summary>
	public static float MAX_HEALTH;   
	public static int INITIAL_HEALTH;

	bool showContinue;
	/// <summary>
	/// 0 for endlessMode and 1 for heavybikeGame, but only assigned when the bundle is not
	/// purchased, so with the bundle it keeps its default 0.
	/// </summary>
	int levelID;
	string isBundlePurchased;

	bool started;
	bool death;
	bool emptyStamina;

	/// <summary>
	/// While true, OnGUI shows the notice and Update adds real elapsed time into adder until it
	/// passes 1.5 seconds.
	/// </summary>
	bool videoUnavailable;
	float adder;
	bool resize;

	void Start ()
	{
		bikeSelection.adsShow = true;

		isBundlePurchased = PlayerPrefs.GetString ("bundlePurchase");

		// Any stored value other than exactly "true" counts as not purchased.
		if (!isBundlePurchased.Equals ("true")) 
		{
			if (Application.loadedLevelName.Equals ("endlessMode")) 
			{
				levelID = 0;
			} else if (Application.loadedLevelName.Equals ("heavybikeGame")) 
			{
				levelID = 1;
			}

		}


		clockFGMaxWidth = clockFG.width;
		showContinue = false;
		// Health bar sizes come from screen height only; at 720 pixels high the width is 324, the
		// height 324 × 65 / 320 = 65.8 truncated to 65, X is 818 and Y is 21.
		btnHealthWidth = (int)(Screen.height * (0.45f));
		btnHealthHeight = (int)(Screen.height * (0.45f) * 65f / 320f);
		btnHealthX = (int)(Screen.height * 1.1365f);
		btnHealthY = (int)(Screen.height * 0.03f);
		currentHealth = 102;

		// Continue button is 35% of screen width, with its height keeping the 512:69 aspect of its
		// art.
		continueRect = new Rect (Screen.width * 0.49f, Screen.height * 0.68f, Screen.width * 0.35f, Screen.width * 0.35f * 69f / 512f);

		showTutorial = PlayerPrefs.GetInt ("show");
		
		// The game-over Retry button reloads this scene without restoring timeScale, so this reset
		// is what unfreezes the reloaded scene.
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
		gameMode = "Idle";
		showOnce = true;
		gameoverCounterOnce = true;
		chances = 3;
        showBanner = true;
        levels = PlayerPrefs.GetInt("levels");
		showPauseAd = false;
		showGameoverAd = false;
		showLevelcompleteAd = false;	
		pauseadd = true;

		// Sound preference is 0 for on; with sound off the source is paused and disabled and the
		// global listener is muted below.
		if (PlayerPrefs.GetInt ("SoundOff") == 0) {
			this.audio.playOnAwake = true;	
		} else {
			this.audio.Pause ();
		}

		if (PlayerPrefs.GetInt ("SoundOff") == 0) {
			GetComponent<AudioSource> ().enabled = true;
		} else {

			GetComponent<AudioSource> ().enabled = false;
		}

		w = Screen.width;
		h = Screen.height;
		
		// At 1280×720 this is 720 / 24 = 30 points.
		labels.fontSize = GetFontSize (24);

		dpGrp = new Rect (w * 0.02f, h * 0.02f, w * 0.50f, w * 0.50f);
		pausePos = new Rect (Screen.width * 0.78f, 10, Screen.width * 0.1f, Screen.width * 0.1f);
		pausePosBtn= new Rect (Screen.width * 0.93f, Screen.height*0.04f, Screen.width * 0.05f, Screen.width * 0.05f);
		grpRect = new Rect (0, 0, w, h);
		// Centred dialog 80% of screen wide with the 512:226 aspect; at 1280×720 it is 1024×452
		// placed at x 128, y (720 − 452) / 2 = 134.
		pauseDialoguePos = new Rect ((Screen.width - Screen.width * 0.8f) / 2, (Screen.height - Screen.width * 0.8f * 226f / 512f) / 2, Screen.width * 0.8f, Screen.width * 0.8f * 226f / 512f);

        // Every dialog button is 20% of screen width with a 275:75 aspect, so at 1280 wide each is
        // 256×69.8; only the X fraction differs, and Update rebuilds the same rects when touches
        // end.
        resumePos = new Rect(grpRect.width * 0.63f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
        pausenewGamePos = new Rect(grpRect.width * 0.17f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
        pausemenuPos = new Rect(grpRect.width * 0.40f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
        menuPos = new Rect(grpRect.width * 0.55f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
        newGamePos = new Rect(grpRect.width * 0.25f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);

		levelclearRestart = new Rect (grpRect.width * 0.45f, grpRect.height * 0.65f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
		levelclearMenu = new Rect (grpRect.width * 0.68f, grpRect.height * 0.65f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);

		if (PlayerPrefs.GetInt ("SoundOff") == 0) {
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}

		// Seeds the real-time clock so the first notice timing in Update does not include time
		// spent loading the scene.
		_lastframetime = Time.realtimeSinceStartup;
		
	
	}


	/// <summary>
	/// Real-time frame delta, measured with realtimeSinceStartup because timeScale is 0 while the
	/// pause or game-over screen shows the notice.
	/// </summary>
	public static float deltaTime;
	static float _lastframetime;
	
	void  OnGUI ()
	{



		// Drawn before the switch so the notice appears over whichever screen is active.
		if (videoUnavailable) {
			GUI.depth = 1;
			labels.fontSize = System.Convert.ToInt32 (Screen.width * 0.05f);
			GUI.Label (new Rect (Screen.width * 0.30f, Screen.height * 0.1f, Screen.width * 1.5f, Screen.width * 0.7f * 104f / 402f),"Video not available!",labels);
			
		
		}


		switch (gameMode) {
		case "Idle":
			gp_pauseAD = true;

			// Copies the run state from the controller of the loaded scene; under any other scene
			// name the values from the last frame stay.
			if (Application.loadedLevelName.Equals ("endlessMode")) {
				started=endlessmodeControl.startGame;
				death=endlessmodeControl.isdead;
				emptyStamina=endlessmodeControl.emptyStamina;
				
			}
			if (Application.loadedLevelName.Equals ("heavybikeGame")) {
				started=endlessTallguyControl.startGame;
				death=endlessTallguyControl.isdead;
				emptyStamina=endlessTallguyControl.emptyStamina;
			}
			
			// The HUD and pause button appear only once the run has started and the rider is
			// alive.
			if (!death && started) {
				
				// A stamina refill costs 1000 points and only happens when the counter is exactly
				// 0; a score of 1450 drops to 450 and the counter and MAX_HEALTH return to
				// INITIAL_HEALTH. emptyStamina is cleared either way, so a failed check is not
				// retried until the controller raises it again.
				if (emptyStamina) {

					if (Application.loadedLevelName.Equals ("endlessMode")) {
						
						endlessmodeControl.emptyStamina=false;
						if (endlessmodeControl.score >= 1000 && endlessmodeControl.staminaBarCounter == 0) {
							Time.timeScale = 1;
							endlessmodeControl.staminaBarCounter = INITIAL_HEALTH;
							MAX_HEALTH = INITIAL_HEALTH;
							endlessmodeControl.score -= 1000;
							staminaBar = (Texture2D)Resources.Load ("staminabr-Green_BG");
						} 
						
					}
					
					if (Application.loadedLevelName.Equals ("heavybikeGame")) {
						
						endlessTallguyControl.emptyStamina=false;
						if (endlessTallguyControl.score >= 1000 && endlessTallguyControl.staminaBarCounter == 0) {
							Time.timeScale = 1;
							endlessTallguyControl.staminaBarCounter = INITIAL_HEALTH;
							MAX_HEALTH = INITIAL_HEALTH;
							endlessTallguyControl.score -= 1000;
							staminaBar = (Texture2D)Resources.Load ("staminabr-Green_BG");
						}
						
					}
					
				}
				
				// At full stamina the bar is btnHealthWidth / 1.39 long (233 for a width of 324);
				// otherwise it shrinks in proportion, so half of INITIAL_HEALTH gives about 116.5.
				if(MAX_HEALTH == INITIAL_HEALTH) {

					newBarWidth = btnHealthWidth/1.39f;
				} else {
					currentHealth = MAX_HEALTH;
					newBarWidth = currentHealth / INITIAL_HEALTH * btnHealthWidth / 1.39f;				
				}
				
				// Width and height are swapped here so the frame stands upright on the left edge.
				GUI.DrawTexture (new Rect (Screen.width * 0.01f, Screen.height * 0.27f, btnHealthHeight, btnHealthWidth), staminaBar);
				if (MAX_HEALTH > 0) {
					// Both sizes are negative, the width being −0.4 × btnHealthHeight (−26 for
					// 65), so the rect extends left and up from its anchor near the bottom of the
					// frame and a smaller newBarWidth shortens it toward that anchor.
					GUI.DrawTexture (new Rect (Screen.width * 0.043f , Screen.height * 0.645f, btnHealthHeight-btnHealthHeight*1.400f, -newBarWidth), clockFG);
				}
				GUI.BeginGroup (new Rect (0, 0, Screen.width, Screen.height));
				// Circles are stacked from top to bottom as chances fall, so 2 chances draws the
				// two at 0.23 and 0.15 of screen height.
				if (chances >= 3) {
					GUI.DrawTexture (new Rect (Screen.width - Screen.width * 0.06f, Screen.height * 0.31f, Screen.width * 0.04f * 41f / 55f, Screen.width * 0.04f), filledCircle1);
				}
				if (chances >= 2) {
					GUI.DrawTexture (new Rect (Screen.width - Screen.width * 0.06f, Screen.height * 0.23f, Screen.width * 0.04f * 41f / 55f, Screen.width * 0.04f), filledCircle1);
				}
				if (chances >= 1) {
					GUI.DrawTexture (new Rect (Screen.width - Screen.width * 0.06f, Screen.height * 0.15f, Screen.width * 0.04f * 41f / 55f, Screen.width * 0.04f), filledCircle1);
				}
				GUI.DrawTexture (new Rect (Screen.width * 0.00f, Screen.height * 0.03f, Screen.width * 0.15f, Screen.width * 0.15f * 55f / 215f), scoreTexture);
				GUI.DrawTexture (new Rect (Screen.width * 0.00f, Screen.height * 0.11f, Screen.width * 0.15f, Screen.width * 0.15f * 55f / 215f), distanceTexture);

				labels.fontSize = System.Convert.ToInt32 (Screen.width * 0.022f);
				string scoreString = null;
				if (Application.loadedLevelName.Equals ("heavybikeGame")) {
					distance = (int)endlessTallguyControl.distance;
						scoreString = endlessTallguyControl.score.ToString ();
					
					if (levels == 1) {
						
						GUI.DrawTexture (new Rect (Screen.width * 0.00f, Screen.height * 0.19f, Screen.width * 0.15f, Screen.width * 0.15f * 55f / 215f), timerTexture);
						// The timer lives on the rider object, found by name each frame; 125.7
						// seconds truncates to 125, giving 2 minutes and 5 seconds shown as "02 :
						// 05".
						float timer = GameObject.Find ("Player").GetComponent<trackEndless> ().timer;
						secs = (int)timer % 60; 
						mins = ((int)timer) / 60;
						textTime = string.Format ("{0:00} : {1:00}", mins, secs);
						GUI.Label (new Rect (Screen.width * 0.02f , Screen.height*0.205f, Screen.width * 0.05f, Screen.width * 0.05f), textTime, labels);
						
					}
				} else
					if (Application.loadedLevelName.Equals ("endlessMode")) {
						distance = (int)endlessmodeControl.distance;
							scoreString = endlessmodeControl.score.ToString ();
						
						if (levels == 1) {
							
							GUI.DrawTexture (new Rect (Screen.width * 0.00f, Screen.height * 0.19f , Screen.width * 0.15f, Screen.width * 0.15f * 55f / 215f), timerTexture);
							float timer = GameObject.Find ("Fatguy-on-harley_animated-FBX 1").GetComponent<trackEndless> ().timer;
							secs = (int)timer % 60; 
							mins = ((int)timer) / 60;
							textTime = string.Format ("{0:00} : {1:00}", mins, secs);
							GUI.Label (new Rect (Screen.width * 0.02f , Screen.height*0.205f, Screen.width * 0.05f, Screen.width * 0.05f), textTime, labels);
						}
					}
				
				string textDist = distance.ToString ();
				
				GUI.Label (new Rect (Screen.width * 0.02f, Screen.height*0.125f, Screen.width * 0.05f, Screen.width * 0.05f), textDist, labels);
				
				GUI.Label (new Rect (Screen.width * 0.02f, Screen.height*0.045f, Screen.width * 0.05f, Screen.width * 0.05f), scoreString, labels);
				GUI.EndGroup ();
				// In tutorial mode on the heavy bike scene, the pause button is only usable while
				// the rider's tilt equals 14.
				if (showTutorial == 1) {
					GUI.enabled = true;
				} else if (showTutorial == 0 && levelID == 1) {
					if(GameObject.Find("Player").transform.root.GetComponent<translate> ().tilt==14) {
						GUI.enabled = true;
					}else if(GameObject.Find("Player").transform.root.GetComponent<translate> ().tilt!=14) {
						GUI.enabled = false;
					}
				}
				// Pausing freezes time, stops traffic through TrafficManager.gameStatus and mutes
				// the listener when sound is on; in tutorial mode it also sets tilt to 16.
				if (GUI.Button (pausePosBtn, string.Empty, pauseStyle)) {
					if (showTutorial == 0) {
						GameObject.Find("Player").transform.root.GetComponent<translate> ().tilt = 16;
					}
					audio.PlayOneShot (clickSound);
					if (pauseadd) {
						pauseadd = false;
					}
					
					Time.timeScale = 0;
					gameMode = "Pause";
					
					
					TrafficManager.gameStatus = false;
					
					if (PlayerPrefs.GetInt ("SoundOff") == 0) {
						AudioListener.volume = 0;
					}
				}
			}
			break;
		// Reasserts a frozen timeScale on every OnGUI call while paused.
		case "Pause":{
			GUI.depth = 1;
			Time.timeScale = 0;
			if(!showad)
			{
				showad=true;
				AdsManager.ShowUnityAdmobHeyzAp();
			}
			showPauseAd = true;

			if (gp_pauseAD) {
				gp_pauseAD = false;
			}
			
			GUI.BeginGroup (grpRect); {
				GUI.DrawTexture (pauseDialoguePos, pauseDialogue);  

				// Leaving to the menu banks the current score as cash and saves it before
				// switching to the bike selection scene; timeScale is restored after the load call
				// because it returns and the rest of the handler still runs.
				if (GUI.Button (pausemenuPos, string.Empty, menuStyle)) {

					print ("Hello");
					audio.PlayOneShot (clickSound);
					TrafficManager.gameStatus = true;
					
					if (Application.loadedLevelName.Equals ("heavybikeGame")) {
						
						endlessTallguyControl.cash = endlessTallguyControl.score;
						PlayerPrefs.SetInt ("cash", endlessTallguyControl.cash);
						PlayerPrefs.Save ();
					} else if (Application.loadedLevelName.Equals ("endlessMode")) {
						
							endlessmodeControl.cash = endlessmodeControl.score;
						PlayerPrefs.SetInt ("cash", endlessmodeControl.cash);
						PlayerPrefs.Save ();
					}
					// Ends the tutorial: the next load reads "show" as 2, and cash is zeroed after
					// the save above.
					if (showTutorial == 0) {
						PlayerPrefs.SetInt ("show", 2);
						PlayerPrefs.SetInt ("cash", 0);
					}
					showPauseAd = false;
					pauseadd = true;
					
					
					PlayerPrefs.SetInt ("KnockOutLevel", 1);
					PlayerPrefs.SetInt ("score", 0);
					bikeSelection.backToMode = true;
					Application.LoadLevel ("bikeSelectLevel 2");
					Time.timeScale = 1;

					if ( PlayerPrefs.GetInt ("SoundOff") == 0) {
						AudioListener.volume = 1;
					}
				}
				
				// The resume button is disabled during the tutorial and enabled otherwise.
				if (showTutorial == 0) {
					GUI.enabled = false;
				} else if (showTutorial == 1) {
					GUI.enabled = true;
				}
				// Resuming undoes the pause: traffic restarts, time runs again, the ad guard
				// resets and the listener is unmuted when sound is on.
				if (GUI.Button (resumePos, string.Empty, resumeStyle)) {
				
					audio.PlayOneShot (clickSound);
					TrafficManager.gameStatus = true;
					
					showad=false;
					gameMode = "Idle";
					gp_pauseAD = true;
					
					
					Time.timeScale = 1;
					pauseadd = true;
					showPauseAd = false;


					if (PlayerPrefs.GetInt ("SoundOff") == 0) {
						AudioListener.volume = 1;
					}


				}
				
				// New game banks score as cash like the menu button, then reloads the current
				// scene by index and resets score and KnockOutLevel.
				if (GUI.Button (pausenewGamePos, string.Empty, newGameStyle)) {

					audio.PlayOneShot (clickSound);
					TrafficManager.gameStatus = true;

					pauseadd = true;
					showPauseAd = false;
					
					if (Application.loadedLevelName.Equals ("heavybikeGame")) {
						
						endlessTallguyControl.cash = endlessTallguyControl.score;
						
						PlayerPrefs.SetInt ("cash", endlessTallguyControl.cash);
						PlayerPrefs.Save ();

					} else if (Application.loadedLevelName.Equals ("endlessMode")) {

						endlessmodeControl.cash = endlessmodeControl.score;

						PlayerPrefs.SetInt ("cash", endlessmodeControl.cash);
						PlayerPrefs.Save ();

					}
					
					Application.LoadLevel (Application.loadedLevel);
					
					PlayerPrefs.SetInt ("score", 0);
					PlayerPrefs.SetInt ("KnockOutLevel", 1);
					Time.timeScale = 1;
					if ( PlayerPrefs.GetInt ("SoundOff") == 0) {
						AudioListener.volume = 1;
					}
				}
			}
			GUI.EndGroup ();
						
					}
			break;
		// Game-over freezes time every call, requests an ad once, and draws the result dialog at
		// depth 0.
		case "GameOver":{
			
			GUI.depth = 0;
			showGameoverAd = true; 
			labels.normal.textColor = new Color (0.7843137f, 0.9019608f, 1);


			Time.timeScale = 0;

			if(!showad)
			{
				showad=true;
				AdsManager.ShowUnityAdmobHeyzAp();
			}

			if (gp_pauseAD) {
				gp_pauseAD = false;
			}
			
				if (showBanner && !isBundlePurchased.Equals ("true")) {
					showBanner = false;
				}
			
				if (Application.loadedLevelName.Equals ("heavybikeGame")) {

					// The counter increments once per scene load, so the scene flag is raised on
					// game overs 1, 4, 7 and so on (counter % 3 == 1), and the following check
					// clears it again on the same call unless the bundle is purchased.
					if (gameoverCounterOnce) {
						counterGameOver++;
						gameoverCounterOnce = false;
					}
					if (counterGameOver % 3 == 1) {
						if (showOnce) {
							tallguygameover = true;
							showOnce = false;
						}
					}
					if (tallguygameover && !isBundlePurchased.Equals ("true")) {
						tallguygameover = false;
					}
				} else
					if (Application.loadedLevelName.Equals ("endlessMode")) {
						
						if (gameoverCounterOnce) {
							counterGameOver++;
							gameoverCounterOnce = false;
						}

						if (counterGameOver % 3 == 1) {
							if (showOnce) {
								gameoverbool = true;
								showOnce = false;
							}
						}

						if (gameoverbool && !isBundlePurchased.Equals ("true")) {
							gameoverbool = false;
						}
						
					}
			
			// With sound on, this object's music source is switched off on the game-over screen;
			// DoneVideo re-enables it.
			if (PlayerPrefs.GetInt ("SoundOff") == 0) {
				GetComponent<AudioSource> ().enabled = false;
			}
			
			GUI.BeginGroup (grpRect);
			
			GUI.DrawTexture (pauseDialoguePos, overDialogue);
			string scoreString = null;
			if (Application.loadedLevelName.Equals ("heavybikeGame")) {
				scoreString = endlessTallguyControl.score.ToString ();
			} else if (Application.loadedLevelName.Equals ("endlessMode")) {
				scoreString = endlessmodeControl.score.ToString ();
			}
			
			if (levels == 1) {

				// In timed mode a timer at or below zero means time ran out and shows the
				// time-over art; any positive value shows the normal game-over art.
				if (GameObject.FindGameObjectWithTag ("Player").GetComponent<trackEndless> ().timer <= 0f) {
					GUI.DrawTexture (new Rect ((Screen.width - Screen.width * 0.25f) / 2, Screen.height * 0.27f, Screen.width * 0.25f, Screen.width * 0.25f * 27f / 187f), timeovertexture);
				}

				if (GameObject.FindGameObjectWithTag ("Player").GetComponent<trackEndless> ().timer > 0f) {
					GUI.DrawTexture (new Rect ((Screen.width - Screen.width * 0.35f) / 2, Screen.height * 0.22f, Screen.width * 0.4f, Screen.width * 0.4f * 59f / 365f), gameovertexture);
				}

			}else if(levels == 0){
				GUI.DrawTexture (new Rect ((Screen.width - Screen.width * 0.35f) / 2, Screen.height * 0.22f, Screen.width * 0.35f, Screen.width * 0.35f * 59f / 365f), gameovertexture);
			}

			labels.fontSize = System.Convert.ToInt32 (Screen.width * 0.03f);

			GUI.DrawTexture (new Rect (Screen.width * 0.27f, Screen.height * 0.385f, Screen.width * 0.07f, Screen.width * 0.07f * 45f / 57f), scoreDisplay);
			GUI.Label (new Rect (Screen.width * 0.36f, Screen.height * 0.4f, Screen.width * 0.1f, Screen.width * 0.1f), scoreString, labels);


			labels.fontSize = System.Convert.ToInt32 (Screen.width * 0.03f);

			// Distance is the value last copied by the HUD, since it is not refreshed while
			// game-over is shown.
			if(levels == 0){
				GUI.DrawTexture (new Rect (Screen.width * 0.56f, Screen.height * 0.37f, Screen.width * 0.08f, Screen.width * 0.08f * 45f / 57f), positionDisplay);
				GUI.Label (new Rect (Screen.width * 0.635f, Screen.height * 0.4f, Screen.width * 0.1f, Screen.width * 0.1f), distance.ToString (), labels);
			}
			
			if(levels == 1){
				GUI.DrawTexture (new Rect (Screen.width * 0.56f, Screen.height * 0.37f, Screen.width * 0.07f, Screen.width * 0.07f * 45f / 57f), checkPointDisplay);
				GUI.Label (new Rect (Screen.width * 0.64f, Screen.height * 0.4f, Screen.width * 0.1f, Screen.width * 0.1f), trackEndless.checkPoints.ToString (), labels);
			}
			
			// Menu from game-over banks score as cash and saves, marks the return to the mode
			// screen, then loads the bike selection scene.
			if(GUI.Button(menuPos, string.Empty, menuStyle)){
				
				audio.PlayOneShot(clickSound);
				showGameoverAd = false;
				
				if(Application.loadedLevelName.Equals("heavybikeGame"))
				{
					
					endlessTallguyControl.cash = endlessTallguyControl.score;
					PlayerPrefs.SetInt("cash",endlessTallguyControl.cash);
					PlayerPrefs.Save();
					
				}
				else if(Application.loadedLevelName.Equals("endlessMode"))
				{
					
					endlessmodeControl.cash = endlessmodeControl.score;
					
					PlayerPrefs.SetInt("cash",endlessmodeControl.cash);
					PlayerPrefs.Save();

				}

				PlayerPrefs.SetInt("KnockOutLevel",1);	
				PlayerPrefs.SetInt("score" , 0);
				bikeSelection.backToMode = true;
				Application.LoadLevel("bikeSelectLevel 2");
				if (PlayerPrefs.GetInt ("SoundOff") == 0) {
					AudioListener.volume = 1;
				}
			}//Retry
			// Retry banks score the same way and reloads the current scene; timeScale stays at 0
			// here and Start resets it.
			if(GUI.Button(newGamePos, string.Empty, retryStyle)){
				
				audio.PlayOneShot(clickSound);
				showGameoverAd = false;
				
				if(Application.loadedLevelName.Equals("heavybikeGame"))
				{
					
					endlessTallguyControl.cash = endlessTallguyControl.score;
					PlayerPrefs.SetInt("cash",endlessTallguyControl.cash);
					PlayerPrefs.Save();
					
				}
				else if(Application.loadedLevelName.Equals("endlessMode"))
				{
					
					endlessmodeControl.cash = endlessmodeControl.score;

					PlayerPrefs.SetInt("cash",endlessmodeControl.cash);
					PlayerPrefs.Save();
					
				}
				PlayerPrefs.SetInt("KnockOutLevel",1);	
				PlayerPrefs.SetInt("score" , 0);
				Application.LoadLevel(Application.loadedLevel);
				if (PlayerPrefs.GetInt ("SoundOff") == 0) {
					AudioListener.volume = 1;
				}
			}
			
			GUI.EndGroup ();
	
				
			}
			break;
		// Runs for a single OnGUI call after a completed video, then hands back to Idle with time
		// running, three chances and full stamina.
		case "DoneVideo":
			showContinue = false;
			// Clears the continue flag for the current scene and mode; for example levelID 1 with
			// levels 0 clears showContinueEndlessHeavy.
			if (levelID == 0) {
				if (levels == 0) {
					showContinueEndless = false;
				} else if (levels == 1) {
					showContinueTimetrail = false;
				}
			} else if (levelID == 1) {
				if (levels == 0) {
					showContinueEndlessHeavy = false;
				} else if (levels == 1) {
					showContinueTimetrailHeavy = false;
				}
			}
			
			gameMode = "Idle";
			Time.timeScale = 1;
			chances = 3;
			MAX_HEALTH = INITIAL_HEALTH;
			// Points the camera back at the player and sets continueGame on the matching
			// controller and on opponentMovement so the run resumes.
			if (levelID == 1) {
				GameObject.Find ("Main Camera").GetComponent<MotorCamera> ().target = player;
				GameObject.Find ("Main Camera").GetComponent<MotorCamera> ().player = player;
				player.GetComponent<endlessTallguyControl> ().continueGame = true;
			} else if (levelID == 0) {
				player.GetComponent<endlessmodeControl> ().continueGame = true;
				GameObject.Find ("Main Camera").GetComponent<MotorCamera> ().target = player;
				GameObject.Find ("Main Camera").GetComponent<MotorCamera> ().player = player;
			}
			player.GetComponent<opponentMovement> ().continueGame = true;
			
			if (PlayerPrefs.GetInt ("SoundOff") == 0) {
				AudioListener.volume = 1;	
				GetComponent<AudioSource> ().enabled = true;
			}
			
			break;
		default:
			gameMode = "Idle";
			break;
		}
	
	}
	
	void Update ()
	{

		// Counts real time because timeScale may be 0; after more than 1.5 seconds the notice
		// hides and the accumulator resets.
		if (videoUnavailable) {
			deltaTime = Time.realtimeSinceStartup - _lastframetime;
			_lastframetime = Time.realtimeSinceStartup;
			
			adder += deltaTime;
			if (adder > 1.5f) {
				videoUnavailable = false;
				adder = 0;
			}
		}



		// Each active touch is flipped into GUI coordinates (origin at top left), and any button
		// under it grows from 20% to 22% width and shifts 1% left and up; at 1280×720 resume goes
		// from 256 wide at (806, 360) to 282 wide at (794, 353).
		foreach (Touch t in Input.touches) {
			if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled) {
				
				// Screen touch Y counts from the bottom while GUI rects count from the top, hence
				// the subtraction.
				Vector2 touchPos = new Vector2(t.position.x,Screen.height - t.position.y);
				
				if (resumePos.Contains (touchPos)) {
					resumePos = new Rect (grpRect.width * 0.62f, grpRect.height * 0.49f, grpRect.width * 0.22f, grpRect.width * 0.22f * 75f / 275f);
				} else {
					resumePos = new Rect (grpRect.width * 0.63f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
				}
				
				// The continue button only enlarges while showContinue is set.
				if (continueRect.Contains (touchPos) && showContinue) {
					continueRect = new Rect (Screen.width * 0.48f, Screen.height * 0.67f, Screen.width * 0.37f, Screen.width * 0.37f * 69f / 512f);
				} else {
					continueRect = new Rect (Screen.width * 0.49f, Screen.height * 0.68f, Screen.width * 0.35f, Screen.width * 0.35f * 69f / 512f);
				}
				
				if (pausemenuPos.Contains (touchPos)) {
					pausemenuPos = new Rect (grpRect.width*0.39f, grpRect.height*0.49f, grpRect.width*0.22f,grpRect.width*0.22f*75f/275f);
				} else {
					
					pausemenuPos = new Rect (grpRect.width * 0.40f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
				}
				
				if (levelclearMenu.Contains (touchPos)) {
					levelclearMenu = new Rect(grpRect.width*0.67f, grpRect.height*0.64f, grpRect.width*0.22f,grpRect.width*0.22f*75f/275f);
				} else {
					
					levelclearMenu = new Rect (grpRect.width * 0.68f, grpRect.height * 0.65f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
				}
				
				if (pausenewGamePos.Contains (touchPos)) {
					pausenewGamePos = new Rect (grpRect.width * 0.16f, grpRect.height * 0.49f, grpRect.width * 0.22f, grpRect.width * 0.22f * 75f / 275f);
				} else {
					pausenewGamePos = new Rect (grpRect.width * 0.17f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
				}
				
				if (levelclearRestart.Contains (touchPos)) {
					levelclearRestart = new Rect (grpRect.width * 0.44f, grpRect.height * 0.64f, grpRect.width * 0.22f, grpRect.width * 0.22f * 75f / 275f);
				} else {
					levelclearRestart = new Rect (grpRect.width * 0.45f, grpRect.height * 0.65f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
				}
				
				
				if (menuPos.Contains (touchPos)) {
					menuPos = new Rect (grpRect.width * 0.54f, grpRect.height * 0.49f, grpRect.width * 0.22f, grpRect.width * 0.22f * 75f / 275f);
				} else {
					menuPos = new Rect (grpRect.width * 0.55f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
				}
				
				if (newGamePos.Contains (touchPos)) {
					newGamePos = new Rect (grpRect.width * 0.24f, grpRect.height * 0.49f, grpRect.width * 0.22f, grpRect.width * 0.22f * 75f / 275f);
				} else {
					newGamePos = new Rect (grpRect.width * 0.25f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
				}
				
				// The pause rect uses 0.87 of width here, whereas Start placed it at 0.78 and the
				// HUD draws from pausePosBtn.
				if (pausePos.Contains (touchPos)) {
					pausePos = new Rect (Screen.width * 0.86f, 9, Screen.width * 0.12f, Screen.width * 0.12f);
				} else {
					pausePos = new Rect (Screen.width * 0.87f, 10, Screen.width * 0.1f, Screen.width * 0.1f);
				}

			} else {
				
				pausenewGamePos = new Rect (grpRect.width * 0.17f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
				
				levelclearRestart = new Rect (grpRect.width * 0.45f, grpRect.height * 0.65f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
				levelclearMenu = new Rect (grpRect.width * 0.68f, grpRect.height * 0.65f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
				menuPos = new Rect (grpRect.width * 0.55f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
				newGamePos = new Rect (grpRect.width * 0.25f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
				resumePos = new Rect (grpRect.width * 0.63f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
				pausemenuPos = new Rect (grpRect.width * 0.40f, grpRect.height * 0.5f, grpRect.width * 0.2f, grpRect.width * 0.2f * 75f / 275f);
				pausePos = new Rect (Screen.width * 0.87f, 10, Screen.width * 0.1f, Screen.width * 0.1f);
				continueRect =new Rect (Screen.width * 0.49f, Screen.height * 0.68f, Screen.width * 0.35f, Screen.width * 0.35f * 69f / 512f);
				
				
			}
		}
		
		// With sound off, the source is paused again every frame.
		if ( PlayerPrefs.GetInt ("SoundOff") == 0) {
			
		} else {
			this.audio.Pause ();
		}
		
		
		// Escape toggles between Idle and Pause only while alive and after the run has started;
		// unlike the pause button it leaves TrafficManager.gameStatus unchanged when pausing.
		if (Application.loadedLevelName.Equals ("endlessMode")) {
			if (!endlessmodeControl.isdead && Input.GetKeyDown (KeyCode.Escape)) {
				audio.PlayOneShot (clickSound);
			
				if (endlessmodeControl.startGame) {
					if (gameMode == "Idle") {
						
						Time.timeScale = 0;
						gameMode = "Pause";
						if (!isBundlePurchased.Equals ("true")) {
							pauseadd = false;
						}
						
						if (PlayerPrefs.GetInt ("SoundOff") == 0) {
							AudioListener.volume = 0;
						}
						
					} else if (gameMode.Equals ("Pause")) {
						showPauseAd = false;
						showad = false;
						TrafficManager.gameStatus = true;
						
						gameMode = "Idle";
						Time.timeScale = 1;
						
						if (PlayerPrefs.GetInt ("SoundOff") == 0) {
							AudioListener.volume = 1;
						}
						
						pauseadd = true;
					}
				}
				
				
			}
		} else if (Application.loadedLevelName.Equals ("heavybikeGame")) {

			// On the heavy bike scene Escape works only when the tutorial flag is 1.
			if (showTutorial == 1 && !endlessTallguyControl.isdead && Input.GetKeyDown (KeyCode.Escape)&& endlessTallguyControl.startGame) {
				
				if (gameMode == "Idle") {
					
					Time.timeScale = 0;
					gameMode = "Pause";
					
					if (!isBundlePurchased.Equals ("true")) {
						pauseadd = false;
					}
					if (PlayerPrefs.GetInt ("SoundOff") == 0) {
						AudioListener.volume = 0;
					}
					
				} else if (gameMode.Equals ("Pause")) {
					showPauseAd = false;
					showad = false;
					TrafficManager.gameStatus = true;
					
					gameMode = "Idle";
					Time.timeScale = 1;
					
					if (PlayerPrefs.GetInt ("SoundOff") == 0) {
						AudioListener.volume = 1;
					}
					
					pauseadd = true;
				}
				
			}
		}
	}
	
	
	/// <summary>
	/// Integer division of the shorter screen side, so on 1280×720 a ratio of 24 gives 30.
	/// </summary>
	int GetFontSize (int Ratio)
	{
		return Mathf.Min (Screen.width, Screen.height) / Ratio;
	}
	

	/// <summary>
	/// Mutes all audio regardless of the sound preference and freezes time before showing the
	/// game-over screen.
	/// </summary>
	void gameoverstatus()
	{
		AudioListener.volume = 0;

		gameMode="GameOver";
		Time.timeScale=0;
	}

	void gameOverVideo()
	{
	}
	
	/// <summary>
	/// A completed video leads to DoneVideo, which resumes the run; a skipped one goes back to the
	/// game-over screen.
	/// </summary>
	void onMediaFinished(bool viewCompleted)
	{
		if (viewCompleted) {
			gameMode="DoneVideo"; 
			
		} else {
			gameMode="GameOver";
		}
	}
	
		
		private void onModuleLoaded (string placement)
		{
			print ("Ad successfully loaded");
		}
		
		private void onModuleClosed (string placement)
		{
			print ("Ad closed by user");
		}
		
		/// <summary>
		/// A failure to cache only logs; a failure to load shows the timed notice and resets the
		/// real-time clock so the 1.5 second count starts now.
		/// </summary>
		private void onModuleFailed (string  placement, string error,bool cached)
		{
		if (cached) {
			print ("Ad failed to cache");
		} else {
			_lastframetime = Time.realtimeSinceStartup;
			videoUnavailable=true;
			print("Ad failed to load");
		}
		}
		
		private void onModuleCached (string  placement)
		{
			print ("Ad successfully cached");
		}


}
