/*
 * Runs the player bike in endless mode: it turns touches (or editor button clicks) into punch and
 * kick requests, spends stamina on them, plays the matching animations and sounds, and turns
 * collisions into hit counts, timed crashes or death. Start resets every flag and lays out the
 * screen rects, FixedUpdate handles restart, distance, default animation and touch input, Update
 * consumes the request flags that input sets, and OnGUI draws the prompts, the buttons and the
 * skip button. Recovery from each state is timed with Invoke by method name, so every Invoke and
 * CancelInvoke pairing has to stay in step. Static fields of opponentMovement, TrafficManager and
 * scoreOnAttack are written here.
 */
using UnityEngine;

public class endlessmodeControl : MonoBehaviour 
{
	public Transform ragdoll;
	public Transform ragdoll_rigid;
	public Transform shadow;

	public Transform timefinish;
	public Transform nitroLeft;
	public Transform nitroRight;
	public Transform ragdollprefab;

	public Texture purchase;
	public Texture notEnoughCash;
	public Texture buyIt;

	public Transform leftTarget;
	public Transform rightTarget;

	/// <summary>
	/// Set when the paid skip button is pressed during a crash; Start clears it.
	/// </summary>
	public bool skipClicked;

	public Transform scorePopup;
	public static int cash;

	/// <summary>
	/// Blink state for the empty stamina bar: myTimer counts down from 2 and flips hover at 1.5, so
	/// the bar texture alternates about every half second.
	/// </summary>
	private bool hover=true;
	private float myTimer=2;
	/// <summary>
	/// In level 0 this is 1018 plus the player's z; in level 1 it is the z distance left to
	/// timefinish. It only updates while racing.
	/// </summary>
	public static float distance;

	/// <summary>
	/// Hits taken from attacking opponents. Counts 3 and 6 cause a timed crash and 9 causes death.
	/// </summary>
	private int attackCount=0;
	/// <summary>
	/// Lets one contact episode add only one hit; unstablebike and crashOn re-arm it.
	/// </summary>
	private bool countonce=true;
	public static float triggerDistance;

	public static bool scoreOnce;
	public static bool lifeEnd=false;
	public static bool soundOnce;

	public static string attackedOpponent;

	public Transform raycastpunch;
	public Transform raycastkick;
	public bool leftstuntOnce;
	private bool stuntScore;

	/// <summary>
	/// The ...bool flags are pending requests that Update consumes. The ...Once flags gate how
	/// often a held touch can raise a new request.
	/// </summary>
	private bool leftAttackbool;
	private bool leftAttackOnce;
	private bool leftPunchOnce;
	private bool leftPunchbool;
	public bool stuntbool;

	public int count=0;

	public AudioClip surviveSound;
	public AudioClip hitSound;
	public AudioClip hitgrunt;
	public AudioClip grunt;
	public GameObject raceSound;
	public AudioClip deathSound;
	public static AudioSource audioSource;
	public AudioClip punchSound;
	public AudioClip kickSound;
	/// <summary>
	/// The endlessmodeGraphics on the object named "graphics"; it supplies the stamina bar texture
	/// and the remaining chances.
	/// </summary>
	private endlessmodeGraphics script;


	/// <summary>
	/// Hits counted since the last crash recovery; both crashOn and a continue reset it to 0, but
	/// attackCount is kept.
	/// </summary>
	public int counter=0;

	public static bool rivalOnLeft=false;
	public static bool rivalOnRight=false;

	public AnimationClip idle;						
	public AnimationClip boost;						
	public AnimationClip race;						
	public AnimationClip oneWheeling;				
	public AnimationClip death;						
	public AnimationClip survive;					
	public AnimationClip punch;					
	public Transform player;							
	public AnimationClip attack;						
	public AnimationClip unstable;						
	public AnimationClip stunt1;						
	
	
	public bool crash=false;						
	public static Vector3 dir;							
	public GUIStyle punchstyle;							
	public GUIStyle skipstyle;
	public GUIStyle kickstyle;							

	public static float playerPosition;				
	public static int high;								
	public static int score;							
	
	public static bool startGame=false;				
	
	public bool isAttacking = false;					
	private bool isStunting = false;					
	public static bool isdead = false;					
	
	public bool boostbool;								
	private bool unstability=false;							
																										
	private Rect leftPunchRect;							
	private Rect skipRect;							
	private Rect staminaRect;						
	private Rect leftAttackRect;						
	private Rect stuntRect;								
	private Vector2 fp;									
	private Vector2 lp;									
	public static bool timeover=false;					
	private Rect stuntBtnRect;							
	private bool audioplayOnce=false;					
	
	/// <summary>
	/// One unit is spent per punch or kick, one is gained per stamina pickup (capped at
	/// INITIAL_HEALTH), and endlessmodeGraphics.MAX_HEALTH moves in step with it.
	/// </summary>
	public static int staminaBarCounter;				
	public static bool emptyStamina=false; 				
	public bool staminaBarCollision=false;				
														
	/// <summary>
	/// Resource names of the chosen textures, read from PlayerPrefs in Start and reused when the
	/// ragdoll is spawned.
	/// </summary>
	private string biker;								
	private string bike;								
														
	/// <summary>
	/// Keeps a hurdle or gangster collision from spawning more than one ragdoll per life; a
	/// continue re-arms it.
	/// </summary>
	private bool collideOnce=true;						
														
	/// <summary>
	/// When set, FixedUpdate rolls attackCount back to the start of its tier and then clears the
	/// flag.
	/// </summary>
	public bool lifeBar=false;							
	public bool continueGame=false;						
	private float steer;								
	private int levels;

	private bool insufficientCash=false;
	private bool showPurchase=false;
	private bool showStatus=false;
	/// <summary>
	/// The isAttacking value of the last opponent touched. Collisions with other objects leave the
	/// previous value in place.
	/// </summary>
	private bool oppoattack;
	
	void Start () 
	{
		continueGame = false;
		this.collideOnce = true;
		this.lifeBar = false;
		this.staminaBarCollision = false;
		counter = 0;
		countonce = true;
		timeover = false;
		levels = PlayerPrefs.GetInt ("levels");
		lifeEnd = false;
		script = GameObject.Find ("graphics").GetComponent<endlessmodeGraphics> ();
		skipClicked = false;
		stuntScore = true;
		attackCount=0;
		scoreOnce = true;
		soundOnce = true;
		// A tall strip on the left edge. On a 1280x720 screen it is about 99.3 wide
		// (1280*0.8*45/464), starts at y 158.4 and is 360 high.
		staminaRect = new Rect (0, Screen.height * 0.22f, Screen.width * 0.80f * 45 / 464, Screen.height * 0.50f);

		
		
		// Keeps the device screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		leftAttackbool = false;
		leftPunchbool = false;
		
		leftAttackOnce = true;
		leftPunchOnce = true;
		
		stuntbool = false;
		leftstuntOnce = true;
		unstability=false;
		count = 0;
		audioplayOnce=true;

		rivalOnLeft=false;
		rivalOnRight=false;

		crash=false;
		
		// Button rects are sized from screen width so they stay square. On a 1280-wide screen the
		// punch button is 179.2 square at the bottom-left corner, and skipRect is 384 by about
		// 62.1, centred vertically.
		stuntBtnRect = new Rect (Screen.width * 0.022f, Screen.height * 0.4f, Screen.width * 0.15f, Screen.width * 0.14f);
		stuntRect=new Rect(Screen.width*0.022f, Screen.height*0.4f, Screen.width*0.15f, Screen.width*0.15f);
		leftPunchRect = new Rect (Screen.width * 0, Screen.height - Screen.width * 0.14f, Screen.width * 0.14f, Screen.width * 0.14f);
		skipRect=new Rect (Screen.width*0.62f, (Screen.height-(Screen.width*0.3f*59/365))/2,Screen.width*0.30f, Screen.width*0.30f*59/365);
		leftAttackRect = new Rect (Screen.width - Screen.width * 0.14f, Screen.height - Screen.width * 0.14f, Screen.width * 0.14f, Screen.width * 0.14f);
		dir = Vector3.forward;
		startGame = false;
		isAttacking = false;
		isStunting = false;
		isdead = false;
		score=0;
		cash=0;
		// score is read from the "cash" key, the same key that cash is read from.
		high = PlayerPrefs.GetInt("high");
		cash = PlayerPrefs.GetInt ("cash");
		score = PlayerPrefs.GetInt ("cash");
		// Assigns each clip its own animation layer; every Play call below uses PlayMode.StopAll.
		player.animation [idle.name].layer = 0;
		player.animation [race.name].layer = 1;
		player.animation [oneWheeling.name].layer = 4;
		player.animation [death.name].layer = 5;
		player.animation [boost.name].layer = 6;
		player.animation [punch.name].layer = 7;
		player.animation [attack.name].layer = 8;
		player.animation [stunt1.name].layer = 17;
		player.animation [survive.name].layer = 9;
		player.animation [unstable.name].layer = 20;
		player.animation.Play (idle.name, PlayMode.StopAll);
		// Audio is configured 1.5 seconds after start, not at once.
		Invoke ("soundOn", 1.5f);
		// Punch and kick clips run at double speed, so they finish inside the 1 s and 0.92 s
		// delays before punchOn and attackOn.
		player.animation [punch.name].speed = 2.0f;
		player.animation [attack.name].speed = 2.0f;
		biker = PlayerPrefs.GetString ("bikerMesh");
		bike = PlayerPrefs.GetString ("bikeMesh");
		player.FindChild ("biker_fat-01").transform.renderer.material.mainTexture = Resources.Load (biker) as Texture;
		player.FindChild ("bike_body").transform.renderer.material.mainTexture = Resources.Load (bike) as Texture;
		

	}

	private void soundOn()
	{
		// A "SoundOff" value of 0 enables and starts this audio and the race sound; any other
		// value pauses and disables both. audioSource is assigned only in the enabled branch.
		if(PlayerPrefs.GetInt("SoundOff")==0)
		{
			audioSource=GetComponent<AudioSource>();
			audio.playOnAwake=true;
			audio.Play();
			audio.enabled=true;
			raceSound.audio.enabled=true;
		}
		else
		{
			audio.Pause();
			audio.enabled=false;
			raceSound.audio.enabled=false;
		}
	}



	void FixedUpdate () 
	{

		if(lifeBar)
		{

			// Rolls attackCount back to the last tier boundary if no hits have been counted since
			// the last reset. For example, 2 becomes 0, 4 becomes 3 and 7 becomes 6; exactly 3, 6
			// or 9 match no branch and stay as they are.
			if(counter==0 && attackCount<3)
			{
				attackCount=0;
			}
			else if(counter==0 && attackCount>3 && attackCount<6)
			{
				attackCount=3;
			}
			else if(counter==0 && attackCount>6 && attackCount<9)
			{
				attackCount=6;
			}

			lifeBar=false;
		}



		// Restarts after a death. It destroys the ragdoll spawned in OnCollisionEnter, refills
		// stamina, shows the biker mesh again, and puts the box collider back to its narrow racing
		// size (0.02 centre, 0.45 width) from the wide crash size.
		if(continueGame)
		{
			Destroy (ragdoll.gameObject);
			crash =false;
			isdead=false;
			staminaBarCounter=endlessmodeGraphics.INITIAL_HEALTH;
			player.FindChild ("biker_fat-01").gameObject.SetActive(true);
			attackCount=0;
			counter=0;
			shadowsOff();
			BoxCollider box = player.GetComponent<BoxCollider>();
			box.center = new Vector3( 0.02f, box.center.y, box.center.z );
			box.size = new Vector3(0.45f, box.size.y, box.size.z);
			this.collideOnce = true;
			this.raceSound.SetActive(true);
			this.audio.enabled = true;
			this.raceSound.audio.enabled = true;
			continueGame= false;
		}


		if(levels==0)
		{
			if (startGame && !crash && !isdead)
			{
				distance = 1018 + player.position.z;
				triggerDistance = timefinish.position.z - player.position.z;
			}
		}
		else if (levels==1)
		{
			if (startGame && !crash && !isdead)
			{
				distance = timefinish.position.z - player.position.z;
			}
		}


		playerPosition=player.position.z;
		if(timeover)
		{
			this.raceSound.SetActive(false);
		}

		// Holds the player still on every physics step for as long as the crash lasts.
		if(crash)
		{

			player.rigidbody.velocity=Vector3.zero;
			player.rigidbody.angularVelocity=Vector3.zero;
		}

		
		// Falls back to race or boost only when no attack, stunt, wobble, crash, death or timeout
		// owns the animation, and when opponentMovement on the player is not playing its own.
		if (!isAttacking && !isStunting && !this.crash && !isdead && !unstability && !timeover && startGame && !player.GetComponent<opponentMovement>().playingAnim) 
		{
			if (!boostbool) 
			{
				player.animation.Play (race.name, PlayMode.StopAll);
				this.audio.Pause ();
				raceSound.SetActive (true);
				raceSound.audio.pitch = 1.25f;
			} 
			else if (boostbool) 
			{
				player.animation.Play (boost.name, PlayMode.StopAll);
				nitroLeft.gameObject.SetActive (true);
				nitroRight.gameObject.SetActive (true);
				this.raceSound.audio.pitch = 2.0f;
			}
		}
		
		// In the editor no touch handling runs here; the OnGUI button clicks set the request flags
		// instead.
		if(Application.isEditor)
		{
			
			
		}
		else
		{

			// Once handleArrow.start is seen, startGame stays true; nothing here sets it false
			// again.
			if(handleArrow.start)
			{
				startGame=true;
			}

			
			if(startGame && !isdead && !crash)
			{
				for(int i=0;i<Input.touchCount;i++)
				{
					Touch touch = Input.GetTouch(i);
					
					if(touch.phase!= TouchPhase.Ended && touch.phase!=TouchPhase.Canceled)
					{
						// Touch y is measured from the bottom and GUI rects from the top, so y is
						// flipped before the hit tests.
						Vector2 tp = new Vector2(touch.position.x, Screen.height - touch.position.y);
						

						// Holding the button grows it slightly as press feedback. The Once gate
						// plus setter after 1 s means a held finger raises at most one punch
						// request per second.
						if(leftPunchRect.Contains(tp)){
							leftPunchRect = new Rect(Screen.width*0, Screen.height-Screen.width*0.15f, Screen.width*0.16f, Screen.width*0.16f);
							if(leftPunchOnce)
							{
								leftPunchbool=true;
								leftPunchOnce=false;
								Invoke ("setter", 1.0f);
							}
						}
						else
						{
							leftPunchRect = new Rect(Screen.width*0, Screen.height-Screen.width*0.14f, Screen.width*0.14f, Screen.width*0.14f);
						}

						// A touch on the stamina bar decides which prompt appears: a score of 1000
						// or more shows the buy prompt, and a lower score such as 950 shows the
						// not-enough-cash message.
						if(staminaRect.Contains(tp))
						{
							endlessmodeControl.emptyStamina=true;
							showPurchase=false;
							if(score>=1000)
							{
								insufficientCash=false;
								
							}
							else if(score<1000)
							{
								insufficientCash=true;
								showStatus=true;
				            }

						}
						if(leftAttackRect.Contains(tp)){
							leftAttackRect = new Rect(Screen.width - Screen.width*0.15f, Screen.height-Screen.width*0.15f, Screen.width*0.16f, Screen.width*0.16f);
							if(leftAttackOnce)
							{
								leftAttackbool=true;
								leftAttackOnce=false;
								Invoke ("setter", 0.92f);
							}
						}
						else
						{
							leftAttackRect = new Rect(Screen.width - Screen.width*0.14f, Screen.height-Screen.width*0.14f, Screen.width*0.14f, Screen.width*0.14f);
						}
					}
					else
					{
						leftAttackRect = new Rect(Screen.width - Screen.width*0.14f, Screen.height-Screen.width*0.14f, Screen.width*0.14f, Screen.width*0.14f);
						leftPunchRect = new Rect(Screen.width*0, Screen.height-Screen.width*0.14f, Screen.width*0.14f, Screen.width*0.14f);
						stuntRect=new Rect(Screen.width*0.022f, Screen.height*0.4f, Screen.width*0.15f, Screen.width*0.15f);
						stuntbool = false;
						leftPunchbool=false;
						leftAttackbool=false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Re-arms both the punch and the kick gates, whichever of them scheduled this call.
	/// </summary>
	void setter()
	{
		leftAttackOnce=true;
		leftPunchOnce=true;
	}

	void toggleHover()
	{
		if (hover) 
		{
			hover=false;
		}
		else
		{
			hover=true;
		}


	}
	void Update()
	{
		if (staminaBarCounter==0) 
		{
			// With myTimer at 2, the toggle happens once 0.5 s of frames have passed, and then the
			// timer restarts at 2.
			myTimer-=Time.deltaTime;
			if (myTimer<=1.5f) 
			{
				toggleHover();
				myTimer=2;
			}

			if (hover) 
			{
				script.staminaBar=Resources.Load<Texture2D>("staminabr-Green_BG");
			}
			else
			{
				script.staminaBar=Resources.Load<Texture2D>("staminabr-red_BG");
			}
		}
		
		// A stamina pickup adds one unit only below INITIAL_HEALTH; the flag is cleared either
		// way, so a pickup at full stamina is lost.
		if(staminaBarCollision)
		{
			if(staminaBarCounter<endlessmodeGraphics.INITIAL_HEALTH)
			{
				staminaBarCounter++;
				endlessmodeGraphics.MAX_HEALTH++;
			}
			staminaBarCollision=false;
		}
		
		if(startGame && !isdead && !crash)
		{
			// Snaps the bike back to road height if it sinks below -0.05, except while stunting.
			if(player.localPosition.y < -0.05 && !isStunting)
				player.position= new Vector3(player.position.x, 0.0294692f, player.position.z);
			// A punch costs one stamina. isAttacking blocks the default animation in FixedUpdate
			// and makes the player ignore opponent hits in OnCollisionEnter until punchOn runs 1 s
			// later. With no stamina it shows the purchase prompt and cancels any pending hide.
			if(leftPunchbool){
				leftPunchbool=false;
				if(staminaBarCounter>0)
				{
					staminaBarCounter--;
					endlessmodeGraphics.MAX_HEALTH--;
					isAttacking = true;
					audio.PlayOneShot(punchSound);
					audio.PlayOneShot(grunt);
					player.animation.Play (punch.name, PlayMode.StopAll);
					Invoke ("punchOn", 1);
				}
				else if(staminaBarCounter==0)
				{
					showPurchase=true;
					CancelInvoke("purchasing");
				}
					
			}
			if(leftAttackbool){
				leftAttackbool=false;
				if(staminaBarCounter>0)
				{
					staminaBarCounter--;
					endlessmodeGraphics.MAX_HEALTH--;
					isAttacking = true;
					audio.PlayOneShot(kickSound);
					audio.PlayOneShot(grunt);
					player.animation.Play (attack.name, PlayMode.StopAll);
					Invoke ("attackOn", 0.92f);
				}
				else if(staminaBarCounter==0)
				{
					showPurchase=true;
					CancelInvoke("purchasing");
				}
			}
			
			// The nitro effects are hidden while one-wheeling, and stuntOn ends the stunt when the
			// clip finishes.
			if (stuntbool)
			{
				if(boostbool)
				{
					nitroLeft.gameObject.SetActive(false);
					nitroRight.gameObject.SetActive(false);
				}
				isStunting = true;
				player.animation.Play (oneWheeling.name, PlayMode.StopAll);
				Invoke ("stuntOn", oneWheeling.length);
				stuntbool = false;
			}
		}
	}

	private void purchasing()
	{
		this.showPurchase = false;
	}

	private void disableInsufficient()
	{
		this.showStatus=false;
    }
	
	private void OnGUI()
	{
		// Controls are drawn only while racing, alive and in the "Idle" game mode, so gameover
		// hides them.
		if(startGame && !this.crash && !isdead&& endlessmodeGraphics.gameMode=="Idle")
		{
			if (staminaBarCounter==0) 
			{
				if(insufficientCash && showStatus)
				{
					// OnGUI calls Invoke on every GUI event while this is shown, so several hides
					// queue up; the first one, 1 s later, clears showStatus.
					GUI.DrawTexture(new Rect(Screen.width*0.08f,Screen.height*0.28f,Screen.width*0.10f,Screen.width*0.10f*123/301),notEnoughCash);
					Invoke("disableInsufficient",1.0f);
				}
				else if(!insufficientCash)
				{
					GUI.DrawTexture(new Rect(Screen.width*0.08f,Screen.height*0.28f,Screen.width*0.10f,Screen.width*0.10f*124/353),buyIt);
				}
				if (showPurchase) 
				{
					GUI.DrawTexture(new Rect((Screen.width - Screen.width * 0.3f) / 2, Screen.height * 0.25f, Screen.width * 0.3f, (Screen.width * 0.3f) * 94 / 512), purchase);
					Invoke ("purchasing", 1);
				}
			}

			// The buttons are drawn on every platform, but a click only sets a request in the
			// editor; on devices the same rects are hit-tested in FixedUpdate.
			if (GUI.Button (leftAttackRect, string.Empty, kickstyle)) 
			{
				if( Application.isEditor)
				{
					leftAttackbool=true;
				}
			}
			if (GUI.Button (leftPunchRect, string.Empty, punchstyle)) 
			{
				if( Application.isEditor)
				{
					leftPunchbool=true;
				}
			}
		}

		// The skip button is offered only during a non-fatal crash with at least 100 score.
		// Pressing it costs 100 and ends the crash at once through crashOn, cancelling the 17.5 s
		// crashOn and the shadow toggles scheduled by the crash.
		if(startGame && this.crash && !isdead && endlessmodeGraphics.gameMode=="Idle" && score>=100)
		{

			if(GUI.Button(skipRect,string.Empty,skipstyle))
			{

				shadowsOff();
				CancelInvoke ("shadowsOn");
				CancelInvoke ("shadowsOff");
				skipClicked=true;
				opponentMovement.skip =true;
				opponentMovement.rightskip =true;
				crashOn();
				CancelInvoke("crashOn");
				score-=100;

			}
		}
	}

	private void skipp()
	{
		skipClicked = false;
	}

	/// <summary>
	/// Ends the punch window and re-arms the one-shot score, sound and opponent-crash flags, so the
	/// next hit can score again.
	/// </summary>
	void punchOn()
	{
		scoreOnce=true;
		soundOnce=true;
		this.isAttacking = false;
		leftPunchOnce=true;
		scoreOnAttack.opponentCrashedonce=true;
	}

	
	void attackOn()
	{
		scoreOnce=true;
		soundOnce=true;
		this.isAttacking = false;
		leftAttackOnce=true;
		scoreOnAttack.opponentCrashedonce=true;

	}
	
	/// <summary>
	/// Runs when the stunt clip ends: it turns nitro back on if still boosting, adds 50 score and
	/// spawns a "+50" popup 2 units up and 6 ahead of the player.
	/// </summary>
	void stuntOn()
	{
		if(boostbool)
		{
			nitroLeft.gameObject.SetActive(true);
			nitroRight.gameObject.SetActive(true);
		}
		this.isStunting = false;
		stuntScore=true;
		leftstuntOnce=true;
		score+=50;
		this.scorePopup.GetComponent<TextMesh>().text="+50";
		this.scorePopup.GetComponent<TextMesh>().color=new Color(253f,246f,0f,255f);
		Instantiate (this.scorePopup, player.position + new Vector3(0f, 2.0f, 6f),Quaternion.identity);
	}

	/// <summary>
	/// Ends the wobble after the unstable clip finishes and re-arms the hit counter and the hit
	/// sound.
	/// </summary>
	private void unstablebike()
	{
		this.unstability = false;
		this.countonce = true;
		this.audioplayOnce = true;
	}

	void OnCollisionEnter(Collision col)
	{
		if(col.transform.root.gameObject.name.Contains("opponentFatguy"))
		{
			// An opponent's attacking state is read from the second child of the collided object's
			// root.
			oppoattack=col.transform.root.GetChild(1).GetComponent<Opponentendless>().isAttacking;

		}
		else if(col.transform.root.gameObject.name.Contains("heavybike"))
		{

			oppoattack=col.transform.root.GetChild(1).GetComponent<Opponentendless>().isAttacking;
		}

		if(col.gameObject.tag=="attack" || col.gameObject.tag=="Opponent" )
		{

			// A hit counts only when the opponent is attacking and the player is not, and the
			// player is neither crashed nor dead.
			if(!isAttacking && oppoattack && !crash && !isdead)
			{

				if(countonce)
				{
					attackCount++;
					counter++;
					countonce=false;
				}
				// On the 3rd and 6th hit the player loses a chance and traffic pauses. The bike is
				// nudged 0.5 back inside x 0.4 to 5.3, the side targets move to the player's z,
				// and the collider widens. The shadow shows from 1 s to 4.2 s, and crashOn resumes
				// the race after 17.5 s unless skip is pressed.
				if(attackCount==3 || attackCount==6)
				{

					script.chances--;
					TrafficManager.gameStatus=false;
					this.crash=true;
					opponentMovement.playerCrashed=true;
					opponentMovement.rightplayerCrashed =true;

					if(player.position.x>=5.3f)
					{
						player.position-= new Vector3(0.5f,0f,0f);
					}
					
					if(player.position.x<=0.4f)
					{
						player.position+= new Vector3(0.5f,0f,0f);
					}
					Invoke("shadowsOn",1.0f);
					Invoke("shadowsOff",4.2f);
					this.leftTarget.position=new Vector3 (this.leftTarget.position.x,this.leftTarget.position.y,this.player.position.z);
					this.rightTarget.position=new Vector3 (this.rightTarget.position.x,this.rightTarget.position.y,this.player.position.z);
					player.rigidbody.velocity=Vector3.zero;
					player.rigidbody.angularVelocity=Vector3.zero;
					BoxCollider box = player.GetComponent<BoxCollider>();
					box.center = new Vector3( 0.4f, box.center.y, box.center.z );
					box.size = new Vector3(1.29f, box.size.y, box.size.z);
					player.animation.Play(survive.name, PlayMode.StopAll);
					this.raceSound.SetActive(false);
					this.nitroLeft.gameObject.SetActive(false);
					this.nitroRight.gameObject.SetActive(false);
					if(this.audioplayOnce)
					{
						this.audio.PlayOneShot(this.surviveSound);
						this.audioplayOnce=false;
					}

					Invoke("crashOn",17.5f);
				}
				else if(attackCount!=3 && attackCount != 6 && attackCount!=9 && !this.crash)
				{
					this.unstability=true;
					if(this.audioplayOnce)
					{
						this.audio.PlayOneShot(this.hitSound);
						this.audio.PlayOneShot(this.hitgrunt);
						this.audioplayOnce=false;
					}
					player.animation.Play(this.unstable.name,PlayMode.StopAll);
					Invoke("unstablebike",this.unstable.length);
				}


				// At 9 hits the player dies and gameover runs when the death clip ends. The chance
				// is taken only when the count is exactly 9.
				if(attackCount>=9)
				{
					if(attackCount==9)
					{
						script.chances--;
					}
					player.animation.Play(death.name, PlayMode.StopAll);
					Invoke("shadowsOn",1.0f);
					Invoke("shadowsOff",4.2f);
					Invoke ("gameover", death.length);
					isdead=true;
					lifeEnd=true;
					nitroLeft.gameObject.SetActive(false);
					nitroRight.gameObject.SetActive(false);
					this.raceSound.SetActive(false);
					crash=true;
					if(this.audioplayOnce)
					{
						this.audio.PlayOneShot(this.surviveSound);
						this.audioplayOnce=false;
					}
				}
			}
		}

		// A hurdle kills the player outright. It spawns a ragdoll 1 up (then 3 above the player),
		// points the camera at its Bip01 bone, pushes it along +z, hides the biker mesh and halves
		// time scale. The 3 s gameover delay is scaled time, so it takes 6 real seconds.
		if (col.gameObject.tag.Equals ("hurdle") && this.collideOnce) 
		{
			this.nitroLeft.gameObject.SetActive(false);
			this.nitroRight.gameObject.SetActive(false);
			this.boostbool = false;
			if (this.audioplayOnce) 
			{
				this.audio.PlayOneShot (this.deathSound);
				this.audioplayOnce = false;
			}
			this.shadowsOff ();
			
			BoxCollider box = player.GetComponent<BoxCollider> ();
			box.center = new Vector3 (0.4f, box.center.y, box.center.z);
			box.size = new Vector3 (1.29f, box.size.y, box.size.z);
			
			this.ragdoll = (Transform)Instantiate (ragdollprefab, player.transform.position + new Vector3 (0f, 1.0f, 0f), Quaternion.identity);
			this.ragdoll.Rotate (0, 90, 0);
			
			this.ragdoll_rigid = ragdoll.FindChild ("Bip01").transform;
			this.ragdoll.FindChild ("biker_fat-01").transform.renderer.material.mainTexture = Resources.Load (biker) as Texture;
			this.ragdoll.active = true;
			this.ragdoll.position = new Vector3 (ragdoll.position.x, player.position.y + 3f, player.position.z);
			GameObject.Find ("Main Camera").GetComponent<MotorCamera> ().target = this.ragdoll_rigid;
			GameObject.Find ("Main Camera").GetComponent<MotorCamera> ().player = this.ragdoll_rigid;
			this.ragdoll_rigid.rigidbody.velocity = new Vector3 (0f, 0f, 80f);
			this.gameObject.rigidbody.velocity = Vector3.zero;
			this.gameObject.rigidbody.angularVelocity = Vector3.zero;
			this.ragdoll_rigid.rigidbody.AddForce (new Vector3 (0f, 0f, 80f), ForceMode.Force);
			this.gameObject.rigidbody.AddForce (new Vector3 (0f, 0f, 80f), ForceMode.Force);
			player.FindChild ("biker_fat-01").gameObject.SetActive (false);
			Time.timeScale = 0.5f;
			Invoke ("gameover", 3.0f);
			player.animation.Play (death.name, PlayMode.StopAll);
			isdead = true;
			lifeEnd = true;
			this.crash = true;
			this.raceSound.SetActive (false);
			this.collideOnce = false;
		}

		// Gangster contacts kill the player the same way as a hurdle, but only when the gangster's
		// root is turned more than 80 degrees in yaw.
		if (col.gameObject.name.Contains ("gangsterBike") || col.gameObject.tag.Contains ("gangsterAttack") || col.gameObject.tag.Equals ("Gangster")) 
		{
			if (col.transform.root.eulerAngles.y > 80.0f && this.collideOnce) 
			{
				this.nitroLeft.gameObject.SetActive(false);
				this.nitroRight.gameObject.SetActive(false);
				this.boostbool = false;

				if (this.audioplayOnce) 
				{
					this.audio.PlayOneShot (this.deathSound);
					this.audioplayOnce = false;
				}

				this.shadowsOff ();
				BoxCollider box = player.GetComponent<BoxCollider> ();
				box.center = new Vector3 (0.4f, box.center.y, box.center.z);
				box.size = new Vector3 (1.29f, box.size.y, box.size.z);
				
				this.ragdoll = (Transform)Instantiate (ragdollprefab, player.transform.position + new Vector3 (0f, 1.0f, 0f), Quaternion.identity);
				this.ragdoll.Rotate (0, 90, 0);
				
				this.ragdoll_rigid = ragdoll.FindChild ("Bip01").transform;
				this.ragdoll.FindChild ("biker_fat-01").transform.renderer.material.mainTexture = Resources.Load (biker) as Texture;
				this.ragdoll.active = true;
				this.ragdoll.position = new Vector3 (ragdoll.position.x, player.position.y + 3f, player.position.z);
				GameObject.Find ("Main Camera").GetComponent<MotorCamera> ().target = this.ragdoll_rigid;
				GameObject.Find ("Main Camera").GetComponent<MotorCamera> ().player = this.ragdoll_rigid;
				this.ragdoll_rigid.rigidbody.velocity = new Vector3 (0f, 0f, 80f);
				this.gameObject.rigidbody.velocity = Vector3.zero;
				this.gameObject.rigidbody.angularVelocity = Vector3.zero;
				this.ragdoll_rigid.rigidbody.AddForce (new Vector3 (0f, 0f, 80f), ForceMode.Force);
				this.gameObject.rigidbody.AddForce (new Vector3 (0f, 0f, 80f), ForceMode.Force);
				player.FindChild ("biker_fat-01").gameObject.SetActive (false);
				Time.timeScale = 0.5f;
				Invoke ("gameover", 3.0f);
				player.animation.Play (death.name, PlayMode.StopAll);
				isdead = true;
				lifeEnd = true;
				this.crash = true;
				this.raceSound.SetActive (false);
				this.collideOnce = false;
			}
		}
	}
	

	void shadowsOn()
	{
		this.shadow.gameObject.SetActive (true);
	}
	
	void shadowsOff()
	{
		this.shadow.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Switches audio off and sets the game mode to "GameOver", which stops OnGUI drawing the
	/// controls.
	/// </summary>
	void gameover()
	{
		this.audio.enabled=false;
		this.raceSound.audio.enabled = false;
		endlessmodeGraphics.gameMode = "GameOver";
	}

	/// <summary>
	/// Ends a non-fatal crash: it resumes traffic, re-arms the hit and sound gates, and restores
	/// the race animation and the narrow collider. attackCount is kept, so the next crash comes at
	/// the next multiple of 3.
	/// </summary>
	void crashOn()
	{
		TrafficManager.gameStatus=true;
		this.countonce=true;
		this.crash=false;
		this.counter=0;
		this.audioplayOnce=true;
		player.animation.Play(race.name, PlayMode.StopAll);
		this.raceSound.SetActive(true);
		BoxCollider box = player.GetComponent<BoxCollider>();
		box.center = new Vector3( 0.02f, box.center.y, box.center.z );
		box.size = new Vector3(0.45f, box.size.y, box.size.z);
	}
	
}
