/*
 * Drives the player's bike rider in an endless mode: it reads saved settings at start, turns
 * touches (or GUI buttons in the editor) into punch, kick and stamina-purchase requests, and plays
 * the matching animations and sounds. FixedUpdate samples touches and raises request flags; Update
 * consumes them, spends stamina and schedules Invoke timers (punchOn, attackOn, stuntOn, setter)
 * that later clear the busy flags. OnCollisionEnter counts opponent hits in attackCount and picks
 * a wobble, a recoverable crash ended by crashOn, or death, which spawns a ragdoll and schedules
 * gameover. Much of the state is static and shared with scripts such as endlessmodeGraphics,
 * opponentMovement and translate, so Start resets many of these values each run.
 */
using UnityEngine;

public class endlessTallguyControl : MonoBehaviour {
    public Transform ragdoll;
    public Transform ragdoll_rigid;
    public Transform timefinish;
    public Transform nitroLeft, nitroRight;
    public Transform ragdollprefab;
    public Transform rightTarget,leftTarget;
    /// <summary>
    /// Assigned in soundOn from this object's AudioSource.
    /// </summary>
    public static AudioSource audioSource;
    public Texture purchase;
    public Texture notEnoughCash;
    public Texture buyIt;
    public Transform shadow;
    public Transform scorePopup;
    /// <summary>
    /// Cycles through 1 to 4 in Update to pick the next stunt clip.
    /// </summary>
    int stuntCount =0;
    /// <summary>
    /// Both are loaded from the "cash" pref in Start. Stunts add to score, the skip button
    /// subtracts from it, and the stamina touch area checks it against 1000.
    /// </summary>
    public static int cash,score;
    public Transform player;
    /// <summary>
    /// Recomputed in FixedUpdate only while racing, with a formula chosen by the levels pref.
    /// </summary>
    public static  float speed,triggerDistance;
    /// <summary>
    /// scoreOnce and playAnimationOnce are set true again by punchOn and attackOn; lifeEnd becomes
    /// true on any death path.
    /// </summary>
    public static bool playAnimationOnce,scoreOnce,lifeEnd;
    public static float distance;
    public GameObject raceSound;
    /// <summary>
    /// Counted opponent hits. At 3, 6 and 12 the rider has a recoverable crash; at 9 or more the
    /// rider dies; other counts only wobble the bike.
    /// </summary>
    public static int attackCount;
    
    
    public AnimationClip race;
    public AnimationClip idle;
    public AnimationClip kick;
    public AnimationClip punch;
    public AnimationClip death;
    public AnimationClip survive;
	public AnimationClip boost;
    public AnimationClip oneWheeling;
    public AnimationClip unstable;
    public AnimationClip stunt2;
    public AnimationClip stunt3;
    public AnimationClip stunt1;
    public static bool hitOnce;
    public bool skipClicked;
    /// <summary>
    /// Rises with attackCount and is reset by crashOn and continueGame; the lifeBar branch in
    /// FixedUpdate acts only while it is 0.
    /// </summary>
    public int counter;

    public WheelCollider rearWheel1;

    Rect stuntRect;
    Rect stuntBtnRect;
    Rect rightPunchRect;
    Rect rightKickRect;
    Rect rightKickBtnRect;
    Rect skipRect;
    Rect staminaRect;
    /// <summary>
    /// Blink timer for the empty stamina bar; it starts at 2 and toggles hover each time it falls
    /// to 1.5, so the colour flips about every 0.5 s.
    /// </summary>
    float myTimer = 2.0f;
    bool hover = true; 
    public bool stuntbool;
    /// <summary>
    /// Lets each event play its one-shot sound only once, until crashOn or unstablebike sets it
    /// true again.
    /// </summary>
    bool audioplayOnce;
    /// <summary>
    /// attackOnce and punchOnce limit requests to one per second; setter, invoked 1 s later, sets
    /// both true again.
    /// </summary>
    bool attackOnce;
	/// <summary>
	/// Request flags set by touches in FixedUpdate or by the editor GUI buttons, and consumed and
	/// cleared in Update.
	/// </summary>
	bool leftPunchbool;
	bool leftAttackbool;
	bool flyoverStart;
    bool stuntOnce,punchOnce;
    	
    public AudioClip surviveSound;
    public AudioClip deathSound;
    public AudioClip kickSound;
    public AudioClip hitSound;
    public AudioClip hitgrunt;
    public AudioClip grunt;
    bool cameraScripton,isStunting,stuntScore;
    public static bool rivalOnLeft,rivalOnRight,isdead,startGame;
    public Transform raycastpunch, raycastkick;
    public GUIStyle stuntstyle;
    public GUIStyle punchstyle;
    public GUIStyle kickstyle;
    public GUIStyle skipstyle;
	public bool isAttacking,crash,oneWheel;
	endlessmodeGraphics script;
	int levels;
	public static bool timeover;
	/// <summary>
	/// Ensures a run of contacts adds only one hit until crashOn or unstablebike sets it true
	/// again.
	/// </summary>
	bool countonce;
	public bool staminaBarCollision;
	/// <summary>
	/// Each punch or kick costs one point, and endlessmodeGraphics.MAX_HEALTH is moved in step with
	/// it.
	/// </summary>
	public static int staminaBarCounter;
	public static bool emptyStamina;
	public static bool makestaminaempty;
    public bool boostbool;
    /// <summary>
    /// Lets the hurdle and gangster death sequences run only once; continueGame sets it true again.
    /// </summary>
    bool collideOnce;

    /// <summary>
    /// When 0, actions are allowed only while the root translate component's tilt equals a specific
    /// step value, and tutorialScript state is updated; when 1, actions are not gated.
    /// </summary>
    int showTutorial;
	/// <summary>
	/// Public one-shot requests that FixedUpdate handles and then clears.
	/// </summary>
	public bool lifeBar,continueGame;
    /// <summary>
    /// Resource names of the rider and bike textures, read from prefs in Start and reused for the
    /// ragdoll.
    /// </summary>
    string biker,bike;

	/// <summary>
	/// Invoked 1.5 s after Start. It turns the engine and race audio on or off according to the
	/// SoundOff pref.
	/// </summary>
	void soundOn(){
				if (PlayerPrefs.GetInt ("SoundOff") == 0) {
					audioSource = GetComponent<AudioSource>();
					audio.playOnAwake = true;
					audio.Play ();
					audio.enabled = true;
					raceSound.audio.enabled = true;

				} else {
					audio.Pause ();
					audio.enabled = false;
		 			raceSound.audio.enabled = false;
				}
		}
    // Use this for initialization
    void Start()
	{
        showTutorial = PlayerPrefs.GetInt("show");
        lifeBar = false;
        continueGame = false;
        
        collideOnce = true;
        playAnimationOnce = true;
		script = GameObject.Find ("graphics").GetComponent<endlessmodeGraphics> ();
		boostbool = false;
		staminaBarCollision = false; 
		countonce = true;
		counter = 0;
		attackCount = 0;
		levels = PlayerPrefs.GetInt ("levels");
		timeover = false;
		lifeEnd = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		skipClicked = false;
		startGame = false;
		stuntCount = 0;
		isAttacking = false;
        crash = false;
        isdead = false;
        attackOnce = true;
        punchOnce = true;
        stuntOnce = true;
        hitOnce = true;
        score = 0;
        cash = 0;
		// Width keeps a 45:464 ratio scaled by 0.8. For example, on a 1280-wide screen it is
		// 1280*0.8*45/464 ≈ 99 px, spanning half the screen height from 20% down.
		staminaRect = new Rect (0, Screen.height*0.2f, Screen.width*0.8f*45/464, Screen.height*0.5f);
        cash = PlayerPrefs.GetInt("cash");
        score = PlayerPrefs.GetInt("cash");
		speed = 1000;
        audioplayOnce = true;
        // These GUI rects use a top-left origin and are sized from screen width, so the buttons
        // stay square on any aspect ratio.
        stuntRect = new Rect(Screen.width*0.022f, Screen.height * 0.4f, Screen.width * 0.15f, Screen.width*0.15f);
        stuntBtnRect = new Rect(Screen.width * 0.022f, Screen.height * 0.4f, Screen.width * 0.15f, Screen.width*0.14f);
        rightKickRect=new Rect(Screen.width-Screen.width*0.14f, Screen.height-Screen.width*0.14f, Screen.width*0.14f, Screen.width*0.14f);
        rightPunchRect =new Rect(Screen.width*0.00f, Screen.height-Screen.width*0.14f, Screen.width*0.14f, Screen.width*0.14f);
		// Keeps a 365:59 ratio and is centred vertically. On a 1000-wide screen it is 300 px wide
		// and about 48.5 px tall, at x = 620.
		skipRect = new Rect (Screen.width*0.62f,(Screen.height-Screen.width*0.3f*59/365)/2,Screen.width*0.3f, Screen.width*0.3f*59/365);
        stuntScore = true;

		// Under Unity's legacy Animation, higher layers take precedence when clips overlap.
		player.animation [idle.name].layer = 0;
		player.animation [race.name].layer = 1;//give layers to animations
		player.animation [kick.name].layer = 2;
		player.animation [punch.name].layer = 3;  
		player.animation [death.name].layer = 4;  
		player.animation [survive.name].layer = 5;  
		player.animation [boost.name].layer = 6;  
		// The rider idles until the race starts.
		player.animation.Play ("idle", PlayMode.StopAll);
		Invoke("soundOn",1.5f );

		biker = PlayerPrefs.GetString("bikerMesh");
		bike = PlayerPrefs.GetString("bikeMesh");
		player.FindChild("biker-v3").transform.renderer.material.mainTexture = Resources.Load(biker) as Texture;
		player.FindChild("bike_crb").transform.renderer.material.mainTexture = Resources.Load(bike) as Texture;
		// Punch and kick play at double speed.
		player.animation[punch.name].speed =2.0f;
        player.animation[kick.name].speed = 2.0f;
        
    }

    void FixedUpdate() 
	{
		// While counter is 0, attackCount is dropped to the multiple of 3 below it: 2 becomes 0, 5
		// becomes 3, 7 becomes 6. Exactly 3, 6, and 9 or more are left as they are.
		if (lifeBar) {
			if(counter==0 && attackCount<3){
			attackCount = 0;
			}else if(counter==0 && attackCount>3 && attackCount<6){
				attackCount = 3;
			}else if(counter==0 && attackCount>6 && attackCount<9){
				attackCount = 6;
			} 
			
				lifeBar= false;
		}

		// Revives the rider after a death: removes the ragdoll, refills stamina to INITIAL_HEALTH,
		// shows the rider mesh again, resets the hit counters and the collider, sets collideOnce
		// true again and restores audio.
		if (continueGame) {
				
					Destroy (ragdoll.gameObject);
					crash = false;
					isdead = false;
					staminaBarCounter = endlessmodeGraphics.INITIAL_HEALTH;
					player.FindChild ("biker-v3").gameObject.SetActive (true);
					attackCount = 0;
					counter = 0;
					shadowsOff ();
					BoxCollider box = player.GetComponent<BoxCollider> ();
		
					// Restores the narrower riding collider, which the death paths widen to 0.84
					// with a centre of 0.45.
					box.center = new Vector3 (-0.03f, box.center.y, box.center.z);
		
					box.size = new Vector3 (0.5f, box.size.y, box.size.z);
		
					collideOnce = true;
					raceSound.SetActive (true);
					audio.enabled = true;
					raceSound.audio.enabled = true;
					continueGame = false;
			}
        // With levels 0, distance grows with z from an offset of 1016, and triggerDistance is the
        // gap left to timefinish. With levels 1, distance itself is that remaining gap.
        if (levels == 0) {
            if (startGame && !crash && !isdead) {
                distance = 1016 + player.position.z;
                triggerDistance = timefinish.position.z - player.position.z;
            }
        } else if (levels == 1) {
			if(startGame && !crash && !isdead ){
                distance = timefinish.position.z - player.position.z;
            }
        }

        // Holds the crashed bike still on every physics step.
        if (crash) {
			player.rigidbody.velocity=Vector3.zero;
			player.rigidbody.angularVelocity = Vector3.zero;
        }

        // Touch handling runs only on device; in the editor the OnGUI buttons set the request
        // flags instead.
        if (Application.isEditor)
        {
        }else{
        if (handleArrow.start)
            startGame = true;

        if (startGame && !isdead && !crash)
            {
                // Touch positions have a bottom-left origin, so y is flipped to match the top-left
                // GUI Rects.
                for (int i = 0; i < Input.touchCount; ++i)
                {
                    Touch touch = Input.GetTouch(i);
                    if ((touch.phase != TouchPhase.Ended) && (touch.phase != TouchPhase.Canceled))
                    {
                        Vector2 touchPos = new Vector2(touch.position.x, Screen.height - touch.position.y);

                        if (rightPunchRect.Contains(touchPos))
                        {
                            if (showTutorial == 1 || (showTutorial == 0 && player.root.GetComponent<translate>().tilt == 17))
                            {
                                // While held, the button rect grows from 0.14 to 0.16 of screen
                                // width, which also enlarges the drawn GUI button; ending the
                                // touch restores it.
                                rightPunchRect = new Rect(Screen.width * 0.00f, Screen.height - Screen.width * 0.15f, Screen.width * 0.16f, Screen.width * 0.16f);
                                if (punchOnce)
                                {
                                    leftPunchbool = true;
                                    punchOnce = false;
                                    Invoke("setter", 1.0f);
                                }
                            }
                        }
                        else
                            rightPunchRect = new Rect(Screen.width * 0.00f, Screen.height - Screen.width * 0.14f, Screen.width * 0.14f, Screen.width * 0.14f);

                        // Touching the stamina bar requests a refill, which needs score of 1000 or
                        // more; otherwise the not-enough-cash overlay is flagged. In the tutorial
                        // this works only at step 3, and it moves tilt to 10 and resumes play.
                        if (staminaRect.Contains(touchPos))
                        {
                            if (showTutorial == 1 || (showTutorial == 0 && player.root.GetComponent<translate>().tilt == 3))
                            {
                                if (showTutorial == 0)
                                {
                                    transform.root.GetComponent<translate>().tilt = 10;
                                    tutorialScript.demoMode = "play";
                                    tutorialScript.changeOnce = false;
                                }
                                emptyStamina = true;
                                showPurchase = false;
                                if (score >= 1000)
                                    insufficientCash = false;
                                else if (score < 1000)
                                {
                                    insufficientCash = true;
                                    showStatus = true;
                                }
                            }
                        }

                        if (rightKickRect.Contains(touchPos))
                        {
                            if (showTutorial == 1 || (showTutorial == 0 && player.root.GetComponent<translate>().tilt == 11))
                            {
                                rightKickRect = new Rect(Screen.width - Screen.width * 0.15f, Screen.height - Screen.width * 0.15f, Screen.width * 0.16f, Screen.width * 0.16f);
                                if (attackOnce)
                                {
                                    leftAttackbool = true;
                                    attackOnce = false;
                                    Invoke("setter", 1.0f);
                                }
                            }
                        }
                        else
                            rightKickRect = new Rect(Screen.width - Screen.width * 0.14f, Screen.height - Screen.width * 0.14f, Screen.width * 0.14f, Screen.width * 0.14f);
                    }
                    else
                    {
                        rightKickRect = new Rect(Screen.width - Screen.width * 0.14f, Screen.height - Screen.width * 0.14f, Screen.width * 0.14f, Screen.width * 0.14f);
                        rightPunchRect = new Rect(Screen.width * 0.00f, Screen.height - Screen.width * 0.14f, Screen.width * 0.14f, Screen.width * 0.14f);
                        stuntRect = new Rect(Screen.width * 0.022f, Screen.height * 0.4f, Screen.width * 0.15f, Screen.width * 0.15f);
                        stuntbool = false;
                        leftPunchbool = false;
                        leftAttackbool = false;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Runs 1 s after a punch or kick touch and sets both limit flags true again.
    /// </summary>
    void setter() {
        attackOnce = true;
        punchOnce = true;
    }
	void toggleHover(){
		if (hover) {
			hover = false;
		}  else {
				hover = true;}
	}

	/// <summary>
	/// insufficientCash, showStatus and showPurchase drive the OnGUI overlays; unstability blocks
	/// the race animation during a wobble.
	/// </summary>
	bool insufficientCash;
	bool showStatus=false;
	bool showPurchase=false;
	bool playOnce;
	bool unstability;
	void Update()
	{
		// In the tutorial, race sound follows demoMode: on for play, off for pause unless tilt is
		// 12 or 10.
		if (showTutorial == 0) {
				//...and if tutorial to play is pressed..
				if (tutorialScript.demoMode == "play") {
						//...and if the sound is allowed to play..
						if (PlayerPrefs.GetInt ("SoundOff") == 0)
								raceSound.audio.enabled = true;
				//...then if tutorial to pause is pressed...
				} else if (tutorialScript.demoMode == "pause") {
						//.if any tutorial is not on..			
						if (player.root.GetComponent<translate> ().tilt != 12 
							&& player.root.GetComponent<translate> ().tilt != 10) {
								//...and if sound is allowed to play...
								if (PlayerPrefs.GetInt ("SoundOff") == 0)
										raceSound.audio.enabled = false;
						}
				
				}
				//if fuel is completed..
				if (makestaminaempty) {
						// Another script can set makestaminaempty to zero the stamina; it is
						// cleared here after one use.
						staminaBarCounter = 0;
						makestaminaempty = false;
				}
		}
        // A stamina pickup adds one point, capped at INITIAL_HEALTH, and MAX_HEALTH rises with it.
        if (staminaBarCollision) {
            if(staminaBarCounter < endlessmodeGraphics.INITIAL_HEALTH)
            {
                staminaBarCounter++;
				endlessmodeGraphics.MAX_HEALTH++;
            }
                  
            staminaBarCollision = false;
        }
		// With no stamina, the bar texture alternates between green and red as hover toggles.
		if (staminaBarCounter == 0) {
		myTimer -= Time.deltaTime;
			if (myTimer <= 1.5f) {
				toggleHover();
				myTimer = 2;
			} 
	 	if(hover){script.staminaBar = Resources.Load<Texture2D>("staminabr-Green_BG");}else{script.staminaBar = Resources.Load<Texture2D>("staminabr-red_BG");}
			
        	
        }
		if (timeover) {
			raceSound.SetActive(false);
		}

        // The race or boost clip is replayed only when no punch, kick, crash, wobble, stunt or
        // opponent animation is active. Engine pitch is 1.2 for racing and 1.45 for boosting.
        if (!isAttacking && startGame && !crash && !isdead && !unstability && !isStunting && !timeover && !player.GetComponent<opponentMovement>().playingAnim)
        {
            if (!boostbool)
            {
                if (showTutorial == 1)
                {
                    player.animation.Play(race.name, PlayMode.StopAll);

                }
                else if (showTutorial == 0)
                {
                    // In the tutorial the race clip plays once and restarts only while demoMode is
                    // "play".
                    player.animation[race.name].wrapMode = WrapMode.Once;
                    if (tutorialScript.demoMode.Equals("play"))
                    {
                        player.animation.Play(race.name, PlayMode.StopAll);
                    }
                }
                    audio.Pause();
                	raceSound.SetActive(true);				
					raceSound.audio.pitch =1.2f;			
            }
            else if (boostbool)
            {
				

                player.animation.Play(boost.name, PlayMode.StopAll);
				nitroLeft.gameObject.SetActive(true);
			    nitroRight.gameObject.SetActive(true);
				
				raceSound.audio.pitch =1.45f;
            }
        }
        if (startGame && !isdead && !crash) {
        
			// A punch costs one stamina point and ends through punchOn after 1 s. With zero
			// stamina the purchase prompt is shown instead, and any pending "purchasing" hide is
			// cancelled so OnGUI can reschedule it.
			if (leftPunchbool) {
				if(staminaBarCounter>0){
						staminaBarCounter--;
						endlessmodeGraphics.MAX_HEALTH--;
						isAttacking = true;
						audio.PlayOneShot (kickSound);
						audio.PlayOneShot (grunt);
						player.animation.Play (punch.name, PlayMode.StopAll);
             			Invoke("punchOn",1.0f);
				}else if(staminaBarCounter==0){
				showPurchase=true;
				CancelInvoke("purchasing");
			}
				leftPunchbool = false;
        	    }

			if (leftAttackbool) {
					if(staminaBarCounter>0){
						staminaBarCounter--;
						endlessmodeGraphics.MAX_HEALTH--;
						isAttacking = true;					
						audio.PlayOneShot (kickSound);
						audio.PlayOneShot(grunt);
						player.animation.Play (kick.name, PlayMode.StopAll);
            			Invoke("attackOn",1.0f);
					}else if(staminaBarCounter==0){
						showPurchase=true;
						CancelInvoke("purchasing");
				}
				leftAttackbool = false;
        	    }

            //stunt
            if (stuntbool) {
				if(boostbool){
			nitroLeft.gameObject.SetActive(false);
			nitroRight.gameObject.SetActive(false);
				}
			isStunting=true;

            // Steps 1 to 4 and then wraps: 4 becomes 5, which resets to 1. The clips run
            // oneWheeling, stunt1, stunt2, stunt3, then repeat.
            stuntCount = stuntCount + 1;

            if (stuntCount >= 5)
            {
                stuntCount = 1;
            }
            if (stuntCount == 1)
            {
                player.animation.Play(oneWheeling.name, PlayMode.StopAll);
                Invoke("stuntOn", oneWheeling.length);

            }
            else if (stuntCount == 2)
            {
                // For stunt1 the x scale may be mirrored by y band: in the lower band a scale of
                // -1.5 or less becomes positive, in the upper band 1.5 or more becomes negative.
                if ((player.position.y > -5.495418f) && (player.position.y < 14.03454f))
                {
                    if (player.localScale.x <= -1.5)
                    {

                        Vector3 scale = player.localScale;
                        scale.x = -scale.x;
                        player.localScale = scale;
                    }
                }
                else if ((player.position.y >= 14.03454) && (player.position.y < 17.64518f))
                {
                    if (player.localScale.x >= 1.5)
                    {

                        Vector3 scale = player.localScale;
                        scale.x = -scale.x;
                        player.localScale = scale;
                    }
                }
                player.animation.Play(stunt1.name, PlayMode.StopAll);
                Invoke("stuntOn", stunt1.length);

            }
            else if (stuntCount == 3)
            {
                player.animation.Play(stunt2.name, PlayMode.StopAll);
                Invoke("stuntOn", stunt2.length);

            }
            else if (stuntCount == 4)
            {
                
                player.animation.Play(stunt3.name, PlayMode.StopAll);
                Invoke("stuntOn", stunt3.length);

            }
            stuntbool = false;
        }
    }
}

/// <summary>
/// Runs when the stunt clip ends. It restores nitro if boosting, clears isStunting, adds 50 to
/// score and spawns a "+50" popup 2 units up and 6 ahead of the player.
/// </summary>
void stuntOn() {
	if(boostbool){
	nitroLeft.gameObject.SetActive(true);
	nitroRight.gameObject.SetActive(true);
	}
	isStunting=false;
    stuntOnce = true;
    stuntScore = true;
    score += 50;
    scorePopup.GetComponent<TextMesh>().text = "+50";
    scorePopup.GetComponent<TextMesh>().color = new Color(253, 246, 0, 255);
    Instantiate(scorePopup, player.position + new Vector3(0, 2, 6), Quaternion.identity);
}  

/// <summary>
/// Ends a punch 1 s after it starts. global::score names the global type score, not this class's
/// static field. In the tutorial it advances tilt to 13.
/// </summary>
void punchOn() {
		scoreOnce =true;
		hitOnce = true;
		isAttacking = false;
		
		punchOnce = true;
		global::score.opponentCrashedonce = true;
		playAnimationOnce= true;
		
		if (showTutorial == 0) {
				
			player.root.GetComponent<translate>().tilt=13;
			
		}
		
}

/// <summary>
/// Ends a kick. In the tutorial it shows the next hint, sets tilt to 3 and zeroes stamina, which
/// prepares the stamina-bar step gated on tilt 3.
/// </summary>
void attackOn() {
		scoreOnce =true;
		hitOnce = true;
		isAttacking = false;
		global::score.opponentCrashedonce = true;
		attackOnce = true;
		playAnimationOnce = true;
		
	
        if (showTutorial == 0)
        {
            	tutorialScript.showTexture = true;
            	tutorialScript.showleft = true;
            	transform.root.GetComponent<translate>().tilt = 3;
        	staminaBarCounter = 0;
            endlessmodeGraphics.MAX_HEALTH = 0;
        }
	
}

/// <summary>
/// Hides the purchase prompt; OnGUI schedules it 1 s after showing the prompt.
/// </summary>
void purchasing(){
	
	showPurchase=false;	
}



void disableInsufficient(){
showStatus=false;
}

/// <summary>
/// Draws only while racing, not crashed, and in Idle gameMode. Each OnGUI pass that shows an
/// overlay schedules its hide one second later.
/// </summary>
void OnGUI() {
    if (startGame && !crash && !isdead && endlessmodeGraphics.gameMode == "Idle")
    {
            if(staminaBarCounter==0){
            if(insufficientCash && showStatus){
            	GUI.DrawTexture(new Rect(Screen.width*0.08f,Screen.height*0.28f,Screen.width*0.1f, Screen.width*0.1f*123/301),notEnoughCash);
            Invoke("disableInsufficient",1.0f);
			}else if(!insufficientCash){
				GUI.DrawTexture(new Rect(Screen.width*0.08f,Screen.height*0.28f,Screen.width*0.1f,Screen.width*0.1f*124/353),buyIt);
						}
            		if(showPurchase){
			GUI.DrawTexture(new Rect((Screen.width-Screen.width*0.3f)/2, Screen.height * 0.25f, Screen.width*0.3f, Screen.width*0.3f*94/512), purchase);
			Invoke("purchasing",1.0f);
		}
            }if (showTutorial == 0 && player.root.GetComponent<translate>().tilt == 17)
        {
            GUI.enabled = true;

        }
        else if (showTutorial == 1)
        {
            GUI.enabled = true;
        }
        else
            GUI.enabled = false;              
            if (GUI.Button(rightPunchRect, string.Empty, punchstyle)){
			if(showTutorial == 0){
			tutorialScript.demoMode = "play";}
                // Only the editor sets the request flag here; on device, FixedUpdate touches do
                // it.
                if(Application.isEditor)
							leftPunchbool = true;
						

            	
            }

        if (showTutorial == 0 && player.root.GetComponent<translate>().tilt == 11)
        {
            GUI.enabled = true;

        }
        else if (showTutorial == 1)
        {
            GUI.enabled = true;
        }
        else
            GUI.enabled = false;
            if (GUI.Button(rightKickRect, string.Empty, kickstyle)){
			if(showTutorial == 0){
			tutorialScript.demoMode = "play";}
				if(Application.isEditor){
						leftAttackbool = true;
				}

            }



    }

		// A skip button appears during a recoverable crash when score is at least 100. Pressing it
		// costs 100 score.
		if (startGame && crash && !isdead && endlessmodeGraphics.gameMode=="Idle" && score >= 100) {
				if (GUI.Button (skipRect, string.Empty, skipstyle)) {
                    skipClicked = true;
		                    opponentMovement.skip = true;
		                    opponentMovement.rightskip = true;
            
		                // Ends the crash at once and cancels the shadow and crashOn timers the
		                // crash branch scheduled, so they do not fire later.
		                crashOn ();
		                shadowsOff ();
		                CancelInvoke ("shadowsOn");
		                CancelInvoke ("shadowsOff");
		                CancelInvoke ("crashOn");
		                score = score - 100;
				}

		}
    

   
}

void skipp() {
    skipClicked = false;
}

/// <summary>
/// Invoked after death; switches endlessmodeGraphics to GameOver and silences both audio sources.
/// </summary>
void gameover() {
	endlessmodeGraphics.gameMode = "GameOver";
    audio.enabled=false;
  	raceSound.audio.enabled=false;

}


/// <summary>
/// Ends a recoverable crash. It freezes all position and rotation (the crash froze only X, Z and
/// rotation), sets the once flags true again, clears crash so input and distance tracking resume,
/// and shifts the collider centre to 0.02.
/// </summary>
void crashOn() {	
    TrafficManager.gameStatus = true;
    player.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX;
    countonce = true;
    audioplayOnce = true;
    crash = false;

    shadow.gameObject.SetActive(false);
    player.animation.Play(race.name, PlayMode.StopAll);
	raceSound.SetActive(true);
		
    counter = 0;

	BoxCollider box = player.GetComponent<BoxCollider> ();
	
	box.center = new Vector3 (0.02f, box.center.y, box.center.z);

}
	

	/// <summary>
	/// Invoked after the unstable clip; it clears the wobble and sets the sound and hit-count flags
	/// true again.
	/// </summary>
	void unstablebike(){
		unstability=false;
		audioplayOnce=true;
		countonce=true;
	}
	/// <summary>
	/// Keeps its previous value when the other object's root name contains neither matching word.
	/// </summary>
	bool oppoattack;
	void OnCollisionEnter(Collision col) { 
	
	if (col.transform.root.name.Contains ("Fatguy")) {
						oppoattack = col.transform.root.GetChild (1).GetComponent<Opponentendless> ().isAttacking;
				} else if (col.transform.root.name.Contains ("heavybike")) {
						oppoattack = col.transform.root.GetChild (1).GetComponent<Opponentendless> ().isAttacking;
				}
		if (col.gameObject.tag == "attack" || col.gameObject.tag == "Opponent") {
		if (!isAttacking && oppoattack && !crash && !isdead) {
								// Only the first contact of a run is counted. For example, hits 1
								// and 2 wobble, 3 crashes, 4 and 5 wobble, 6 crashes, 7 and 8
								// wobble, and 9 kills.
								if (countonce) {
										attackCount++;
					
										counter++;
										countonce = false;
								}
								// script.chances is decremented only when attackCount is exactly
								// 9.
								if (attackCount >= 9) {
										if(attackCount==9)script.chances--;
				
										isdead = true;
										crash = true;
										lifeEnd = true;
										Invoke ("shadowsOn", 1.0f);
										player.animation.Play (death.name, PlayMode.StopAll);
										Invoke ("gameover", death.length);
										raceSound.SetActive (false);
										if (audioplayOnce) {
												audio.PlayOneShot (deathSound);
												audioplayOnce = false;
										}
					 
								}
								if (attackCount == 3 || attackCount == 6 || attackCount == 12) {
										script.chances--;
										crash = true;
										TrafficManager.gameStatus = false;
										Invoke ("shadowsOn", 1.0f);
										Invoke ("shadowsOff", 4.2f);
										
										opponentMovement.playerCrashed = true;
										opponentMovement.rightplayerCrashed = true;
										player.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
										player.animation.Play (survive.name, PlayMode.StopAll);
										raceSound.SetActive (false);
										if (audioplayOnce) {
												
												audio.PlayOneShot (surviveSound);
					 
												audioplayOnce = false;
										}
										BoxCollider box = player.GetComponent<BoxCollider> ();
										box.center = new Vector3 (0.46f, box.center.y, box.center.z);
										
										// Nudges the bike 1 unit inward when x is at least 5.3 or
										// at most 0.4.
										if (player.position.x >= 5.3f) {
					
												player.position -= new Vector3 (1, 0, 0);
					
										}
										if (player.position.x <= 0.4f) {
												player.position += new Vector3 (1, 0, 0);
					
										}
					
										// Both lane targets are moved to the player's current z.
										leftTarget.position = new Vector3 (leftTarget.position.x, leftTarget.position.y, player.position.z);
										rightTarget.position = new Vector3 (rightTarget.position.x, rightTarget.position.y, player.position.z);
										// crashOn ends the crash after the survive clip, unless
										// the skip button ends it sooner.
										Invoke ("crashOn", survive.length);
					 
							
								} 
				 	
					else if (attackCount != 3 && attackCount != 6 && attackCount != 9 && attackCount != 10 && !crash) {
										unstability = true;
										if (audioplayOnce) {
												
												audio.PlayOneShot (hitSound);
												audio.PlayOneShot(hitgrunt);
											audioplayOnce = false;
										}
										player.animation.Play (unstable.name, PlayMode.StopAll);
										Invoke ("unstablebike", unstable.length);
					}
					
				}
		
		}  

		// Hitting a hurdle is fatal. collideOnce makes the ragdoll, the camera switch and the
		// gameover timer happen once.
		if (col.gameObject.tag.Equals ("hurdle")) {

			if(collideOnce){
				if(boostbool){
				nitroLeft.gameObject.SetActive(false);
				nitroRight.gameObject.SetActive(false);
				}
				if (audioplayOnce) {
						audio.PlayOneShot (deathSound);
						
						audioplayOnce = false;
			
			}
		
			shadowsOff ();
			BoxCollider box = player.GetComponent<BoxCollider> ();
			box.center = new Vector3 (0.45f, box.center.y, box.center.z);
			box.size = new Vector3 (0.84f, box.size.y, box.size.z);
			player.animation.Play (death.name, PlayMode.StopAll);
		ragdoll = (Transform)Instantiate(ragdollprefab,player.transform.position+new Vector3(0,1f,0),Quaternion.identity);
		ragdoll.Rotate(270,90,0);
					ragdoll_rigid = ragdoll.FindChild ("Bip01").transform ;

		ragdoll.FindChild("biker-v3").transform.renderer.material.mainTexture = Resources.Load(biker) as Texture;
 		ragdoll.active = true;

		ragdoll.transform.position = new Vector3 (ragdoll.position.x, player.position.y + 2.5f, player.position.z + 1);
		// The camera now follows the ragdoll's Bip01 bone.
		GameObject.Find ("Main Camera").GetComponent<MotorCamera> ().target = ragdoll_rigid;
		GameObject.Find ("Main Camera").GetComponent<MotorCamera> ().player = ragdoll_rigid;
		ragdoll_rigid.rigidbody.velocity = new Vector3 (0, 0, 80f);
		gameObject.rigidbody.velocity = Vector3.zero;
		gameObject.rigidbody.angularVelocity = Vector3.zero;
		ragdoll_rigid.rigidbody.AddForce (new Vector3 (0, 0, 80f),ForceMode.Force);
		gameObject.rigidbody.AddForce (new Vector3 (0, 0, 80f), ForceMode.Force);
		player.FindChild ("biker-v3").gameObject.SetActive (false);
		// Invoke runs on scaled time, so at half speed the 3 s gameover delay takes about 6 real
		// seconds.
		Time.timeScale =0.5f;
		Invoke ("gameover", 3.0f);
		
		isdead = true;
		lifeEnd = true;
		crash = true;
		raceSound.SetActive(false);
		}
		collideOnce = false;
			}
	// Gangster contacts are fatal only when the other root's y rotation exceeds 80 degrees; the
	// death sequence is the same as for a hurdle.
	if(col.gameObject.name.Contains("gangsterBike")|| col.gameObject.tag.Contains("gangsterAttack") || col.gameObject.tag.Equals("Gangster") ){
		if(col.transform.root.eulerAngles.y >80){
		if(collideOnce){
		
			if(boostbool){
		nitroLeft.gameObject.SetActive(false);
		nitroRight.gameObject.SetActive(false);
			}
		if (audioplayOnce) {
				audio.PlayOneShot (deathSound);
				
				audioplayOnce = false;
			
			}
		
		shadowsOff();
		BoxCollider box = player.GetComponent<BoxCollider> ();
		box.center = new Vector3 (0.45f, box.center.y, box.center.z);
		box.size = new Vector3 (0.84f, box.size.y, box.size.z);
			player.animation.Play (death.name, PlayMode.StopAll);
		ragdoll = (Transform)Instantiate(ragdollprefab,player.transform.position+new Vector3(0,1f,0),Quaternion.identity);
		ragdoll.Rotate(270,90,0);
					ragdoll_rigid = ragdoll.FindChild ("Bip01").transform   ;
		
		ragdoll.FindChild("biker-v3").transform.renderer.material.mainTexture = Resources.Load(biker) as Texture;
		ragdoll.active=true;
		
		ragdoll.transform.position = new Vector3 (ragdoll.position.x, player.position.y + 2.5f, player.position.z + 1);
		GameObject.Find("Main Camera").GetComponent<MotorCamera>().target = ragdoll_rigid;
		GameObject.Find("Main Camera").GetComponent<MotorCamera>().player = ragdoll_rigid;
		ragdoll_rigid.rigidbody.velocity = new Vector3(0, 0, 80f);
		gameObject.rigidbody.velocity = Vector3.zero;
		gameObject.rigidbody.angularVelocity = Vector3.zero;
		ragdoll_rigid.rigidbody.AddForce(new Vector3(0, 0,80),ForceMode.Force);
		gameObject.rigidbody.AddForce(new Vector3(0, 0,80),ForceMode.Force);
		player.FindChild("biker-v3").gameObject.SetActive(false);
		Time.timeScale =0.5f;
			Invoke("gameover",3.0f);
		
		isdead = true;
		lifeEnd = true;
		crash = true;
		raceSound.SetActive(false);
		}
		collideOnce = false;
		}
	}
    
}








/// <summary>
/// The crash branch schedules these, and the skip button cancels any still pending.
/// </summary>
void shadowsOn() {
    shadow.gameObject.SetActive(true);
}
void shadowsOff() {
    shadow.gameObject.SetActive(false);
}
      }
