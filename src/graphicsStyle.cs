/*
 * Draws the race HUD and the pause, game-over and level-complete dialogs with Unity's
 * immediate-mode GUI, driven by the static string gameMode. Start reads PlayerPrefs (sound, bundle
 * purchase, knockout level), derives the opponent count and lays out every rect from the screen
 * size. OnGUI switches on gameMode on each GUI event, reading static state from tallguyControls
 * and writing cash, score and level back to PlayerPrefs before loading a scene. Update enlarges
 * whichever button a finger is on, toggles Idle and Pause on Escape, and times out the "Video not
 * available" label. gameoverstatus is invoked two seconds after death, and the callbacks at the
 * end move gameMode to DoneVideo or GameOver or raise that label.
 */
using UnityEngine;
using System;

public class graphicsStyle : MonoBehaviour {
	public GUIStyle menuStyle= new GUIStyle();
	public GUIStyle labels;
	public GUIStyle pauseStyle;
	public GUIStyle nextStyle;
	public GUIStyle resumeStyle;
	public GUIStyle newGameStyle;
	public GUIStyle retryStyle;
	public GUIStyle replayStyle;
	public Texture2D lapclearDialog;
	public Texture2D continuedialog;
	bool scoreOnce;
	int cashDifference;
	Rect levelclearMenu;
	Rect levelclearRestart;
	/// <summary>
	/// Read from the "KnockOutLevel" pref in Start; it picks totalOpp and decides whether
	/// LevelComplete shows the lap-clear dialog with a Next button (1 to 4) or the final dialog (5
	/// and above).
	/// </summary>
	int klevel=1;
	bool showPauseAd;
	bool showGameoverAd;
	bool showLevelcompleteAd;
	public Texture2D levelclearDialog; 
	public Texture2D scoreDisplay;
	public Texture2D positionDisplay;
	public Texture2D lifeEndtexture;
	public Texture2D youloseTexture;
	public Texture2D pauseDialogue;
	public Texture2D scoreTexture;
	public Texture2D distanceTexture;
	public Texture2D overDialogue;
	public AudioClip clickSound;
	/// <summary>
	/// Static, so it survives scene reloads; GameOver sets it on every third game over and clears
	/// it again for players without the bundle.
	/// </summary>
	public static bool gameOverAd=true;
	private bool playonce;
	private bool pauseadd;
	Rect dpGrp;
	Rect timePos;
	Rect coinGPos;
	public static Rect pausePos;
	Rect pausePosBtn;
	Rect grpRect;
	Rect pauseDialoguePos;
	Rect resumePos;
	Rect menuPos;
	Rect pausenewGamePos;
	Rect pausemenuPos;
	Rect newGamePos;
	float w;
	float h;
	/// <summary>
	/// The states OnGUI handles are "Idle", "Pause", "GameOver", "LevelComplete" and "DoneVideo";
	/// any other value is turned back into "Idle" on the next OnGUI pass.
	/// </summary>
	public static string gameMode;
	public Texture2D staminaBar;
	/// <summary>
	/// Static, so it keeps counting across reloads of the race scene within one run; GameOver
	/// increments it at most once per scene load.
	/// </summary>
	public static int counterGameOver = 0;
	private bool levelCompleteAdd;
	private Rect YesRec;
	private Rect NoRec;
	private Rect continueRect;
	
	
	private AudioClip click;
	/// <summary>
	/// Static flag, cleared when a video finishes; while false, Update no longer enlarges
	/// continueRect on touch.
	/// </summary>
	public static bool showVideo = true;
	private bool gameoverCounterOnce;
	private int timeLeft;
	public int totalOpp;
	private  bool showBanner;
	private  bool showOnce;
	public GUIStyle continueStyle;
	public GUIStyle okStyle;
	public GUIStyle NothanksStyle;
	public Texture watchVideo;
	public Texture clockBG;
	public Texture clockFG;
	float clockFGMaxWidth;
	private float currentHealth;
	private int btnHealthX;
	private int btnHealthY;
	private int btnHealthWidth;
	private int btnHealthHeight;
	private float newBarWidth;
	/// <summary>
	/// MAX_HEALTH is the current stamina and INITIAL_HEALTH the full amount; the bar in Idle is
	/// drawn at MAX_HEALTH / INITIAL_HEALTH of its full length.
	/// </summary>
	public static float MAX_HEALTH;
	public static int INITIAL_HEALTH;
	private string isBundlePurchased;
	private bool showad;
	private bool videoUnavailable = false;
	private float adder;
	bool resize = false;
	 /// <summary>
	 /// Real elapsed seconds between frames, measured with realtimeSinceStartup because
	 /// Time.deltaTime is 0 while timeScale is 0 and the dialogs freeze time.
	 /// </summary>
	 public static float deltaTime;

    private static    float _lastframetime;
	void Start () {
		bikeSelection.adsShow = true;
		showad = false;
		// Any stored value other than "true", including an unset key, counts as no bundle
		// purchased for every check in this class.
		isBundlePurchased = PlayerPrefs.GetString ("bundlePurchase");
		clockFGMaxWidth = clockFG.width;
		// The health bar is sized from screen height only; at 720 pixels it is 324 long,
		// 324*65/320 = 65 thick, at x 818 and y 21.
		btnHealthWidth = (int)(Screen.height * .45f);
		btnHealthHeight = (int)(Screen.height * .45f * 65f / 320f);
		btnHealthX = (int)(Screen.height * 1.1365f);
		btnHealthY = (int)(Screen.height * .03f);
		// Overwritten by MAX_HEALTH in OnGUI whenever stamina is below full.
		currentHealth = 102;
		showBanner = true;
		showPauseAd = false;
		showGameoverAd = false;
		showLevelcompleteAd = false;
		showOnce = true;
		pauseadd = true;
		scoreOnce = true;
		// Only players without the bundle arm the once-per-scene game-over counter, so
		// counterGameOver counts only for them.
		if(!isBundlePurchased.Equals("true")){
			gameoverCounterOnce = true;
		}
		// Levels 1 to 5 give 6 down to 2 opponents (seven minus the level); any other value leaves
		// totalOpp at its inspector value.
		klevel = PlayerPrefs.GetInt("KnockOutLevel");
		if(klevel == 1){
			totalOpp =6;
		}
		if(klevel==2){
			totalOpp=5;
		}
		if(klevel ==3){
			totalOpp =4;
		}
		if(klevel==4){
			totalOpp=3;
		}
		if(klevel==5){
			totalOpp =2;
		}
		playonce= true;
		levelCompleteAdd=true;
		if(PlayerPrefs.GetInt("SoundOff")==0)
		{
			audio.playOnAwake=true;
		}else
		{
			audio.Pause();
		}
		
		// Time.timeScale carries over between scene loads, and several buttons load a scene with
		// it at 0, so it must be restored here.
		Time.timeScale = 1;
	    Time.fixedDeltaTime = 0.02f;
		gameMode="Idle";
		w = Screen.width;
		h = Screen.height;
		labels.fontSize= GetFontSize(24);
		YesRec = new Rect(Screen.width*.27f,Screen.height*.52f,Screen.width*.2f,Screen.width*.2f*75/275);
		NoRec = new Rect(Screen.width*.53f,Screen.height*.52f,Screen.width*.2f,Screen.width*.2f*75/275);
		continueRect = new Rect(Screen.width*.49f,Screen.height*.68f,Screen.width*.35f,Screen.width*.35f*69/512);
		dpGrp = new Rect(w*.02f,h*.02f,w*.5f,w*.5f);
		pausePos = new Rect(Screen.width*.78f,10,Screen.width*.1f,Screen.width*.1f);
		pausePosBtn = new Rect(Screen.width*.93f,Screen.height*.04f,Screen.width*.05f,Screen.width*.05f);
		grpRect=new Rect(0,0,w,h);
		// The dialog is 0.8 of the screen width and centred; on 1280x720 it is 1024 by
		// 1024*226/512 = 452, placed at x 128 and y 134.
		pauseDialoguePos = new Rect((Screen.width-Screen.width*.8f)/2,(Screen.height-(Screen.width*.8f*226/512))/2,Screen.width*.8f,Screen.width*.8f*226/512);
		// Buttons are 0.2 of the width with height in the ratio 75 to 275; on a 1280-wide screen
		// that is 256 by about 69.8. Update rebuilds these same rects, so a layout change must be
		// made in both places.
		resumePos = new Rect(grpRect.width*.63f,grpRect.height*.5f,grpRect.width*.2f,grpRect.width*.2f*75/275);
		pausenewGamePos= new Rect(grpRect.width*.17f,grpRect.height*.5f,grpRect.width*.2f,grpRect.width*.2f*75/275);
		pausemenuPos= new Rect(grpRect.width*.4f,grpRect.height*.5f,grpRect.width*.2f,grpRect.width*.2f*75/275);
		menuPos = new Rect(grpRect.width*.55f,grpRect.height*.5f,grpRect.width*.2f,grpRect.width*.2f*75/275);
		newGamePos= new Rect(grpRect.width*.25f,grpRect.height*.5f,grpRect.width*.2f,grpRect.width*.2f*75/275);
		levelclearRestart=new Rect(grpRect.width*.45f,grpRect.height*.65f,grpRect.width*.2f,grpRect.width*.2f*75/275);
		levelclearMenu=new Rect(grpRect.width*.68f,grpRect.height*.65f,grpRect.width*.2f,grpRect.width*.2f*75/275);
		if(PlayerPrefs.GetInt("SoundOff")==0)
		{
			AudioListener.volume=1;
		}else
		{
			AudioListener.volume=0;
		}
		
		if(PlayerPrefs.GetInt("SoundOff")==0)
		{
			audio.enabled=true;
		}else
		{
			audio.enabled=false;
		}
		 // Seeds the real-time clock Update uses to time the "Video not available" label.
		 _lastframetime = Time.realtimeSinceStartup;
	}
	
	/// <summary>
	/// OnGUI runs several times per frame (layout and repaint events), so one-time actions here are
	/// guarded by flags such as showad, scoreOnce and gameoverCounterOnce.
	/// </summary>
	void OnGUI () {
		GUI.depth =0;
		
		// Set by a failed ad load and cleared by Update after about 1.5 real seconds.
		if(videoUnavailable){
			labels.fontSize = Convert.ToInt32(Screen.width*.05f);
			GUI.Label(new Rect(Screen.width*.3f,Screen.height*.1f,Screen.width*1.5f,Screen.width*.7f*104/402),"Video not available!",labels);
		}
		// This runs on every OnGUI call while the rider is dead, so the switch to GameOver is
		// scheduled only while none is pending.
		if(tallguyControls.isdead && !IsInvoking("gameoverstatus"))
				Invoke("gameoverstatus",2);
		switch (gameMode) {
		case "Idle":
			
			// The HUD is drawn only once the race has started and while the rider is alive.
			if(!tallguyControls.isdead && tallguyControls.startGame){
				{
					// An empty-stamina event is consumed at once; a refill happens only if score
					// is at least 1000 and the counter is 0, e.g. score 1500 becomes 500 and both
					// stamina values are reset to INITIAL_HEALTH.
					if(tallguyControls.emptyStamina){
						tallguyControls.emptyStamina = false;
						if((tallguyControls.score >= 1000)
						   && (tallguyControls.staminaBarCounter == 0)){
							MAX_HEALTH = INITIAL_HEALTH;
							tallguyControls.staminaBarCounter = INITIAL_HEALTH;
							tallguyControls.score -= 1000;
							staminaBar = Resources.Load("staminabr-Green_BG") as Texture2D;
						}
					}
					// Full stamina draws the full length; otherwise it scales, e.g. INITIAL_HEALTH
					// 100, MAX_HEALTH 50 and btnHealthWidth 324 give 0.5*324/1.39 ≈ 116.5.
					if (MAX_HEALTH == INITIAL_HEALTH) {
						newBarWidth = btnHealthWidth/1.39f;
					}else{
						currentHealth = MAX_HEALTH;
						newBarWidth = (currentHealth / INITIAL_HEALTH) * btnHealthWidth/1.39f;
					}
					
					// Width and height are swapped here, so the frame stands upright on the left
					// edge.
					GUI.DrawTexture(new Rect(Screen.width*.01f,Screen.height*.25f,btnHealthHeight,btnHealthWidth), staminaBar);
					if(MAX_HEALTH > 0)
						GUI.DrawTexture (new Rect(Screen.width*.043f,Screen.height*.625f,btnHealthHeight-btnHealthHeight*1.4f, -newBarWidth), clockFG);
				}
				
				GUI.BeginGroup(new Rect(0,0,Screen.width,Screen.height));
				GUI.DrawTexture(new Rect(Screen.width*.000f,Screen.height*.030f,Screen.width*.15f,Screen.width*.15f*55/215), scoreTexture);
				GUI.DrawTexture(new Rect(Screen.width*.000f,Screen.height*.110f,Screen.width*.15f,Screen.width*.15f*55/215), distanceTexture);
				labels.fontSize = Convert.ToInt32(Screen.width*.022f);
				// Without the bundle time freezes here, but the Pause case also sets timeScale to
				// 0 on its next pass, so time stops either way.
				if(GUI.Button(pausePosBtn, "",pauseStyle)){
					audio.PlayOneShot(clickSound);
					if(pauseadd){
						pauseadd = false;
					}
					
					if(!isBundlePurchased.Equals("true")){
						Time.timeScale=0;
					}
					gameMode="Pause";
					if(PlayerPrefs.GetInt("SoundOff")==0)
					{
						AudioListener.volume=0;
					}
					
				}
			
				GUI.Label(new Rect(Screen.width*.02f,Screen.height*.125f,Screen.width*.05f,Screen.width*.05f),((int)tallguyControls.distance).ToString(),labels); 
				GUI.Label(new Rect(Screen.width*.02f,Screen.height*.045f,Screen.width*.05f,Screen.width*.05f),""+tallguyControls.score,labels); 
				GUI.EndGroup();
				
		}
				
			break;
		case "Pause":
			// showad lets the ad call fire once per visit to Pause, since this case runs on every
			// GUI event; Resume and Escape clear it.
			if(!showad){
				showad = true;
				AdsManager.ShowUnityAdmobHeyzAp();
			}
			showPauseAd  = false;					
			Time.timeScale = 0;
			GUI.BeginGroup(grpRect);
			GUI.DrawTexture(pauseDialoguePos,pauseDialogue);
			if(GUI.Button(resumePos,"",resumeStyle)){
				audio.PlayOneShot(clickSound);
				showad = false;
				showPauseAd  = false;
				gameMode ="Idle";
				Time.timeScale = 1;
				pauseadd = true;
				if(PlayerPrefs.GetInt("SoundOff")==0)
				{
					AudioListener.volume=1;
				}
			}
			if(GUI.Button(pausemenuPos, "",menuStyle)){
				audio.PlayOneShot(clickSound);
				// Leaving to the menu banks the run's score as cash and resets score and knockout
				// level before loading the selection scene.
				PlayerPrefs.SetInt("cash",tallguyControls.score);
				PlayerPrefs.Save();
				showPauseAd  = false;
				pauseadd = true;
				PlayerPrefs.SetInt ("KnockOutLevel", 1);
				PlayerPrefs.SetInt("score", 0);
				bikeSelection.backToMode = true;
				Application.LoadLevel("bikeSelectLevel 2");
				
				Time.timeScale = 1;
				if(PlayerPrefs.GetInt("SoundOff")==0)
				{
					AudioListener.volume=1;
				}
			}
			if(GUI.Button(pausenewGamePos, "",newGameStyle)){
				audio.PlayOneShot(clickSound);
				showPauseAd  = false;
				pauseadd = true;
				PlayerPrefs.SetInt("cash",tallguyControls.score);
				PlayerPrefs.Save();
				Application.LoadLevel(Application.loadedLevel);
				PlayerPrefs.SetInt ("score", 0);
				PlayerPrefs.SetInt ("KnockOutLevel", 1);
				Time.timeScale = 1;
				if(PlayerPrefs.GetInt("SoundOff")==0)
				{
					AudioListener.volume=1;
				}
			}
			GUI.EndGroup();
			break;
		case "GameOver":
			// Each GUI event repeats this case, so the ad call, counter and banner changes below
			// are each guarded to happen once.
			GUI.depth =1;
			labels.normal.textColor=new Color(200.0f/255, 230.0f/255,255.0f/255, 1.0f);
			if(!showad){
				showad = true;
				AdsManager.ShowAdmobUnityHeyz();
				
			}
			showGameoverAd = true;
			
			if(showBanner){
				if(!isBundlePurchased.Equals("true"))
				{
					showBanner=false;
				}
				
			}
			// The counter rises once per scene load; counterGameOver % 3 == 1 is true on the 1st,
			// 4th, 7th game over and so on, and showOnce limits the flag to one set per scene.
			if(gameoverCounterOnce){
				counterGameOver ++;
				gameoverCounterOnce =false;
			}
			if(counterGameOver%3 == 1 && showOnce){
				gameOverAd = true;
				showOnce = false;
			}
			if(gameOverAd){
				if(!isBundlePurchased.Equals("true"))
				{
					gameOverAd  =false;
				}
			}
			Time.timeScale = 0;
			if(PlayerPrefs.GetInt("SoundOff")==0)
			{
				audio.enabled=false;
			}
			
			GUI.BeginGroup(grpRect);
			GUI.DrawTexture(pauseDialoguePos,overDialogue);
			if(tallguyControls.carCrash){
				GUI.DrawTexture(new Rect((Screen.width-Screen.width*.35f)/2,Screen.height*.25f,Screen.width*.35f,Screen.width*.35f*59/365), lifeEndtexture);
			}
			if(tallguyControls.lost){
				GUI.DrawTexture(new Rect((Screen.width-Screen.width*.25f)/2,Screen.height*.25f,Screen.width*.25f,Screen.width*.25f*27/187), youloseTexture);
			}
			GUI.DrawTexture(new Rect(Screen.width*.27f,Screen.height*.385f,Screen.width*.07f,Screen.width*.07f*45/57), scoreDisplay);
			GUI.Label(new Rect(Screen.width*.36f,Screen.height*.4f,Screen.width*.1f,Screen.width*.1f), ""+tallguyControls.score,labels);
			// s1 gets a value only in scenes whose name contains "heavyBike", formatted as
			// position/totalOpp, e.g. "3/6".
			string s1 = null;
			if(Application.loadedLevelName.Contains("heavyBike")){
				s1 = ""+GameObject.Find ("Player").GetComponent<Common>().position+"/"+totalOpp;
			}
			labels.fontSize = Convert.ToInt32(Screen.width*.03f);
			GUI.DrawTexture(new Rect(Screen.width*.56f,Screen.height*.38f,Screen.width*.08f,Screen.width*.08f*30/57), positionDisplay);
			GUI.Label(new Rect(Screen.width*.66f,Screen.height*.4f,Screen.width*.1f,Screen.width*.1f), s1,labels);
			if(GUI.Button( menuPos,"",menuStyle)){
				audio.PlayOneShot(clickSound);
				showGameoverAd = false;
				 
				PlayerPrefs.SetInt("cash",tallguyControls.score);
				PlayerPrefs.Save();
				PlayerPrefs.SetInt ("KnockOutLevel", 1);
				PlayerPrefs.SetInt("score", 0);
				PlayerPrefs.SetInt("cashDifference", 0);
				bikeSelection.backToMode =true;
				Application.LoadLevel("bikeSelectLevel 2");
				if(PlayerPrefs.GetInt("SoundOff")==0)
				{
					AudioListener.volume=1;
				}
			}
			if(GUI.Button(newGamePos, "",retryStyle)){
				showGameoverAd = false;
				audio.PlayOneShot(clickSound);
				PlayerPrefs.SetInt("cash",tallguyControls.score);
				PlayerPrefs.Save();
				showad = false;
				PlayerPrefs.SetInt ("KnockOutLevel", 1);
				PlayerPrefs.SetInt ("score", 0);
				Application.LoadLevel(Application.loadedLevel);
				if(PlayerPrefs.GetInt("SoundOff")==0)
				{
					AudioListener.volume=1;
				}
			}
			GUI.EndGroup();
			break;
		// Like GameOver, this runs on each GUI event, so the ad call and the bonus below are
		// guarded by flags.
		case "LevelComplete":
			labels.normal.textColor=new Color(200.0f/255, 230.0f/255,255.0f/255, 1.0f);
			showLevelcompleteAd = true;
			if(!showad){
				showad = true;
				AdsManager.ShowAdmobUnityHeyz();
			}
			Time.timeScale =0;
			if(levelCompleteAdd){
				levelCompleteAdd =false;
			}
			if(PlayerPrefs.GetInt("SoundOff")==0)
			{
				AudioListener.volume=0;
			}
			GUI.BeginGroup(grpRect);
			// Levels 1 to 4 get a Next button; at level 5 and above the final dialog has only menu
			// and restart.
			if(klevel<=4){
				
				GUI.DrawTexture(pauseDialoguePos,lapclearDialog);
				GUI.DrawTexture(new Rect(Screen.width*.27f,Screen.height*.385f,Screen.width*.07f,Screen.width*.07f*45/57), scoreDisplay);
				GUI.Label(new Rect(Screen.width*.36f,Screen.height*.4f,Screen.width*.1f,Screen.width*.1f), ""+tallguyControls.score,labels);
				string s= null;
				// The racer whose Common.position is shown is found by object name, chosen from
				// the scene name; in other scenes s stays null.
				if(Application.loadedLevelName.Contains("scene")){
					s = ""+GameObject.Find ("Fatguy-on-harley_animated-FBX 1").GetComponent<Common>().position+"/"+totalOpp;
				}else if(Application.loadedLevelName.Contains("heavyBike")){
					s = ""+GameObject.Find ("Player").GetComponent<Common>().position+"/"+totalOpp;
				}
				labels.fontSize = Convert.ToInt32(Screen.width*.03f);
				GUI.DrawTexture(new Rect(Screen.width*.56f,Screen.height*.38f,Screen.width*.08f,Screen.width*.08f*30/57), positionDisplay);
				GUI.Label(new Rect(Screen.width*.66f,Screen.height*.4f,Screen.width*.1f,Screen.width*.1f), s,labels);
				
				if(GUI.Button (pausemenuPos, "" ,menuStyle)){
					showLevelcompleteAd = false;
					audio.PlayOneShot(clickSound);
					PlayerPrefs.SetInt("cash",tallguyControls.score);
					PlayerPrefs.Save();
					PlayerPrefs.SetInt ("score", 0);
					Time.timeScale = 0;
					PlayerPrefs.SetInt ("KnockOutLevel", 1);
					bikeSelection.backToMode =true;
					Application.LoadLevel("bikeSelectLevel 2");
					if(PlayerPrefs.GetInt("SoundOff")==0)
					{
						AudioListener.volume=1;
					}
				}
				
				if(GUI.Button (pausenewGamePos, "" ,replayStyle)){
					audio.PlayOneShot(clickSound);
					showLevelcompleteAd = false;
					showad = false;
					PlayerPrefs.SetInt("cash",tallguyControls.score);
					PlayerPrefs.Save();
					PlayerPrefs.SetInt ("KnockOutLevel", 1);
					PlayerPrefs.SetInt ("score", 0);
					Application.LoadLevel(Application.loadedLevel);
					Time.timeScale = 1;
					if(PlayerPrefs.GetInt("SoundOff")==0)
					{
						AudioListener.volume=1;
					}
				}
				// Next reloads the same scene and stores klevel + 1, which Start reads back to set
				// the new opponent count; the timeScale of 0 here is reset to 1 by Start.
				if(GUI.Button(resumePos, "",nextStyle)){
					showLevelcompleteAd = false;
					audio.PlayOneShot(clickSound);
					PlayerPrefs.SetInt("cash",tallguyControls.score);
					Time.timeScale = 0;
					Application.LoadLevel(Application.loadedLevel);
					PlayerPrefs.SetInt("KnockOutLevel", klevel+1);
					if(PlayerPrefs.GetInt("SoundOff")==0)
					{
						AudioListener.volume=1;
					}
				}
			}else{
				
				GUI.DrawTexture(pauseDialoguePos,levelclearDialog);
				labels.fontSize = Convert.ToInt32(Screen.width*.03f);
				GUI.DrawTexture(new Rect(Screen.width*.27f,Screen.height*.55f,Screen.width*.07f,Screen.width*.07f*45/57), scoreDisplay);
				GUI.Label(new Rect(Screen.width*.36f,Screen.height*.565f,Screen.width*.1f,Screen.width*.1f), ""+tallguyControls.score,labels);
				string s= null;
				if(Application.loadedLevelName.Contains("scene")){
					s =""+GameObject.Find ("Fatguy-on-harley_animated-FBX 1").GetComponent<Common>().position+"/"+totalOpp;
				}else if(Application.loadedLevelName.Contains("heavyBike")){
					s =""+GameObject.Find ("Player").GetComponent<Common>().position+"/"+totalOpp;
				}
				labels.fontSize = Convert.ToInt32(Screen.width*.03f);
				GUI.DrawTexture(new Rect(Screen.width*.56f,Screen.height*.54f,Screen.width*.1f,Screen.width*.1f*30/57), positionDisplay);
				GUI.Label(new Rect(Screen.width*.68f,Screen.height*.565f,Screen.width*.1f,Screen.width*.1f), s,labels);
				Time.timeScale =0;
				// The 1000-point bonus is added only once per scene; without scoreOnce each GUI
				// event would add it again.
				if(scoreOnce){
					tallguyControls.score += 1000;
					scoreOnce = false;
				}
				if(GUI.Button(levelclearMenu, "",menuStyle)){
					audio.PlayOneShot(clickSound);
					showLevelcompleteAd = false;
					PlayerPrefs.SetInt("cash",tallguyControls.score);
					PlayerPrefs.Save();
					PlayerPrefs.SetInt("score", 0);
					Time.timeScale =0;
					PlayerPrefs.SetInt ("KnockOutLevel", 1);
					bikeSelection.backToMode =true;
					Application.LoadLevel("bikeSelectLevel 2");
					
					if(PlayerPrefs.GetInt("SoundOff")==0)
					{
						AudioListener.volume=1;
					}
				}
				if(GUI.Button(levelclearRestart, "",replayStyle)){
					audio.PlayOneShot(clickSound);
					showLevelcompleteAd = false;
					PlayerPrefs.SetInt("cash",tallguyControls.score);
					PlayerPrefs.Save();
					PlayerPrefs.SetInt ("KnockOutLevel", 1);
					PlayerPrefs.SetInt ("score", 0);
					Application.LoadLevel(Application.loadedLevel);
					Time.timeScale = 1;
					if(PlayerPrefs.GetInt("SoundOff")==0)
					{
						AudioListener.volume=1;
					}
				}
			}
			GUI.EndGroup();
			break;
		// After a completed video the score is banked as cash and the scene reloads; showVideo
		// stays false because it is static.
		case "DoneVideo":
			showVideo = false;
			PlayerPrefs.SetInt("cash",tallguyControls.score);
			Application.LoadLevel(Application.loadedLevel);
			break;
		default:
			gameMode = "Idle";
			break;
		}
	}
	
	// Update is called once per frame
	
	void Update () {
		// Measured in real time because timeScale is usually 0 while the label is up; after 1.5
		// seconds the label is hidden and the sum reset.
		if(videoUnavailable){
			deltaTime = Time.realtimeSinceStartup - _lastframetime;
	        _lastframetime = Time.realtimeSinceStartup;
			adder = adder+deltaTime;
			if(adder > 1.5f){
				videoUnavailable = false;
				adder = 0;
			}
		
		}
		// Press feedback: while a finger is on a button its rect is swapped for one 0.02 of the
		// width wider, shifted to stay centred; on 1280 wide the resume button grows from 256 to
		// 281.6. Because the larger rect still contains the finger, it stays enlarged until the
		// touch ends or is cancelled.
		foreach (Touch touch in Input.touches){
			if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled){
				Vector2 touchPos = new Vector2(touch.position.x, Screen.height - touch.position.y);
				if(resumePos.Contains(touchPos)){
					resumePos = new Rect(grpRect.width*.62f,grpRect.height*.49f,grpRect.width*.22f,grpRect.width*.22f*75/275);
				}else{
					resumePos = new Rect(grpRect.width*.63f,grpRect.height*.5f,grpRect.width*.2f,grpRect.width*.2f*75/275);
				}
				if(pausemenuPos.Contains(touchPos)){
					pausemenuPos= new Rect(grpRect.width*.39f,grpRect.height*.49f,grpRect.width*.22f,grpRect.width*.22f*75/275);
				}else{
					pausemenuPos= new Rect(grpRect.width*.4f,grpRect.height*.5f,grpRect.width*.2f,grpRect.width*.2f*75/275);
				}
				if(levelclearMenu.Contains(touchPos)){
					levelclearMenu= new Rect(grpRect.width*.67f,grpRect.height*.64f,grpRect.width*.22f,grpRect.width*.22f*75/275);
				}else{
					levelclearMenu= new Rect(grpRect.width*.68f,grpRect.height*.65f,grpRect.width*.2f,grpRect.width*.2f*75/275);
				}
				if(continueRect.Contains(touchPos) && showVideo){
					continueRect = new Rect(Screen.width*.48f,Screen.height*.67f,Screen.width*.37f,Screen.width*.37f*69/512);
				}else{
					continueRect = new Rect(Screen.width*.49f,Screen.height*.68f,Screen.width*.35f,Screen.width*.35f*69/512);
				}
				if(pausenewGamePos.Contains(touchPos)){
					pausenewGamePos= new Rect(grpRect.width*.16f,grpRect.height*.49f,grpRect.width*.22f,grpRect.width*.22f*75/275);
				}else{
					pausenewGamePos= new Rect(grpRect.width*.17f,grpRect.height*.5f,grpRect.width*.2f,grpRect.width*.2f*75/275);
				}
				if(levelclearRestart.Contains(touchPos)){
					levelclearRestart = new Rect(grpRect.width*.44f,grpRect.height*.64f,grpRect.width*.22f,grpRect.width*.22f*75/275);
				}else{
					levelclearRestart=new Rect(grpRect.width*.45f,grpRect.height*.65f,grpRect.width*.2f,grpRect.width*.2f*75/275);
				}
				if(menuPos.Contains(touchPos)){
					menuPos= new Rect(grpRect.width*.54f,grpRect.height*.49f,grpRect.width*.22f,grpRect.width*.22f*75/275);
				}else{
					menuPos = new Rect(grpRect.width*.55f,grpRect.height*.5f,grpRect.width*.2f,grpRect.width*.2f*75/275);
				}
				if(newGamePos.Contains(touchPos)){
					newGamePos= new Rect(grpRect.width*.24f,grpRect.height*.49f,grpRect.width*.22f,grpRect.width*.22f*75/275);
				}else{
					newGamePos= new Rect(grpRect.width*.25f,grpRect.height*.5f,grpRect.width*.2f,grpRect.width*.2f*75/275);
				}
				// Here pausePos sits at 0.86 to 0.87 of the width, not at the 0.78 set in Start.
				if(pausePos.Contains(touchPos)){
					pausePos = new Rect(Screen.width*.86f,9,Screen.width*.12f,Screen.width*.12f);
				}else{
					pausePos = new Rect(Screen.width*.87f,10,Screen.width*.1f,Screen.width*.1f);
				}
			}else{
				pausenewGamePos= new Rect(grpRect.width*.17f,grpRect.height*.5f,grpRect.width*.2f,grpRect.width*.2f*75/275);
				levelclearRestart=new Rect(grpRect.width*.45f,grpRect.height*.65f,grpRect.width*.2f,grpRect.width*.2f*75/275);
				levelclearMenu=new Rect(grpRect.width*.68f,grpRect.height*.65f,grpRect.width*.2f,grpRect.width*.2f*75/275);
				menuPos = new Rect(grpRect.width*.55f,grpRect.height*.5f,grpRect.width*.2f,grpRect.width*.2f*75/275);
				newGamePos= new Rect(grpRect.width*.25f,grpRect.height*.5f,grpRect.width*.2f,grpRect.width*.2f*75/275);
				resumePos = new Rect(grpRect.width*.63f,grpRect.height*.5f,grpRect.width*.2f,grpRect.width*.2f*75/275);
				pausemenuPos= new Rect(grpRect.width*.4f,grpRect.height*.5f,grpRect.width*.2f,grpRect.width*.2f*75/275);
				pausePos = new Rect(Screen.width*.87f,10,Screen.width*.1f,Screen.width*.1f);
				continueRect = new Rect(Screen.width*.49f,Screen.height*.68f,Screen.width*.35f,Screen.width*.35f*69/512);
				
			}
		}
		// Re-checked every frame so the audio source stays paused while sound is off, even after
		// PlayOneShot calls.
		if(PlayerPrefs.GetInt("SoundOff")!=0)
		{
			audio.Pause();
		}
		
		// Escape does nothing once the rider is dead or before the race starts; otherwise it
		// toggles between Idle and Pause, mirroring the pause and resume buttons.
		if(!tallguyControls.isdead && Input.GetKeyDown(KeyCode.Escape)){
			audio.PlayOneShot(clickSound);
			if(tallguyControls.startGame){
				if(gameMode=="Idle"){
					Time.timeScale =0;
					gameMode = "Pause";
					// pauseadd is cleared only for players without the bundle; resuming sets it
					// back.
					if(!isBundlePurchased.Equals("true") && pauseadd){
						pauseadd = false;
						
					}
					if(PlayerPrefs.GetInt("SoundOff")==0)
					{
						AudioListener.volume=0;
					}
				}else if(gameMode.Equals("Pause")){
					showad = false;
					gameMode = "Idle";
					Time.timeScale =1;	
					
					if(PlayerPrefs.GetInt("SoundOff")==0)
					{
						AudioListener.volume=1;
					}
					pauseadd = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Integer division of the smaller screen side; on 1280x720 a ratio of 24 gives 30. A ratio of
	/// 0 throws DivideByZeroException.
	/// </summary>
	private int GetFontSize(int Ratio){
		return Mathf.Min(Screen.width, Screen.height)/Ratio;
	}
	
	
	
	/// <summary>
	/// Called through Invoke two seconds after death; Invoke runs on scaled time, so the call waits
	/// while timeScale is 0.
	/// </summary>
	void gameoverstatus()
	{
		AudioListener.volume =0;
		gameMode = "GameOver";
		Time.timeScale =0;
	}
	

	
	
	void gameOverVideo(){
	}
	
	/// <summary>
	/// A fully watched video goes to DoneVideo, which reloads the scene with the score kept as
	/// cash; otherwise the game-over dialog returns.
	/// </summary>
	private void onMediaFinished(bool viewCompleted) {
		if(viewCompleted)
			gameMode = "DoneVideo";
		else
			gameMode = "GameOver";
	}
	private void onModuleLoaded(string placement) {
		print("Ad successfully loaded");
	}
	private void onModuleClosed(string placement) {
		print("Ad closed by user");
		
	}
	/// <summary>
	/// On a failure that is not a caching failure the real-time clock is reset first, so the
	/// 1.5-second label timer starts now and not from a stale frame time.
	/// </summary>
	private void onModuleFailed(string placement, string error, bool cached) {
		if(cached){
			print("Ad failed to cache");
		}else
		{
			_lastframetime = Time.realtimeSinceStartup;
			videoUnavailable = true;
			print("Ad failed to load");
		}
	}
	private void onModuleCached(string placement) {
		print("Ad successfully cached");
	}
	
}
