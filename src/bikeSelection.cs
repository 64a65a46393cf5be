/*
 * Runs a bike-selection screen with ten bikes. Update moves the transform held in myself toward
 * the chosen bike and reads that bike's price and unlock flag from PlayerPrefs. It also enlarges
 * touched buttons and, after a mode touch, records the chosen bike's textures. OnGUI draws either
 * the bike view (back/next, play, buy, watch-video) or a game-mode panel whose buttons start an
 * async scene load. The static bikeCount, playmode, GameMode and showTutorial (0, 1 or 2, from the
 * "show" key) are shared by both methods; purchases and finished rewarded videos write "bikeN" =
 * "true" and the new "cash" to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.Advertisements;

/// <summary>
/// MonoBehaviour whose public textures, styles, sounds and bike transforms are assigned in the
/// Inspector; the Rects are sized in Start from the screen size and redrawn each GUI pass.
/// </summary>
public class bikeSelection : MonoBehaviour {
	/// <summary>
	/// Selected bike, 1 to 10. It is static, so it keeps its value across scene loads in the same
	/// run. It is changed only by the back/next buttons, one step at a time, within the limits set
	/// by backAvailable and nextAvailable.
	/// </summary>
	public static int bikeCount = 1;

	public GUIStyle bundlePurchase;
	public GUIStyle watchVideo;
	/// <summary>
	/// When true at Start, the mode panel opens at once and tutorial state 2 is kept instead of
	/// being lowered to 1. Pressing any mode button or the panel's back button clears it.
	/// </summary>
	public static bool backToMode;

	public Transform bgMusic;
	public Transform myself;
	public Texture2D accelerationtexture;
	public Texture2D transparent;
	public GUIStyle labels;
	public GUIStyle buyLock;
	/// <summary>
	/// The ten bike objects; their positions are the Lerp targets for myself, and their named
	/// children supply the texture names saved when a mode is chosen.
	/// </summary>
	public Transform bike1;
	public Transform bike2;
	public Transform bike3;
	public Transform bike4;
	public Transform bike5;
	public Transform bike6;
	public Transform bike7;
	public Transform bike8;
	public Transform bike9;
	public Transform bike10;
	
	Rect nextRect;
	Rect backRect;
	Rect backBtnRect;
	Rect playBtn;
	Rect buyRect;
	public GUIStyle back;
	public GUIStyle buy;
	public GUIStyle endless;
	public GUIStyle knockout;
	public GUIStyle timeMode;
	public GUIStyle nextBtn;
	public GUIStyle backBtn;
	public Texture2D bikeSelectTexture;
	public Texture2D loadingtext;
	public GUIStyle play;
	public Texture2D scorebar;
	public Texture2D scorebarFlipped;
	/// <summary>
	/// True when the current bike can be played: bikes 1 and 2 always, the others only when their
	/// "bikeN" PlayerPrefs string is "true". It chooses between the play UI and the buy UI in
	/// OnGUI.
	/// </summary>
	bool playmode;
	bool nextAvailable;
	bool backAvailable;
	/// <summary>
	/// Price of the current bike, set every frame in Update; 0 for bikes 1 and 2, then 5000 up to
	/// 40000 for bike 10.
	/// </summary>
	int price;
	int cash;
	bool playBtnClicked;
	/// <summary>
	/// False shows the bike view; true shows the full-screen mode panel instead.
	/// </summary>
	bool GameMode;


	
	Rect knockoutRect;
	
	Rect endlessRect;
	Rect timeModeRect;
	Rect bundlePurchaseRect;
	/// <summary>
	/// Set by touches on the mode rects in Update and read by the playBtnClicked branch to pick
	/// which PlayerPrefs mode key to write; none is ever cleared here.
	/// </summary>
	bool endlessBtnClicked;
	bool timemodeBtnClicked;
	bool knockoutBtnClicked;
	
	int levels;
	public Texture insufficientCredit;
	public AudioClip purchaseSound;


	public Texture2D emptyProgressBar;
	public Texture2D fullProgressBar;
	/// <summary>
	/// Handle of the current async scene load; once it is non-null, OnGUI draws the loading text
	/// and progress bar.
	/// </summary>
	AsyncOperation async; 
	public Texture hand;
	public Texture whiteHand;
	Rect handRect;
	public AudioClip clickSound;
	Vector2 positionHand;
	/// <summary>
	/// Tutorial state from the "show" key: 0 guides the first run with a moving hand, 1 is normal
	/// use, 2 points the hand at the mode panel's back button and disables the mode buttons.
	/// </summary>
	int showTutorial;
	string isBundlePurchased;
	/// <summary>
	/// Direction of the tutorial hand's bounce between lowerRange and upperRange, in GUI pixels.
	/// </summary>
	bool moveup=true;
	bool movedown;
	float lowerRange;
	float upperRange;
	bool buttonshow;
	/// <summary>
	/// Set once any mode is chosen; it hides the state-0 hand and is never reset in this class.
	/// </summary>
	bool loadingbar;
	/// <summary>
	/// Static switch read in Start to decide whether AdsManager.ShowAdmobInterstitial is called
	/// when the screen opens.
	/// </summary>
	public static bool adsShow;

	/// <summary>
	/// Placement id passed to Advertisement.Show for the unlock video.
	/// </summary>
	string zoneId = "rewardedVideo";
	string levelname;
	float myTimer=1;
	bool showInsufficient;
	bool videoUnavailable;
	/// <summary>
	/// Degrees by which the GUI is rotated about the screen centre before the hand is drawn;
	/// changed at each tutorial step.
	/// </summary>
	public float angle=20;
	/// <summary>
	/// Lets the state-2 hand position be set only on the first OnGUI pass.
	/// </summary>
	bool setonce=true;
	/// <summary>
	/// Reads saved state, fixes the tutorial step and cash, starts or pauses music, and lays out
	/// every button Rect as fractions of the screen size.
	/// </summary>
	void Start () {
		if (adsShow) {
			AdsManager.ShowAdmobInterstitial ();
		}

		Time.timeScale = 1;

		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run reads state 0 here.
		showTutorial = PlayerPrefs.GetInt ("show");
		isBundlePurchased = PlayerPrefs.GetString ("bundlePurchase");
		// A saved bundle purchase unlocks bikes 3 to 10 on every start of this screen.
		if (isBundlePurchased.Equals ("true")) {
			unlockAllBikes ();
		}
		if (PlayerPrefs.GetInt ("show") == 0) {
			PlayerPrefs.SetInt ("show", 0);
			showTutorial = 0;
		} else {
			showTutorial = PlayerPrefs.GetInt ("show");
		}
		// In tutorial state 0, cash is set to 1000 each time this screen starts, before it is read
		// into cash below.
		if (showTutorial==0) {
			PlayerPrefs.SetInt("cash",1000);
		}
		// State 2 only lasts while returning straight to the mode panel; any other entry lowers it
		// to 1 and saves that.
		if ( showTutorial==2&&!backToMode) {
			showTutorial=1;
			PlayerPrefs.SetInt("show",1);
		}

		// The hand starts at 84% width and 25% height. Its height uses the image ratio 336/210: at
		// width 1280 it is 76.8 by 122.88 pixels.
		positionHand = new Vector2 (Screen.width *0.84f, Screen.height*0.25f);
		handRect = new Rect (positionHand.x, positionHand.y, Screen.width * 0.06f, Screen.width * 0.06f * 336 / 210);
		playBtnClicked = false;
		endlessBtnClicked = false;
		cash = PlayerPrefs.GetInt ("cash");
		GameMode = false;
		// MusicOff 0 plays and 1 pauses the background music; any other value leaves it as it is.
		if (PlayerPrefs.GetInt ("MusicOff") == 0) {
			bgMusic.audio.Play();
		} else if (PlayerPrefs.GetInt ("MusicOff") == 1) {
			bgMusic.audio.Pause();
		}
		
		if (PlayerPrefs.GetInt ("SoundOff") == 1) {
			AudioListener.volume = 1;
		}
		AudioListener.volume = 1;
		price = 0;
		playmode = true;

		// Sizes are taken from screen width to keep the images square or at their own ratios; with
		// width 1000 the 57/148 buttons are 170 by about 65.5 pixels.
		nextRect = new Rect (Screen.width * 0.85f, Screen.height * 0.4f, Screen.width * 0.1f, Screen.width * 0.1f);
		backRect = new Rect (Screen.width * 0.05f, Screen.height * 0.4f, Screen.width * 0.1f, Screen.width * 0.1f);
		backBtnRect = new Rect (Screen.width * 0.00f, Screen.height * 0.88f, Screen.width * 0.17f, Screen.width * 0.17f * 57/148);
		playBtn = new Rect (Screen.width * 0.82f, Screen.height * 0.88f, Screen.width * 0.17f, Screen.width * 0.17f*57/148);
		// buyRect shares playBtn's place; OnGUI shows only one of them, depending on playmode.
		buyRect = new Rect (Screen.width * 0.82f, Screen.height * 0.88f, Screen.width * 0.17f, Screen.width * 0.17f*57/148);

		// The three mode buttons sit side by side at 7.5%, 37% and 67% of the width, each 25% wide
		// with a 344/383 height ratio.
		endlessRect = new Rect (Screen.width * 0.67f, Screen.height * 0.3f, Screen.width * 0.25f, Screen.width * 0.25f*344/383);
		knockoutRect= new Rect (Screen.width * 0.075f, Screen.height * 0.3f, Screen.width * 0.25f, Screen.width * 0.25f*344/383);
		timeModeRect = new Rect (Screen.width * 0.37f, Screen.height * 0.3f, Screen.width * 0.25f, Screen.width * 0.25f*344/383);
		
		bundlePurchaseRect= new Rect (Screen.width * 0.17f, Screen.height * 0.85f, Screen.width*0.65f, Screen.width*0.65f*62/497);

		if(backToMode){
			GameMode=true;
		}

		// Initial bounce range of the hand: between 25% and 40% of screen height.
		lowerRange = Screen.height * 0.25f;
		upperRange =Screen.height * 0.4f;
	}

	void Update () {

		// The hand moves 6 pixels per frame and turns at the range ends. From y = lowerRange it
		// sets movedown and climbs 6 per frame until it reaches upperRange, then moves back.
		if (showTutorial == 0||showTutorial==2) {
						if (this.positionHand.y <= lowerRange) {
								movedown = true;
								moveup = false;
						} else if (this.positionHand.y >= upperRange) {
								moveup = true;
								movedown = false;
						}
						if (moveup) {
								this.positionHand.y -= 6;
						} else if (movedown) {
								this.positionHand.y += 6;
						}
				}
		// Escape is handled only in state 1: from the bike view it loads "mainMenu3", and from the
		// mode panel it only closes the panel.
		if (showTutorial == 1) {
	
						if (Input.GetKeyDown (KeyCode.Escape)) {
								if (!GameMode) {
					Application.LoadLevel("mainMenu3");
								}
								if (GameMode) {
										GameMode = false;
								}
						}
				}

		// After a touch on a mode rect, time is paused and the selected bike's rider and body
		// texture names are saved as "bikerMesh" and "bikeMesh", along with the mode key and a
		// score of 0.
		if (playBtnClicked) {
			Time.timeScale = 0;
			// Bikes 1, 3 and 5 to 8 use the children "biker_fat-01" and "bike_body". Each must
			// exist and carry a textured material, or FindChild returns null and this line throws.
			if(bikeCount==1){
				
				string bikerMesh =bike1.transform.FindChild("biker_fat-01").transform.renderer.material.mainTexture.name;
				string bikeMesh =bike1.transform.FindChild("bike_body").transform.renderer.material.mainTexture.name;
				PlayerPrefs.SetString("bikerMesh",bikerMesh);
				PlayerPrefs.SetString("bikeMesh",bikeMesh);
				// Only the first flag that is set counts; each is set by a touch on its mode
				// button.
				if(knockoutBtnClicked){
					PlayerPrefs.SetInt("KnockOutLevel",1);
				}
				else if(endlessBtnClicked){
					PlayerPrefs.SetInt("levels",0);
				}
				else if(timemodeBtnClicked){
					PlayerPrefs.SetInt("levels",1);
				}
				PlayerPrefs.SetInt("score",0);
			}
			else if(bikeCount==3){
				
				string bikerMesh =bike3.transform.FindChild("biker_fat-01").transform.renderer.material.mainTexture.name;
				string bikeMesh =bike3.transform.FindChild("bike_body").transform.renderer.material.mainTexture.name;
				print(bikeMesh+" : "+bikerMesh);
				PlayerPrefs.SetString("bikerMesh",bikerMesh);
				PlayerPrefs.SetString("bikeMesh",bikeMesh);
				if(knockoutBtnClicked){
					PlayerPrefs.SetInt("KnockOutLevel",1);
				}
				else if(endlessBtnClicked){
					PlayerPrefs.SetInt("levels",0);
				}
				else if(timemodeBtnClicked){
					PlayerPrefs.SetInt("levels",1);
				}
				PlayerPrefs.SetInt("score",0);
			}
			else if(bikeCount==5){
				
				string bikerMesh =bike5.transform.FindChild("biker_fat-01").transform.renderer.material.mainTexture.name;
				string bikeMesh =bike5.transform.FindChild("bike_body").transform.renderer.material.mainTexture.name;
				print(bikeMesh+" : "+bikerMesh);
				PlayerPrefs.SetString("bikerMesh",bikerMesh);
				PlayerPrefs.SetString("bikeMesh",bikeMesh);
				if(knockoutBtnClicked){
					PlayerPrefs.SetInt("KnockOutLevel",1);
				}
				else if(endlessBtnClicked){
					PlayerPrefs.SetInt("levels",0);
				}
				else if(timemodeBtnClicked){
						PlayerPrefs.SetInt("levels",1);
				}
				PlayerPrefs.SetInt("score",0);
			}
			else if(bikeCount==6){
				
				string bikerMesh =bike6.transform.FindChild("biker_fat-01").transform.renderer.material.mainTexture.name;
				string bikeMesh =bike6.transform.FindChild("bike_body").transform.renderer.material.mainTexture.name;
				print(bikeMesh+" : "+bikerMesh);
				PlayerPrefs.SetString("bikerMesh",bikerMesh);
				PlayerPrefs.SetString("bikeMesh",bikeMesh);
				if(knockoutBtnClicked){
					PlayerPrefs.SetInt("KnockOutLevel",1);
				}
				else if(endlessBtnClicked){
					PlayerPrefs.SetInt("levels",0);
				}
				else if(timemodeBtnClicked){
					PlayerPrefs.SetInt("levels",1);
				}
				PlayerPrefs.SetInt("score",0);
			}
			else if(bikeCount==7){
				
				string bikerMesh =bike7.transform.FindChild("biker_fat-01").transform.renderer.material.mainTexture.name;
				string bikeMesh =bike7.transform.FindChild("bike_body").transform.renderer.material.mainTexture.name;
				print(bikeMesh+" : "+bikerMesh);
				PlayerPrefs.SetString("bikerMesh",bikerMesh);
				PlayerPrefs.SetString("bikeMesh",bikeMesh);
				if(knockoutBtnClicked){
					PlayerPrefs.SetInt("KnockOutLevel",1);
				}
				else if(endlessBtnClicked){
					PlayerPrefs.SetInt("levels",0);
				}
				else if(timemodeBtnClicked){
						PlayerPrefs.SetInt("levels",1);
				}
				PlayerPrefs.SetInt("score",0);
			}
			else if(bikeCount==8){
				
				string bikerMesh =bike8.transform.FindChild("biker_fat-01").transform.renderer.material.mainTexture.name;
				string bikeMesh =bike8.transform.FindChild("bike_body").transform.renderer.material.mainTexture.name;
				print(bikeMesh+" : "+bikerMesh);
				PlayerPrefs.SetString("bikerMesh",bikerMesh);
				PlayerPrefs.SetString("bikeMesh",bikeMesh);
				if(knockoutBtnClicked){
					PlayerPrefs.SetInt("KnockOutLevel",1);
				}
				else if(endlessBtnClicked){
					PlayerPrefs.SetInt("levels",0);
				}
				else if(timemodeBtnClicked){
					PlayerPrefs.SetInt("levels",1);
				}
				PlayerPrefs.SetInt("score",0);
			}
			else if(bikeCount==2){
				string bikerMesh =bike2.transform.FindChild("biker-v3").transform.renderer.material.mainTexture.name;
				string bikeMesh =bike2.transform.FindChild("bike_crb").transform.renderer.material.mainTexture.name;
				PlayerPrefs.SetString("bikerMesh",bikerMesh);
				PlayerPrefs.SetString("bikeMesh",bikeMesh);
				print(bikeMesh+" : "+bikerMesh);
				if(knockoutBtnClicked){
					PlayerPrefs.SetInt("KnockOutLevel",1);
				}
				else if(endlessBtnClicked){
					PlayerPrefs.SetInt("levels",0);
				}
				else if(timemodeBtnClicked){
					PlayerPrefs.SetInt("levels",1);
				}
				PlayerPrefs.SetInt("score",0);
			}
			else if(bikeCount==4){
				
				string bikerMesh =bike4.transform.FindChild("biker-v3").transform.renderer.material.mainTexture.name;
				string bikeMesh =bike4.transform.FindChild("bike_crb").transform.renderer.material.mainTexture.name;
				PlayerPrefs.SetString("bikerMesh",bikerMesh);
				PlayerPrefs.SetString("bikeMesh",bikeMesh);
				print(bikeMesh+" : "+bikerMesh);
				if(knockoutBtnClicked){
					PlayerPrefs.SetInt("KnockOutLevel",1);
				}
				else if(endlessBtnClicked){
					PlayerPrefs.SetInt("levels",0);
				}
				else if(timemodeBtnClicked){
					PlayerPrefs.SetInt("levels",1);
				}
				PlayerPrefs.SetInt("score",0);
			}
			else if(bikeCount==9){
				string bikerMesh =bike9.transform.FindChild("biker-v3").transform.renderer.material.mainTexture.name;
				string bikeMesh =bike9.transform.FindChild("bike_crb").transform.renderer.material.mainTexture.name;
				PlayerPrefs.SetString("bikerMesh",bikerMesh);
				PlayerPrefs.SetString("bikeMesh",bikeMesh);
				if(knockoutBtnClicked){
					PlayerPrefs.SetInt("KnockOutLevel",1);
				}
				else if(endlessBtnClicked){
					PlayerPrefs.SetInt("levels",0);
				}
				else if(timemodeBtnClicked){
					PlayerPrefs.SetInt("levels",1);
				}
				PlayerPrefs.SetInt("score",0);
			}
			else if(bikeCount==10){
				string bikerMesh =bike10.transform.FindChild("biker-v3").transform.renderer.material.mainTexture.name;
				string bikeMesh =bike10.transform.FindChild("bike_crb").transform.renderer.material.mainTexture.name;
				PlayerPrefs.SetString("bikerMesh",bikerMesh);
				PlayerPrefs.SetString("bikeMesh",bikeMesh);
				if(knockoutBtnClicked){
					PlayerPrefs.SetInt("KnockOutLevel",1);
				}
				else if(endlessBtnClicked){
					PlayerPrefs.SetInt("levels",0);
				}
				else if(timemodeBtnClicked){
					PlayerPrefs.SetInt("levels",1);
				}
				PlayerPrefs.SetInt("score",0);
			}
			// Cleared after one pass, but a touch still held on a mode rect sets it again on the
			// next frame, so the writes repeat.
			playBtnClicked = false;
		}

		// Every frame the current bike's price is set and its Resources texture "acN" is loaded.
		// myself is moved a fraction deltaTime×1.5 of the way to the bike plus (3.5, 2.5, 0); at
		// 60 fps that is about 2.5% of the gap per frame, so it eases in.
		if (bikeCount == 1) {

			price =0 ;

			myself.position = Vector3.Lerp (myself.position, bike1.position + new Vector3 (3.5f, 2.5f, 0), Time.deltaTime * 1.5f);
			playmode = true;
			accelerationtexture=Resources.Load<Texture2D>("ac1");
				}
		if (bikeCount == 2) {
			price = 0;
			accelerationtexture=Resources.Load<Texture2D>("ac2");
			this.myself.position = Vector3.Lerp (this.myself.position, this.bike2.position + new Vector3 (3.5f, 2.5f, 0), Time.deltaTime * 1.5f);
			playmode = true;
		}
		// From bike 3 on, playmode depends on the saved "bikeN" string being exactly "true".
		if (bikeCount == 3) {

			price = 5000;
			accelerationtexture=Resources.Load<Texture2D>("ac3");
			myself.position = Vector3.Lerp (myself.position, bike3.position + new Vector3 (3.5f, 2.5f, 0), Time.deltaTime * 1.5f);
			if (PlayerPrefs.GetString ("bike3") == "true") {
				playmode = true;
			} else {
				playmode = false;
			}
		}

		if (bikeCount == 4) {
			
			price = 8000;
			accelerationtexture=Resources.Load<Texture2D>("ac4");
			
			myself.position = Vector3.Lerp (myself.position, bike4.position + new Vector3 (3.5f, 2.5f, 0), Time.deltaTime * 1.5f);
			
			if (PlayerPrefs.GetString ("bike4") == "true") {
				playmode = true;
			} else {
				playmode = false;
			}
		}
		if (bikeCount == 5) {
			price = 13000;

			myself.position = Vector3.Lerp (myself.position, bike5.position + new Vector3 (3.5f, 2.5f, 0), Time.deltaTime * 1.5f);
			accelerationtexture=Resources.Load<Texture2D>("ac5");
			if (PlayerPrefs.GetString ("bike5") == "true") {
				playmode = true;
			} else {
				playmode = false;
			}
		}
		if (bikeCount == 6) {
			
			price = 18000;
			accelerationtexture=Resources.Load<Texture2D>("ac6");

			myself.position = Vector3.Lerp (myself.position, bike6.position + new Vector3 (3.5f, 2.5f, 0), Time.deltaTime * 1.5f);
			
			if (PlayerPrefs.GetString ("bike6") == "true") {
				playmode = true;
			} else {
				playmode = false;
			}
		}
		if (bikeCount == 7) {
			
			price = 23000;


			accelerationtexture=Resources.Load<Texture2D>("ac7");
			myself.position = Vector3.Lerp (myself.position, bike7.position + new Vector3 (3.5f, 2.5f, 0), Time.deltaTime * 1.5f);
			if (PlayerPrefs.GetString ("bike7") == "true") {
				playmode = true;
			} else {
				playmode = false;
			}
		}
		if (bikeCount == 8) {
			
			price = 28000;
	
			
			accelerationtexture=Resources.Load<Texture2D>("ac8");
			
			myself.position = Vector3.Lerp (myself.position, bike8.position + new Vector3 (3.5f, 2.5f, 0), Time.deltaTime * 1.5f);
			
			if (PlayerPrefs.GetString ("bike8") == "true") {
				playmode = true;
			} else {
				playmode = false;
			}
			
		}
		if (bikeCount == 9) {
			
			accelerationtexture=Resources.Load<Texture2D>("ac9");
			
			price = 33000;
			
			myself.position = Vector3.Lerp (myself.position, bike9.position + new Vector3 (3.5f, 2.5f, 0), Time.deltaTime * 1.5f);
			
			if (PlayerPrefs.GetString ("bike9") == "true") {
				playmode = true;
			} else {
				playmode = false;
			}
		}
		if (bikeCount == 10) {
			accelerationtexture=Resources.Load<Texture2D>("ac10");
			price = 40000;
			
			myself.position = Vector3.Lerp (myself.position, bike10.position + new Vector3 (3.5f, 2.5f, 0), Time.deltaTime * 1.5f);
			
			if (PlayerPrefs.GetString ("bike10") == "true") {
				playmode = true;
			} else {
				playmode = false;
			}
		}

		// Next is offered below bike 10 and back above bike 1, so bikeCount stays in 1 to 10.
		if (bikeCount < 10) {
			nextAvailable = true;
		} else {
			nextAvailable = false;
		}
		if (bikeCount > 1) {
			backAvailable = true;
		} else {
			backAvailable = false;
		}

		foreach (Touch touch in Input.touches) {
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
			
				// Touch positions start at the bottom-left, GUI Rects at the top-left, so y is
				// flipped before testing; at height 720 a touch at y 700 becomes 20.
				Vector2 v2dTouchPos = new Vector2 (touch.position.x, Screen.height - (touch.position.y));
				
				// A touched button is drawn slightly larger, for example from 10% to 12% of the
				// width, and goes back to its normal size when the touch moves away.
				if (backRect.Contains (v2dTouchPos)) {
					backRect = new Rect (Screen.width * 0.049f, Screen.height * 0.39f, Screen.width * 0.12f, Screen.width * 0.12f);
				} else {
					backRect = new Rect (Screen.width * 0.05f, Screen.height * 0.4f, Screen.width * 0.1f, Screen.width * 0.1f);
				}

				if (nextRect.Contains (v2dTouchPos)) {
					nextRect = new Rect (Screen.width * 0.84f, Screen.height * 0.39f, Screen.width * 0.12f, Screen.width * 0.12f);
				} else {
					nextRect = new Rect (Screen.width * 0.85f, Screen.height * 0.4f, Screen.width * 0.1f, Screen.width * 0.1f);
				}
				if (GameMode) {
					// The endless rect responds in every state but 2, while the knockout and
					// time-mode rects respond only in state 1, matching the GUI.enabled rules in
					// OnGUI.
					if (endlessRect.Contains (v2dTouchPos) && showTutorial != 2) {
						loadingbar=true;
						endlessBtnClicked = true;
						playBtnClicked = true;
						
						endlessRect = new Rect (Screen.width * 0.66f, Screen.height * 0.29f, Screen.width * 0.27f, Screen.width * 0.27f*344/383);
					}
				}
				if (GameMode ) {
					if (knockoutRect.Contains (v2dTouchPos) && showTutorial == 1) {
						loadingbar=true;
						// The flags here are crossed: touching the knockout rect sets
						// timemodeBtnClicked, and touching the time-mode rect below sets
						// knockoutBtnClicked. Update's playBtnClicked branch reads these flags to
						// choose which PlayerPrefs keys to write.
						timemodeBtnClicked = true;
						playBtnClicked = true;
						knockoutRect = new Rect (Screen.width * 0.074f, Screen.height * 0.29f, Screen.width * 0.27f, Screen.width * 0.27f*344/383);
						
					}
				}
				if (GameMode&& showTutorial==1) {
					if (timeModeRect.Contains (v2dTouchPos)) {
						loadingbar=true;
						knockoutBtnClicked = true;
						
						timeModeRect = new Rect (Screen.width * 0.36f, Screen.height * 0.29f, Screen.width * 0.27f, Screen.width * 0.27f*344/383);
						playBtnClicked = true;
					}
				}
				if(bundlePurchaseRect.Contains(v2dTouchPos)){
					bundlePurchaseRect= new Rect (Screen.width * 0.16f, Screen.height * 0.84f, Screen.width*0.67f, Screen.width*0.67f*62/497);
					
				}
				else{
					bundlePurchaseRect= new Rect (Screen.width * 0.17f, Screen.height * 0.85f, Screen.width*0.65f, Screen.width*0.65f*62/497);
					
				}

			} else {
				
				nextRect = new Rect (Screen.width * 0.85f, Screen.height * 0.4f, Screen.width * 0.1f, Screen.width * 0.1f);
				backRect = new Rect (Screen.width * 0.05f, Screen.height * 0.4f, Screen.width * 0.1f, Screen.width * 0.1f);
				
				endlessRect = new Rect (Screen.width * 0.67f, Screen.height * 0.3f, Screen.width * 0.25f, Screen.width * 0.25f*344/383);
				knockoutRect= new Rect (Screen.width * 0.075f, Screen.height * 0.3f, Screen.width * 0.25f, Screen.width * 0.25f*344/383);
				timeModeRect = new Rect (Screen.width * 0.37f, Screen.height * 0.3f, Screen.width * 0.25f, Screen.width * 0.25f*344/383);
				bundlePurchaseRect= new Rect (Screen.width * 0.17f, Screen.height * 0.85f, Screen.width*0.65f, Screen.width*0.65f*62/497);
			}
		}
		// Because loadingbar is never cleared, this call repeats every frame with the current
		// levelname once a mode is chosen.
		if (loadingbar) {
			LoadALevel(levelname);
		}
	}
	/// <summary>
	/// Starts loading the named scene asynchronously and stores the handle in async, which OnGUI
	/// reads for the progress bar.
	/// </summary>
	IEnumerator LoadALevel (string levelName){
		async = Application.LoadLevelAsync(levelName);
		yield return async;
	}
	/// <summary>
	/// Called through Invoke one second after the "Insufficient Balance!" label is shown.
	/// </summary>
	void insufficientFalse(){
		showInsufficient=false;
	}
	/// <summary>
	/// Called through Invoke one second after the "Video not available!" label is shown.
	/// </summary>
	void videoUnavailableFalse(){
		videoUnavailable = false;
	}
	/// <summary>
	/// Immediate-mode GUI. GUI.enabled is set before each button according to showTutorial, and a
	/// button that is pressed changes bikeCount, GameMode, purchases or the scene load directly.
	/// </summary>
	void OnGUI () {
		// Each GUI pass schedules insufficientFalse again. The lock button cancels earlier calls
		// before setting the flag, so the label stays about one second after the last press.
		if (showInsufficient) {
			labels.fontSize=Convert.ToInt32 (Screen.width * 0.05f);
				
			GUI.Label (new Rect (Screen.width * 0.3f, Screen.height * 0.42f, Screen.width * 1.5f, Screen.width * 0.7f*104/402), "Insufficient Balance!",labels);
			Invoke ("insufficientFalse", 1);
				}
		if (videoUnavailable) {
			labels.fontSize=Convert.ToInt32 (Screen.width * 0.05f);
			
			GUI.Label (new Rect (Screen.width * 0.3f, Screen.height * 0.42f, Screen.width * 1.5f, Screen.width * 0.7f*104/402), "Video not available!",labels);
			Invoke ("videoUnavailableFalse", 1);
				}

		// Draws the transparent full-screen texture first so the mode buttons appear over the bike
		// view.
		if (GameMode) {
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),transparent,ScaleMode.StretchToFill);

			// Endless is the only mode button enabled in tutorial state 0; state 2 disables it.
			if(showTutorial==2){
				
				GUI.enabled=false;
			}
			else{

				GUI.enabled=true;		
			}
			if (GUI.Button (endlessRect, "", endless)) {
						AdsManager.ShowUnityAdmobHeyzAp();
				print("Endless clicked heavy bike game");
				if (PlayerPrefs.GetInt ("SoundOff") == 0) {
					audio.PlayOneShot (clickSound);
				}

				// Scene choice follows the bike group: bikes 1, 3 and 5 to 8 load "endlessMode",
				// and bikes 2, 4, 9 and 10 load "heavybikeGame". Assigning async at once makes the
				// progress bar appear on the next pass.
				if (bikeCount == 1 || bikeCount==3||bikeCount==5||bikeCount==6||bikeCount==7||bikeCount==8  ) {
					
					async=Application.LoadLevelAsync("endlessMode");
					levelname="endlessMode";
					if(Application.isEditor){
						PlayerPrefs.SetInt("levels",0);
					}
				}
				if (bikeCount == 2||bikeCount==4|| bikeCount==9 || bikeCount==10) {
					async=Application.LoadLevelAsync("heavybikeGame");
					levelname="heavybikeGame";
					if(Application.isEditor){
						PlayerPrefs.SetInt("levels",0);
					}
				}
				loadingbar=true;
				backToMode=false;
					}
			// The knockout and time-mode buttons are enabled only in state 1.
			if(showTutorial==0||showTutorial==2){
				GUI.enabled=false;
			}
			else if (showTutorial==1){
				GUI.enabled=true;
			}
			// Loads the same two scenes as endless; only the editor-only "levels" value differs, 1
			// instead of 0.
			if (GUI.Button (knockoutRect, "", knockout)) {

				AdsManager.ShowUnityAdmobHeyzAp();
				if (PlayerPrefs.GetInt ("SoundOff") == 0) {
					audio.PlayOneShot (clickSound);
				}
				if (bikeCount == 1 || bikeCount==3||bikeCount==5||bikeCount==6 ||bikeCount==7||bikeCount==8)  {
					async=Application.LoadLevelAsync("endlessMode");
					levelname="endlessMode";
	
					if(Application.isEditor){
						PlayerPrefs.SetInt("levels",1);
					}
				}
				if (bikeCount == 2 || bikeCount==4|| bikeCount==9 || bikeCount==10) {
					async=Application.LoadLevelAsync("heavybikeGame");
					levelname="heavybikeGame";
					if(Application.isEditor){
						PlayerPrefs.SetInt("levels",1);
					}
				}
				loadingbar=true;
				backToMode=false;
			}
			// Loads "sceneNewEnv" or "heavyBikeEnvoirment" by bike group; in the editor it writes
			// "KnockOutLevel", the key the time-mode touch flag also leads to in Update.
			if (GUI.Button (timeModeRect, "", timeMode)) {
				AdsManager.ShowUnityAdmobHeyzAp();

				if (PlayerPrefs.GetInt ("SoundOff") == 0) {
					audio.PlayOneShot (clickSound);
				}
				if (bikeCount == 1 || bikeCount==3 ||bikeCount==5 ||bikeCount==6 || bikeCount==7|| bikeCount==8) {
					async=Application.LoadLevelAsync("sceneNewEnv");
					levelname="sceneNewEnv";
					if(Application.isEditor){
						PlayerPrefs.SetInt("KnockOutLevel",1);
					}
				}
				if (bikeCount == 2||bikeCount==4|| bikeCount==9 || bikeCount==10) {
					async=Application.LoadLevelAsync("heavyBikeEnvoirment");
					levelname="heavyBikeEnvoirment";
					if(Application.isEditor){
						PlayerPrefs.SetInt("KnockOutLevel",1);
					}
				}
				loadingbar=true;
				backToMode=false;
			}
			// The panel's back button works in states 1 and 2; pressing it closes the panel,
			// resumes time and saves state 1, which ends the tutorial.
			if(showTutorial==0){
				GUI.enabled=false;
			}
			else if(showTutorial==2||showTutorial==1){
				
				GUI.enabled=true;
			}
			if (GUI.Button (backBtnRect, "", back)) {
				if (PlayerPrefs.GetInt ("SoundOff") == 0) {
					audio.PlayOneShot (clickSound);
				}
				GameMode = false;
				backToMode=false;
				PlayerPrefs.SetInt("show",1);
				showTutorial=1;
				Time.timeScale=1;

			}
		}
		// The fill width is 25% of the screen width × async.progress; at width 1000 and progress
		// 0.5 it is 125 pixels. From 0.9, a fill of 0.97 of the bar is drawn over it.
		if(async!=null){
			GUI.DrawTexture(new Rect(Screen.width-Screen.width*0.7f,Screen.height*0.9f,Screen.width*0.15f,Screen.width*0.15f*82/512),loadingtext);
			GUI.DrawTexture(new Rect(Screen.width-Screen.width*0.5f,Screen.height*0.9f,Screen.width*0.25f,Screen.width*0.25f*72/853),emptyProgressBar);
			GUI.DrawTexture(new Rect(Screen.width-Screen.width*0.495f,Screen.height*0.905f,Screen.width*0.25f*async.progress,Screen.width*0.24f*31/512),fullProgressBar);

			if(async.progress>=0.9f){
				GUI.DrawTexture(new Rect(Screen.width-Screen.width*0.495f,Screen.height*0.905f,Screen.width*0.25f*0.97f,Screen.width*0.24f*31/512),fullProgressBar);
			}
		}
		if (!GameMode) {

			// The acceleration image is centred: x = (w − 0.25w)/2 = 0.375w.
			GUI.DrawTexture (new Rect ((Screen.width - Screen.width * 0.25f)/2,  Screen.height * 0.04f, Screen.width * 0.25f, Screen.width * 0.25f*171/237), accelerationtexture);
			labels.fontSize=Convert.ToInt32 (Screen.width * 0.02f);		
			GUI.DrawTexture(new Rect(Screen.width*0.78f,Screen.height*0.028f,Screen.width*0.2f,Screen.width*0.2f*112/450),scorebar);
			GUI.DrawTexture(new Rect(Screen.width*0.02f,Screen.height*0.028f,Screen.width*0.2f,Screen.width*0.2f*104/446),scorebarFlipped);
			GUI.Label (new Rect (Screen.width * 0.87f, Screen.height * 0.047f, Screen.width * 0.1f, Screen.width * 0.1f), cash.ToString (),labels);
			// Bikes 1 and 2 show "Free " instead of their price, which is 0.
			if (bikeCount > 2) {
				GUI.Label (new Rect (Screen.width * 0.11f, Screen.height * 0.047f, Screen.width * 0.1f, Screen.width * 0.1f), price.ToString (),labels);
			} else {
				GUI.Label (new Rect (Screen.width * 0.11f, Screen.height * 0.047f, Screen.width * 0.1f, Screen.width * 0.1f), "Free ",labels);
			}
			// Back is enabled in state 0 except on bike 2, always in state 1, and never in state
			// 2.
			if (backAvailable) {
				if(showTutorial==0 && bikeCount!=2){
					GUI.enabled=true;
				}
				else if(showTutorial==1){
						GUI.enabled=true;
						}
				else{
						GUI.enabled=false;
						}
				if (GUI.Button (backRect,"", backBtn)) {
					if(bikeCount==1){

					}
					else{
						// Each branch lowers bikeCount by one; bike 1 is left unchanged.
						if (bikeCount == 2) {
							bikeCount = 1;
						}
						else if (bikeCount == 3) {
							bikeCount = 2;
						}
						else if (bikeCount == 4) {
							bikeCount = 3;
						}
						else if (bikeCount == 5) {
							bikeCount = 4;
						}
						else if (bikeCount == 6) {
							bikeCount = 5;
						}
						else if (bikeCount == 7) {
							bikeCount = 6;
						}
						else if (bikeCount == 8) {
							bikeCount = 7;
						}
						else if (bikeCount == 9) {
							bikeCount = 8;
						}
						else if (bikeCount == 10) {
							bikeCount = 9;
						}
					}
				}
			}

			if (nextAvailable) {
				if (GUI.Button (nextRect, "", nextBtn)) {
					// In state 0, next moves the hand to point at the play area. Rotating 180°
					// about the centre maps (x, y) to (w − x, h − y), so the hand drawn at 7%
					// width and 10–25% height shows near the lower right.
					if(showTutorial==0){
						this.handRect=new Rect(Screen.width*0.85f,Screen.height*0.5f,Screen.width*0.06f,Screen.width*0.06f*336/210);
						angle=180;
						positionHand.x =Screen.width*0.07f;
						lowerRange=Screen.height*0.1f;
						upperRange =Screen.height * 0.25f;
					}
					// Each branch raises bikeCount by one; bike 10 is left unchanged.
					if (bikeCount == 1) {
						bikeCount = 2;
					}
					else if (bikeCount == 2) {
						bikeCount = 3;
					}
					else if (bikeCount == 3) {
						bikeCount = 4;
					}
					else if (bikeCount == 4) {
						bikeCount = 5;
					}
					else if (bikeCount == 5) {
						bikeCount = 6;
					}
					else if (bikeCount == 6) {
						bikeCount = 7;
					}
					else if (bikeCount == 7) {
						bikeCount = 8;
					}
					else if (bikeCount == 8) {
						bikeCount = 9;
					}
					else if (bikeCount == 9) {
						bikeCount = 10;
					}
					else if (bikeCount == 10) {
						
					}
				}
			}
			// Play is enabled in state 0 only on bike 2, where the tutorial expects it, and always
			// in state 1.
			if(showTutorial==0 && bikeCount==2){
				GUI.enabled=true;
			}
			else if(showTutorial==1){
				GUI.enabled=true;
			}
			else{
				GUI.enabled=false;
			}
			if (playmode) {
				if (GUI.Button (playBtn, "", play)) {
					print("play clicked");
					// In state 0, play switches to the white hand and bounces it between 50% and
					// 70% height at 80% width, near the mode buttons.
					if(showTutorial==0){
						hand = whiteHand;
						angle=10;
						positionHand.x=Screen.width*0.8f;
						positionHand.y=Screen.height*0.7f;
						lowerRange=Screen.height*0.5f;
						upperRange=Screen.height*0.7f;

					}
					if (PlayerPrefs.GetInt ("SoundOff") == 0) {
						audio.PlayOneShot (clickSound);
					}
					// Opens the mode panel; the chosen bike is read later, when a mode is touched.
					GameMode = true;
				}
				// On bike 2 the bundle button fills the lower strip and is disabled in state 0;
				// other playable bikes show bikeSelectTexture there.
				if (bikeCount == 2) {
					if(showTutorial==0){
						
						GUI.enabled=false;
					}
					else if(showTutorial==1){
						
						GUI.enabled=true;
					}
					if(GUI.Button(bundlePurchaseRect,"",bundlePurchase)){
					}
				}
				else{

					GUI.DrawTexture(new Rect( Screen.width*0.17f,Screen.height*0.85f, Screen.width*0.65f,Screen.width*0.65f*62/497),bikeSelectTexture);			                
				}
			}
			else {
					// A locked bike the player cannot afford shows the watch-video and lock
					// buttons; for example, cash 1000 on bike 3 (price 5000).
					if(cash<price){
						if(GUI.Button(bundlePurchaseRect,"",watchVideo)){

							unlockVideo();
						}

						if(GUI.Button(buyRect,"",buyLock)){
			
							CancelInvoke("insufficientFalse");
							showInsufficient=true;
						}
					}
					// The "bikeN" key unlocked is chosen by the name of the first collider the ray
					// from myself hits to the left within 10 units. Cash is then reduced by price
					// and saved, for example 6000 − 5000 = 1000.
					if(cash>=price){
						GUI.DrawTexture(new Rect( Screen.width*0.17f,Screen.height*0.85f, Screen.width*0.65f,Screen.width*0.65f*62/497),bikeSelectTexture);
										
						if (GUI.Button (buyRect, "", buy) && cash >= price) {
			
							if (PlayerPrefs.GetInt ("SoundOff") == 0) {
								bgMusic.audio.PlayOneShot (purchaseSound);
								}
							RaycastHit hit = new RaycastHit();
			
							if (Physics.Raycast (myself.position, Vector3.left, out hit, 10)) {
								print (hit.collider.gameObject.name);
				
								if (hit.collider.gameObject.name.Equals ("bike2")) {
									PlayerPrefs.SetString ("bike2", "true");
								}
								if (hit.collider.gameObject.name.Equals ("bike3")) {
									PlayerPrefs.SetString ("bike3", "true");
								}
								if (hit.collider.gameObject.name.Equals ("bike4")) {
									PlayerPrefs.SetString ("bike4", "true");
								}
								if (hit.collider.gameObject.name.Equals ("bike5")) {
									PlayerPrefs.SetString ("bike5", "true");
								}
								if (hit.collider.gameObject.name.Equals ("bike6")) {						
									PlayerPrefs.SetString ("bike6", "true");
								}
								if (hit.collider.gameObject.name.Equals ("bike7")) {
									PlayerPrefs.SetString ("bike7", "true");
								}
								if (hit.collider.gameObject.name.Equals ("bike8")) {
									PlayerPrefs.SetString ("bike8", "true");
								}
								if (hit.collider.gameObject.name.Equals ("bike9")) {
									PlayerPrefs.SetString ("bike9", "true");
								}
								if (hit.collider.gameObject.name.Equals ("bike10")) {
									PlayerPrefs.SetString ("bike10", "true");
								}
							}

							cash = cash - price;
							PlayerPrefs.SetInt ("cash", cash);
							PlayerPrefs.Save ();
						}
					}
			}
			// This back button works only in state 1 and returns to "mainMenu3"; in state 2 it
			// keeps whatever GUI.enabled the step before left.
			if(showTutorial==0){
				GUI.enabled=false;
			}
			else if(showTutorial==1){
				GUI.enabled=true;
			}
			if (GUI.Button (backBtnRect, "", back)) {
				if (PlayerPrefs.GetInt ("SoundOff") == 0) {
					audio.PlayOneShot (clickSound);
				}
				backToMode=false;
				Application.LoadLevel("mainMenu3");
			}
				}
				// RotateAroundPivot changes GUI.matrix for the rest of this pass, so the hand is
				// drawn last, after every button.
				if (showTutorial == 0&&!loadingbar) {	
			GUIUtility.RotateAroundPivot(angle,new Vector2(Screen.width/2,Screen.height/2));	
						GUI.DrawTexture (new Rect (positionHand.x, positionHand.y, Screen.width * 0.06f, Screen.width * 0.06f * 336 / 210), hand);
			
				}
				// In state 2 the hand is rotated −125° about the centre toward the panel's back
				// button. Its y starts at −0.2h once and Update bounces it between −0.2h and
				// −0.1h. On the first pass the rotation still uses the previous angle, because
				// angle is set after RotateAroundPivot.
				if (showTutorial == 2) {
			hand=whiteHand;
			GUIUtility.RotateAroundPivot(angle,new Vector2(Screen.width/2,Screen.height/2));
			angle=-125;
			if(setonce){
				positionHand.y=-Screen.height*0.2f;
				setonce=false;
			}

			positionHand.x =Screen.width*0.5f;
			lowerRange=-Screen.height*0.2f;
			upperRange=-Screen.height*0.1f;

			GUI.DrawTexture (new Rect (positionHand.x, positionHand.y, Screen.width * 0.06f, Screen.width * 0.06f * 336 / 210), hand);
		}
}
	/// <summary>
	/// Shows the rewarded video only when Unity Ads reports it is ready; otherwise nothing happens
	/// and no message is set.
	/// </summary>
	void unlockVideo(){
		if (Advertisement.IsReady ()) {
			ShowOptions options = new ShowOptions ();
			options.resultCallback = HandleShowResult;
			Advertisement.Show (zoneId, options);
		}
	}
	/// <summary>
	/// Only a finished view unlocks the bike; skipped or failed views change nothing.
	/// </summary>
	void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			unlockthisBike();
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}
	/// <summary>
	/// Unlocks the current bike when a completed view is reported through this callback.
	/// </summary>
	void onMediaFinished (bool viewCompleted)
	{
		if (viewCompleted) {
			unlockthisBike();
		} else {
		}
	}
	/// <summary>
	/// Unlocks the bike selected when the callback runs, and saves at once; bikes 1 and 2 have no
	/// key here because they are always playable.
	/// </summary>
	void unlockthisBike(){
		if (bikeCount == 3) {
			PlayerPrefs.SetString ("bike3", "true");
			PlayerPrefs.Save ();
		}
		else if (bikeCount == 4) {
			PlayerPrefs.SetString ("bike4", "true");
			PlayerPrefs.Save ();
		}
		else if (bikeCount == 5) {
			PlayerPrefs.SetString ("bike5", "true");
			PlayerPrefs.Save ();
		}
		else if (bikeCount == 6) {
			PlayerPrefs.SetString ("bike6", "true");
			PlayerPrefs.Save ();
		}
		else if (bikeCount == 7) {
			PlayerPrefs.SetString ("bike7", "true");
			PlayerPrefs.Save ();
		}
		else if (bikeCount == 8) {
			PlayerPrefs.SetString ("bike8", "true");
			PlayerPrefs.Save ();
		}
		else if (bikeCount == 9) {
			PlayerPrefs.SetString ("bike9", "true");
			PlayerPrefs.Save ();
		}
		else if (bikeCount == 10) {
			PlayerPrefs.SetString ("bike10", "true");
			PlayerPrefs.Save ();
		}
	}
	/// <summary>
	/// Writes "true" for bikes 3 to 10 and saves; Start calls it when "bundlePurchase" is "true".
	/// </summary>
	void unlockAllBikes(){
		PlayerPrefs.SetString ("bike3", "true");
		PlayerPrefs.SetString ("bike4", "true");
		PlayerPrefs.SetString ("bike5", "true");
		PlayerPrefs.SetString ("bike6", "true");
		PlayerPrefs.SetString ("bike7", "true");
		PlayerPrefs.SetString ("bike8", "true");
		PlayerPrefs.SetString ("bike9", "true");
		PlayerPrefs.SetString ("bike10", "true");
		PlayerPrefs.Save ();
	}
	void OnEnable () {
	}
	
	void OnDisable () {
		}
	void verification(string data,string signature){
		verify();
		}

   
	void verify(){
		}
	void onModuleLoaded (string placement) {
		print ("Ad successfully loaded");
		
	}
	
	void onModuleClosed (string placement) {
		print ("Ad closed by user");
	}

	/// <summary>
	/// A load failure that is not about caching sets videoUnavailable, which OnGUI shows for about
	/// one second.
	/// </summary>
	void onModuleFailed (string placement, string error, bool cached) {
		
		if(cached){
			print ("Ad failed to cache");
		}else{
			videoUnavailable=true;
			print ("Ad failed to load");
			
		}
	}

	void onModuleCached (string placement) {
		print ("Ad successfully cached");
	}
	
}
