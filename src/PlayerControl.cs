/*
 * Drives the player's biker during a race. Start restores saved values and textures and sets
 * animation layers. FixedUpdate measures the distance to the lap-complete marker, keeps the race
 * loop playing and turns touches into punch and kick requests, which Update consumes by spending
 * one stamina point and playing the matching clip. Timed Invoke callbacks clear the busy flags
 * once a clip or delay has run out. Opponent attack hits make the bike wobble and the third one
 * causes a recoverable knockout, while hitting a hurdle ends the run. Static fields such as
 * startGame, score, cash and staminaBarCounter are shared with other scripts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerControl : MonoBehaviour 
{


		public Transform shadow;
		public Transform ragdoll;
		public Transform ragdoll_rigid;
		public Texture purchase;
		public Texture notEnoughCash;
		public Texture buyIt;
		public Transform scorePopup;

		
		/// <summary>
		/// Set true only by the fatal hurdle collision; lost is set true only in OnTriggerEnter
		/// when the finish is reached with a position not below totalOpp.
		/// </summary>
		public static bool carCrash;
		public static bool lost;
		public Transform leftTarget;
		public Transform rightTarget;

		public static int cash;
		/// <summary>
		/// Z gap from the player to the "lapComplete" object. FixedUpdate recomputes it until the
		/// lap is won, and zero or below counts as reaching the finish.
		/// </summary>
		public static float distance;
	
		/// <summary>
		/// Opponent hits taken since the last knockout; reaching 3 starts a knockout and crashOn
		/// sets it back to 0.
		/// </summary>
		public int attackCount;
	
		public bool lapcompleted;
	

		/// <summary>
		/// Re-armed to true after every punch or kick finishes; static so other scripts can read
		/// and clear them.
		/// </summary>
		public static bool scoreOnce;
		public static bool soundOnce;
	
		public bool boostbool;
		public bool lapCompletebool;

		public bool leftstuntOnce;

	
	
		/// <summary>
		/// The *bool flags are requests set by touch or an editor button and cleared by Update. The
		/// *Once flags block a new touch request until setter or punchOn/attackOn re-arms them.
		/// </summary>
		private bool leftAttackbool;
		private bool leftAttackOnce;
		private bool leftPunchOnce;
		private bool leftPunchbool;
	
		public bool stuntbool;

		public int count;


		public AudioClip surviveSound;
	
		public AudioClip brakeSound;

		public AudioClip hitgrunt;
	
		public AudioClip grunt;

		public GameObject raceSound;

		public AudioClip lapClearSound;
	
		public AudioClip deathSound;
	
		public static AudioSource audioSource;
	
		public AudioClip punchSound;

		public AudioClip kickSound;
	
		public AudioClip hitSound;
	
	private bool stuntScore;

	
	
		private bool showPurchase;

		/// <summary>
		/// Each punch or kick spends one point. At zero, Update shows the purchase prompt instead
		/// of attacking and the stamina bar flashes.
		/// </summary>
		public static int staminaBarCounter;

		public static bool emptyStamina;
	
		public AnimationClip idle;
		public AnimationClip race;
		public AnimationClip oneWheeling;
		public AnimationClip death;
		public AnimationClip survive;
		public AnimationClip punch;

		public Transform player;
	
		public AnimationClip attack;
	
		public AnimationClip unstable;
	
		public AnimationClip stunt1;

		public bool crash;
	
		/// <summary>
		/// Forward direction; the lap-finish brake in FixedUpdate pushes along -dir.
		/// </summary>
		public static Vector3 dir;

		public GUIStyle punchstyle;
		public GUIStyle skipstyle;
		public GUIStyle stuntstyle;
		public GUIStyle kickstyle;

		/// <summary>
		/// Player z, published every physics step for other scripts.
		/// </summary>
		public static  float playerPosition;

		/// <summary>
		/// Counts down from 2 and toggles hover at 1.5, so the empty stamina bar switches colour
		/// about every 0.5 s.
		/// </summary>
		float myTimer = 2f;

		public static int high;
		public static int score;
	
		public static bool startGame;

		/// <summary>
		/// Keeps the fatal hurdle collision from being handled more than once.
		/// </summary>
		bool collideOnce = true;
		/// <summary>
		/// Either flag being true stops FixedUpdate from forcing the race clip over the punch, kick
		/// or stunt clip.
		/// </summary>
		public bool isAttacking;
		private bool isStunting;
	
		public static bool isdead;
	
		private bool playOnce;
	
		/// <summary>
		/// styleGui on the "graphics" object; this class swaps its staminaBar texture.
		/// </summary>
		private styleGui script;
		//----------------------Rects--------------------//
		private Rect leftPunchRect;
		private Rect skipRect;
		private Rect leftAttackRect;
		private Rect stuntRect;
		private Rect staminaRect;
		//---------------------Vectors------------------//
		private Vector2 fp;
		private Vector2 lp;
		private Rect stuntBtnRect;
		//----------------------Booleans---------------//
		private bool audioplayOnce;

		/// <summary>
		/// Lets only one hit count per wobble. unstablebike and crashOn set it true again.
		/// </summary>
		private bool countonce;
	

		private string biker;
	
		private string bike;
		Vector3 vel ;
		private bool insufficientCash;
		private bool showStatus;
		/// <summary>
		/// Chooses the green (true) or red (false) stamina bar texture while stamina is empty.
		/// </summary>
		bool hover = true;

		private bool unstability;

		private bool oppoattack;

		void Start () 
		{
			
		// Static fields keep their values across scene loads, so each run resets them here.
		collideOnce = true;
			countonce = true;
			PlayerControl.carCrash =false;
		PlayerControl.lost = false;
			lapcompleted =false;
			boostbool=false;
			attackCount=0;
			PlayerControl.scoreOnce = true; 
			PlayerControl.soundOnce=true;
			lapCompletebool = false;
			script= GameObject.Find("graphics").GetComponent<styleGui>();
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			
			leftAttackbool=false;		
			 // Stamina touch area at the left edge. Example: a 1920 px wide screen gives a width
			 // of 1920*0.8*45/464 ≈ 149 px.
			 staminaRect = new Rect(0,Screen.height*0.22f,Screen.width*0.8f*45/464,Screen.height*0.5f);
			
			leftPunchbool=false;
			leftAttackOnce=true;
			leftPunchOnce=true;
			stuntbool = false;
			leftstuntOnce=true;
			unstability=false;
			count=0;
			audioplayOnce=true;
			crash=false;
			// Sizes are taken from screen width so the buttons stay square. Y is measured from the
			// top because GUI Rects use a top-left origin.
			stuntRect= new Rect(Screen.width*0.022f, Screen.height*0.4f, Screen.width*0.15f, Screen.width*0.15f);
			stuntBtnRect =new Rect(Screen.width*0.022f,Screen.height*0.4f, Screen.width*0.15f,Screen.width*0.15f);
		// Skip button is 30% of screen width with height width*59/365, centred vertically.
		// Example: at 1920x1080 it is 576x93 px at y≈493.
		skipRect = new Rect(Screen.width*0.62f, (Screen.height-Screen.width*0.3f*59/365)/2, Screen.width*0.3f, Screen.width*0.3f*59/365);

		leftAttackRect= new Rect(Screen.width-Screen.width*0.14f,Screen.height-Screen.width*0.14f, Screen.width*0.14f, Screen.width*0.14f);

		// Example: at 1920x1080 the punch button is 268.8 px square at y = 1080-268.8 = 811.2,
		// bottom-left; the kick button mirrors it bottom-right.
		leftPunchRect =new Rect(Screen.width*0.0f, Screen.height-Screen.width*0.14f, Screen.width*0.14f, Screen.width*0.14f);
	
			playOnce=true;

			stuntScore=true;
			dir =Vector3.forward;
			startGame = false;

			isAttacking =  false;
			isStunting= false;

			isdead=false;
		
			score =0;

			cash = 0;
			// PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts at zero.
			high = PlayerPrefs.GetInt("high");
			cash = PlayerPrefs.GetInt("cash");
			score = PlayerPrefs.GetInt("cash");

			// In the legacy Animation component, higher layers take priority over lower ones when
			// clips overlap.
			player.animation[idle.name].layer = 0;
			player.animation[race.name].layer = 1;
			player.animation[oneWheeling.name].layer = 4;
			player.animation[death.name].layer = 5;
			player.animation[punch.name].layer = 7;
			player.animation[attack.name].layer = 8;
			player.animation[stunt1.name].layer = 17;
			player.animation[unstable.name].layer = 20;
			player.animation.Play(idle.name, PlayMode.StopAll);
			
			// Audio is set up by soundOn 1.5 s after start.
			Invoke("soundOn",1.5f);

			biker =PlayerPrefs.GetString("bikerMesh");
			bike =PlayerPrefs.GetString("bikeMesh");

			transform.FindChild("biker_fat-01").transform.renderer.material.mainTexture = Resources.Load(biker) as Texture;
			transform.FindChild("bike_body").transform.renderer.material.mainTexture = Resources.Load(bike) as Texture;
		// Punch and kick clips play at double speed. The 1 s and 0.92 s timeouts in Update are
		// fixed values, not read from the clip lengths.
		player.animation[punch.name].speed = 2f;
		player.animation[attack.name].speed=2f;
		}

		void soundOn()
		{


		// A SoundOff value of 0 means sound is on: the AudioSource is cached into the static
		// audioSource and played, and both sources are enabled. Any other value pauses and
		// disables both sources.
		if(PlayerPrefs.GetInt("SoundOff")==0)
		{
			audioSource = GetComponent<AudioSource>();
			audio.playOnAwake = true;
			audio.Play();
		}
		else
		{
			audio.Pause();
		
		}
		
		if(PlayerPrefs.GetInt("SoundOff")==0)
		{
		audio.enabled = true;
		raceSound.audio.enabled = true;
		}
		else
		{
		audio.enabled = false;
		raceSound.audio.enabled = false;
		}
		
		
	}




	/// <summary>
	/// Blinks the biker and bike meshes off and on three times in 0.05 s steps and ends with them
	/// visible. WaitForSeconds uses scaled time.
	/// </summary>
	IEnumerator flashPlayer()
		{
			player.FindChild("biker_fat-01").renderer.enabled = false;
			player.FindChild("bike_body").renderer.enabled = false;
			yield return new WaitForSeconds (0.05f);
			player.FindChild("biker_fat-01").renderer.enabled = true;
			player.FindChild("bike_body").renderer.enabled = true;
			yield return new WaitForSeconds (0.05f);
			player.FindChild("biker_fat-01").renderer.enabled = false;
			player.FindChild("bike_body").renderer.enabled = false;
			yield return new WaitForSeconds (0.05f);
			player.FindChild("biker_fat-01").renderer.enabled = true;
			player.FindChild("bike_body").renderer.enabled = true;
			yield return new WaitForSeconds (0.05f);
			player.FindChild("biker_fat-01").renderer.enabled = false;
			player.FindChild("bike_body").renderer.enabled = false;
			yield return new WaitForSeconds (0.05f);
			player.FindChild("biker_fat-01").renderer.enabled = true;
			player.FindChild("bike_body").renderer.enabled = true;
		
		}

	void FixedUpdate()
		{
			// Once the lap is won, lapCompletebool freezes distance. After a losing finish it
			// keeps updating.
			if(startGame && !lapCompletebool)
			{
				distance = GameObject.Find("lapComplete").transform.position.z - transform.position.z;
			}
			// OnTriggerEnter runs the same finish handling. lapcompleted makes this copy run only
			// once.
			if(startGame && distance <=0 && !lapcompleted)
			{
				lapcompleted=true;
				int totalOpp = GameObject.Find("graphics").GetComponent<styleGui>().totalOpp;
				// A Common.position below totalOpp is treated as a win; otherwise the game
				// switches to GameOver.
				if(transform.GetComponent<Common>().position < totalOpp)
				{
					// Backward impulse that brakes the bike at the finish line.
					player.rigidbody.AddForce(-dir * 3000 * Time.deltaTime, ForceMode.Impulse);
					lapCompletebool = true;
					if(playOnce)
					{
						audio.PlayOneShot(brakeSound);
						audio.PlayOneShot(lapClearSound);
						playOnce = false;
					}
			
					MotorCamera.reverse=true;

					// Lane check by x: from -0.81528 to 4.642, and left of -0.81528, scale.x is
					// made positive; from 4.642 to 7.107903 it is made negative. Example: x=5 with
					// scale.x=2 flips to -2. Scales with magnitude below 1.5 are never flipped,
					// and x beyond 7.107903 leaves the scale as it is.
					if(player.transform.position.x < 4.642f && player.transform.position.x>= -0.81528f)
					{
						if(transform.localScale.x <=-1.5f)
						{
							Vector3 scale = transform.localScale;
							scale.x*=-1;
							transform.localScale =scale; 	   
						}
					}
			
					if(player.transform.position.x <= 7.107903f && player.transform.position.x >= 4.642f)
					{
						if(transform.localScale.x >=1.5f)
						{
							Vector3 scale = transform.localScale;
							scale.x*=-1;
							transform.localScale =scale; 	   
						}
					}
			
					if(player.transform.position.x < -0.81528f)
					{
						if(transform.localScale.x <=-1.5f)
						{
							Vector3 scale = transform.localScale;
							scale.x*=-1;
							transform.localScale =scale;   
						}
					}
			
					player.animation.Play(stunt1.name,PlayMode.StopAll);
					// levelclear runs when the celebration clip ends and sets gameMode to
					// "LevelComplete".
					Invoke("levelclear",stunt1.length);

				}
		
				else if(transform.GetComponent<Common>().position >= totalOpp)
				{
			
					styleGui.gameMode= "GameOver";
					audio.enabled =false;
					raceSound.audio.enabled =false;
				}
			}



			playerPosition = player.position.z;
		
	
		
			// The race clip is forced only when no action, wobble, knockout, death or
			// knockoutMovement clip is playing.
			if(startGame && !unstability && !lapCompletebool && !crash && !isdead && !isAttacking && !isStunting &&!transform.GetComponent<knockoutMovement>().playingAnim)
			{
				player.animation.Play(race.name,PlayMode.StopAll);
				audio.Pause();
				raceSound.SetActive(true);
			}
		
			// During a knockout the body is held still every physics step.
			if(crash)
			{
				player.rigidbody.velocity = Vector3.zero;
				player.rigidbody.angularVelocity = Vector3.zero;
			}


	
		// In the editor touches are not read; punch and kick come from the OnGUI buttons instead.
		if(Application.isEditor)
		{
	
		}
		else
		{


			if(handleArrow.start)
			{
				startGame = true;
			}
	
			if(startGame && !lapCompletebool && !isdead && !crash)
			{
				for (int i = 0; i < Input.touchCount; ++i) 
				{
					Touch touch = Input.GetTouch(i);
	
					if(touch.phase !=TouchPhase.Ended && touch.phase !=TouchPhase.Canceled)
					{

						// Flips y because touch positions start at the bottom-left while GUI Rects
						// start at the top-left.
						Vector2 touchPos = new Vector2(touch.position.x, Screen.height - touch.position.y);
						
						if(leftPunchRect.Contains(touchPos))
						{
							// Enlarges the button while a finger is on it and shrinks it back when
							// the finger moves off.
							leftPunchRect = new Rect(Screen.width*0.0f, Screen.height-Screen.width*0.15f, Screen.width*0.16f, Screen.width*0.16f);
							
							if(leftPunchOnce)
							{
								
								
								leftPunchbool=true;
								
								
								leftPunchOnce=false;
							
								// setter re-arms both buttons after 1 s, so touch gives at most
								// one punch request per second.
								Invoke("setter",1f);
							}
							
						}
						else
						{
							leftPunchRect =new Rect(Screen.width*0.0f, Screen.height-Screen.width*0.14f, Screen.width*0.14f, Screen.width*0.14f);
						}
						
						// A touch on the stamina area checks score against 1000. Below that, it
						// flags the not-enough-cash notice.
						if(staminaRect.Contains(touchPos))
						{
							emptyStamina = true;
							showPurchase=false;
							if(score >=1000)
							{
								insufficientCash = false;
							}	
							else if(score <1000)
							{
								insufficientCash = true;
								showStatus = true;
							}
						
				
						}
						
						if(leftAttackRect.Contains(touchPos))
						{
							leftAttackRect= new Rect(Screen.width-Screen.width*0.15f,Screen.height-Screen.width*0.15f, Screen.width*0.16f, Screen.width*0.16f);
							
							if(leftAttackOnce)
							{
								
								leftAttackbool=true;
								
								
								leftAttackOnce=false;
								
								Invoke("setter",0.92f);
							}
							
						}
						else
						{
							leftAttackRect = new Rect(Screen.width-Screen.width*0.14f,Screen.height-Screen.width*0.14f, Screen.width*0.14f, Screen.width*0.14f);
						}


					}
					else
					{
						// A touch that ends or is cancelled restores the button sizes and drops
						// any request Update has not yet consumed.
						leftAttackRect= new Rect(Screen.width-Screen.width*0.14f,Screen.height-Screen.width*0.14f, Screen.width*0.14f, Screen.width*0.14f);
						leftPunchRect =new Rect(Screen.width*0.0f, Screen.height-Screen.width*0.14f, Screen.width*0.14f, Screen.width*0.14f);
							stuntRect	= new Rect(Screen.width*0.022f, Screen.height*0.7f, Screen.width*0.15f, Screen.width*0.15f);
						
						stuntbool = false;
						
						leftPunchbool=false;
					
						leftAttackbool=false;
					}
				}
			}
		}
	}
		
		/// <summary>
		/// Re-arms both touch buttons whichever one scheduled it.
		/// </summary>
		void setter()
		{
			leftAttackOnce=true;
			leftPunchOnce=true;
		}
	
		void toggleHover()
		{
			if(hover)
			{
				hover =false;
			}
			else
			{
				hover= true;
			}
		}
	
		void Update () 
		{
			// Example: myTimer 2 → at or below 1.5 hover toggles and the timer resets to 2. The
			// texture is reloaded every frame while stamina is zero.
			if(staminaBarCounter == 0)
			{
				myTimer -= Time.deltaTime;
				if(myTimer <= 1.5)
				{
					toggleHover();
					myTimer = 2;
				}
				if(hover)
				{
				script.staminaBar = Resources.Load<Texture2D>("staminabr-Green_BG");
			
				}
				else
				{
					script.staminaBar = Resources.Load<Texture2D>("staminabr-red_BG");
				
				}
			}
				
				
			
		
			
			if(startGame && !isdead && !crash && !lapCompletebool)
			{
				// Keeps the bike from sinking below ground, except during a stunt.
				if(player.localPosition.y <0 && !isStunting)
				{
				 	player.position = new Vector3(player.position.x,0.0294692f,player.position.z);
				}
			
				if(leftPunchbool )
				{
				
					// Spends one stamina point and one styleGui.MAX_HEALTH. punchOn clears
					// isAttacking after 1 s.
					if(staminaBarCounter>0)
					{
						staminaBarCounter--;
						styleGui.MAX_HEALTH--;
						isAttacking  =true;
						audio.PlayOneShot(punchSound);
						audio.PlayOneShot(grunt);
						player.animation.Play(punch.name, PlayMode.StopAll);
						Invoke("punchOn",1f);
					}
				
					else if(staminaBarCounter ==0)
					{
						// Cancels pending purchasing calls so an earlier timer does not hide the
						// prompt just shown. OnGUI schedules a new one.
						showPurchase = true;
						CancelInvoke("purchasing");
					}
					leftPunchbool=false;
				}
			
				if(leftAttackbool)
				{
					// Same flow as the punch above, with attackOn after 0.92 s.
					leftAttackbool=false;
				
				
					if(staminaBarCounter>0)
					{
						staminaBarCounter--;
						styleGui.MAX_HEALTH--;
						isAttacking  =true;
						audio.PlayOneShot(kickSound);
						audio.PlayOneShot(grunt);
						player.animation.Play(attack.name, PlayMode.StopAll);
						
						Invoke("attackOn",0.92f);
					}
				
					else if(staminaBarCounter ==0)
					{
						showPurchase = true;
						CancelInvoke("purchasing");
					}

				}

				// The stunt plays oneWheeling, and stuntOn at the end of the clip awards 50
				// points.
				if(stuntbool)
				{
				
			
					isStunting = true;
					player.animation.Play(oneWheeling.name,PlayMode.StopAll);
					Invoke("stuntOn",oneWheeling.length);
					stuntbool =false;
				}
			}
		}

	/// <summary>
	/// Steps the stamina bar down one frame, from "stamina (16)" towards "stamina (1)". Any other
	/// texture name is left as it is.
	/// </summary>
	void staminaTexture()
	{
		if(script.staminaBar.name.Equals("stamina (16)"))
		{
			script.staminaBar = Resources.Load<Texture2D>("stamina (15)");
		}
		else if(script.staminaBar.name.Equals("stamina (15)"))
		{
			script.staminaBar = Resources.Load<Texture2D>("stamina (14)");
		}
		else if(script.staminaBar.name.Equals("stamina (14)"))
		{
			script.staminaBar = Resources.Load<Texture2D>("stamina (13)");
		}
		else if(script.staminaBar.name.Equals("stamina (13)"))
		{
			script.staminaBar = Resources.Load<Texture2D>("stamina (12)");
		}
		else if(script.staminaBar.name.Equals("stamina (12)"))
		{
			script.staminaBar = Resources.Load<Texture2D> ("stamina (11)");
		}
		else if(script.staminaBar.name.Equals("stamina (11)"))
		{
			script.staminaBar = Resources.Load<Texture2D>("stamina (10)"); 
		}
		else if(script.staminaBar.name.Equals("stamina (10)"))
		{
			script.staminaBar = Resources.Load<Texture2D> ("stamina (9)");
		}
		else if(script.staminaBar.name.Equals("stamina (9)"))
		{
			script.staminaBar = Resources.Load<Texture2D>("stamina (8)");
		}

		else if(script.staminaBar.name.Equals("stamina (8)"))
		{
			script.staminaBar = Resources.Load<Texture2D>("stamina (7)");
		}
		else if(script.staminaBar.name.Equals("stamina (7)"))
		{
			script.staminaBar = Resources.Load<Texture2D>("stamina (6)");
		}
		else if(script.staminaBar.name.Equals("stamina (6)"))
		{
			script.staminaBar = Resources.Load<Texture2D>("stamina (5)");
		}
		else if(script.staminaBar.name.Equals("stamina (5)"))
		{
			script.staminaBar = Resources.Load<Texture2D>("stamina (4)");
		}
		else if(script.staminaBar.name.Equals("stamina (4)"))
		{
			script.staminaBar = Resources.Load<Texture2D>("stamina (3)");
		}
		else if(script.staminaBar.name.Equals("stamina (3)"))
		{
			script.staminaBar = Resources.Load<Texture2D>("stamina (2)");
		}
		else if(script.staminaBar.name.Equals("stamina (2)"))
		{
			script.staminaBar = Resources.Load<Texture2D>("stamina (1)");
		}
	}


		void purchasing()
		{
			showPurchase=false;
		}

		void disableInsufficient()
		{
			showStatus = false;
		}

		void OnGUI()
		{
		// Prompts and buttons are drawn only while racing with gameMode "Idle".
		if(startGame && !crash && !isdead && !lapCompletebool &&styleGui.gameMode =="Idle")
		{
			if(staminaBarCounter ==0)
			{
				// OnGUI can run several times a frame, so these Invoke calls pile up. Each one
				// hides its notice 1 s after it was scheduled.
				if(insufficientCash && showStatus)
				{
					GUI.DrawTexture(new Rect(Screen.width*0.08f, Screen.height*0.25f, Screen.width*0.1f, Screen.width*0.1f*123/301),notEnoughCash);		
					Invoke("disableInsufficient",1f);
				}
			
				else if(!insufficientCash)
					GUI.DrawTexture(new Rect(Screen.width*0.08f, Screen.height*0.25f, Screen.width*0.1f, Screen.width*0.1f*124/353),buyIt);
			
				if(showPurchase)
				{
					GUI.DrawTexture(new Rect((Screen.width - Screen.width*0.3f)/2, Screen.height*0.25f, Screen.width*0.3f, Screen.width*0.3f*94/512),purchase);
					Invoke("purchasing",1f);
				}
			}
			
			// The buttons are drawn on every platform but set requests only in the editor; on
			// devices FixedUpdate reads the touches.
			if(GUI.Button (leftAttackRect, string.Empty, kickstyle))
			{
				if(Application.isEditor )
					leftAttackbool = true;
			}
		
			if(GUI.Button (leftPunchRect, string.Empty, punchstyle))
			{
				if(Application.isEditor)
				{
					leftPunchbool = true;
				}
			}
		}

		// GUI.Button comes last in the condition, so the skip button is drawn only when a knockout
		// is active and score is at least 100.
		if(startGame && crash && !lapcompleted && !isdead && styleGui.gameMode =="Idle" && score >=100 && GUI.Button (skipRect, string.Empty,skipstyle))
		{

				// Ends the knockout now and cancels the pending timers so they cannot fire later.
				// Skipping costs 100 score.
				crashOn ();
				shadowsOff();
				knockoutMovement.skip =true;
				knockoutMovement.rightskip =true;
				CancelInvoke("crashOn");
				CancelInvoke("shadowsOn");
				CancelInvoke("shadowsOff");
				score-=100;				
		 StartCoroutine("flashPlayer");
		 
		}
		
	}


		/// <summary>
		/// Ends a punch: re-arms scoring, sound and the button, and resets
		/// scoreOnAttack.opponentCrashedonce.
		/// </summary>
		void punchOn()
		{
			scoreOnce = true;
			soundOnce =true;
			isAttacking =false;
		leftPunchOnce =true;
		scoreOnAttack.opponentCrashedonce =true;

		}

		void attackOn()
		{
			scoreOnce = true;
			soundOnce =true;
			isAttacking =false;
			leftAttackOnce=true;
		scoreOnAttack.opponentCrashedonce =true;
		}
	
	/// <summary>
	/// Ends the stunt and adds 50 to score.
	/// </summary>
	void stuntOn()
	{
		isStunting=false;
		stuntScore=true;
		leftstuntOnce=true;
		scorePopup.GetComponent<TextMesh>().text = "+50";

		scorePopup.GetComponent<TextMesh>().color = new Color(253,246,0,255);
		
		// Spawns the "+50" popup 2 units up and 6 ahead of the player.
		Instantiate(scorePopup,player.transform.position +new Vector3(0,2,6),Quaternion.identity);
		score+=50;
		
	}


	void OnTriggerEnter(Collider col)
		{
			// Same finish handling as FixedUpdate, with two differences: it sets distance to 0 and
			// brakes along Vector3.back, and on a loss it also sets lost.
			if(col.gameObject.name.Contains("lapComplete"))
			{
				distance =0;
				lapcompleted =true;
				int totalOpp =  GameObject.Find("graphics").GetComponent<styleGui>().totalOpp;
				if(transform.GetComponent<Common>().position < totalOpp)
				{
					player.rigidbody.AddForce(Vector3.back * 3000 * Time.deltaTime, ForceMode.Impulse);
					lapCompletebool = true;
					if(playOnce)
					{
						audio.PlayOneShot(brakeSound);
						audio.PlayOneShot(lapClearSound);
						playOnce = false;
					}
					
					MotorCamera.reverse=true;
					
					if(player.transform.position.x < 4.642f && player.transform.position.x>= -0.81528f)
					{
						if(transform.localScale.x <=-1.5f)
						{
							Vector3 scale = transform.localScale;
							scale.x*=-1;
							transform.localScale =scale; 	   
						}
					}
					
					if(player.transform.position.x <= 7.107903f && player.transform.position.x >= 4.642f)
					{
						if(transform.localScale.x >=1.5f)
						{
							Vector3 scale = transform.localScale;
							scale.x*=-1;
							transform.localScale =scale; 	   
						}
					}
					
					if(player.transform.position.x < -0.81528f)
					{
						if(transform.localScale.x <=-1.5f)
						{
							Vector3 scale = transform.localScale;
							scale.x*=-1;
							transform.localScale =scale;   
						}
					}
					
					player.animation.Play(stunt1.name,PlayMode.StopAll);
					Invoke("levelclear",stunt1.length);
				}
			
				else if(transform.GetComponent<Common>().position >= totalOpp)
				{
					
					styleGui.gameMode= "GameOver";
					audio.enabled =false;
					raceSound.audio.enabled =false; 
					lost =true;
					
				}
 
		}

		   

}
		void levelclear()
		{
			styleGui.gameMode = "LevelComplete";
		}

		/// <summary>
		/// Called when the wobble clip ends; re-arms hit counting and the hit sound.
		/// </summary>
		void unstablebike()
		{
			unstability =false;
			countonce=true;
			playOnce =true;
		}

		void OnCollisionEnter(Collision col)
		{
			
			// A hit counts only when the collider is tagged "attack", the player is not attacking,
			// the opponent under root child 1 is attacking, and the lap is not won.
			if(col.gameObject.tag=="attack" && (isAttacking ==false) && col.transform.root.GetChild(1).GetComponent<opponentControls>().isAttacking && !lapCompletebool)
			{
				// Example: first hit → 1 and a wobble, unstablebike re-arms counting, second hit →
				// 2, third hit → 3 and a knockout.
				if(!crash && countonce)
				{
					attackCount++;
					countonce = false;
					
				}
				
				if(attackCount>= 3)
				{
					

					
					// Shadow is shown after 1 s and hidden at 4.2 s. Traffic stops and the
					// knockoutMovement targets are placed just behind and ahead of the player.
					Invoke("shadowsOn",1);			
					Invoke("shadowsOff",4.2f);
					crash= true;

					TrafficManager.gameStatus =false;
			

					
					knockoutMovement.playerCrashed =true;
					knockoutMovement.rightplayerCrashed =true;
					leftTarget.position = new Vector3(leftTarget.position.x, leftTarget.position.y, player.position.z-0.01f);
					rightTarget.position = new Vector3(rightTarget.position.x, rightTarget.position.y, player.position.z+0.012f);
				
				player.rigidbody.velocity =Vector3.zero;
				player.rigidbody.angularVelocity=Vector3.zero;
					player.animation.Play(survive.name,PlayMode.StopAll);
					raceSound.SetActive(false);
					if(audioplayOnce)
					{
						audio.PlayOneShot(surviveSound);
						audioplayOnce = false;
					}
				Invoke("crashOn",survive.length);
				
				// The collider is widened during the knockout; crashOn narrows it back to 0.45.
				BoxCollider box = transform.GetComponent<BoxCollider>();
				box.size = new Vector3(0.83f,box.size.y,box.size.z);
				box.center = new Vector3(0.52f,box.center.y,box.center.z);
					
				}
				else if(attackCount <3 && attackCount >0 && !crash){

 
					
					// One or two hits play the wobble, and unstablebike runs when that clip ends.
					unstability = true;
					if(playOnce)
					{
						audio.PlayOneShot(hitSound);
						audio.PlayOneShot(hitgrunt);
						playOnce= false;
					}
					player.animation.Play(unstable.name, PlayMode.StopAll);
					Invoke("unstablebike",unstable.length);
					
				}
			}
			
			
			if(col.gameObject.tag.Equals("hurdle")  && !lapcompleted && collideOnce)
			{
				transform.rigidbody.constraints= RigidbodyConstraints.FreezeRotation;
				// Rotation stays frozen for a hurdle, but a hurdle whose name contains "Car"
				// leaves the body fully free.
				if(col.gameObject.name.Contains("Car"))
				{
					transform.rigidbody.constraints= RigidbodyConstraints.None;
				}
				BoxCollider box = player.GetComponent<BoxCollider>();
				box.center = new Vector3(0.4f,box.center.y,box.center.z);
				box.size = new Vector3(1.29f,box.size.y,box.size.z);
				
				player.animation.Play(death.name,PlayMode.StopAll);
				ragdoll.FindChild("biker_fat-01").transform.renderer.material.mainTexture = Resources.Load(biker) as Texture;
				ragdoll.active =true;
				ragdoll.position = new Vector3(ragdoll.position.x, ragdoll.position.y +1f, player.position.z);
				ragdoll_rigid.rigidbody.velocity = new Vector3(0, 0, 80);
				ragdoll_rigid.rigidbody.AddForce(new Vector3(0,0,80),ForceMode.Force);
				GameObject.Find("Main Camera").GetComponent<MotorCamera>().target = ragdoll_rigid;
				GameObject.Find("Main Camera").GetComponent<MotorCamera>().player = ragdoll_rigid;
				
				
				player.FindChild("biker_fat-01").gameObject.SetActive(false);
				
				// Invoke uses scaled time, so at timeScale 0.4 the 3 s gameover delay takes about
				// 7.5 real seconds.
				Time.timeScale = 0.4f;
				Invoke("gameover",3f);
				isdead=true;
				crash=true;
				PlayerControl.carCrash =true;
				raceSound.SetActive(false);
				if(audioplayOnce)
				{
					audio.PlayOneShot(deathSound);
					audioplayOnce = false;
				}
				collideOnce = false;
			}
		}

	void shadowsOn()
	{
		shadow.gameObject.SetActive(true);
	}
	void shadowsOff()
	{
		shadow.gameObject.SetActive(false);
	}

	void setConstraints()
	{
	player.rigidbody.constraints= RigidbodyConstraints.FreezeAll;
		
	
	}
	
	/// <summary>
	/// Ends a knockout, whether called by its timer or by the skip button. It freezes the body,
	/// resumes traffic, resets the hit counter and sound flags, restarts the race clip and moves
	/// the targets back level with the player.
	/// </summary>
	void crashOn()
	{

		player.rigidbody.constraints= RigidbodyConstraints.FreezeAll;
		shadow.gameObject.SetActive(false);
		TrafficManager.gameStatus =true;

		attackCount=0;
		countonce=true;
		audioplayOnce = true;
		
		crash=false;
		
		player.animation.Play(race.name,PlayMode.StopAll);
		raceSound.SetActive(true);
		leftTarget.position = new Vector3(leftTarget.position.x, leftTarget.position.y, player.position.z);
		rightTarget.position = new Vector3(rightTarget.position.x, rightTarget.position.y, player.position.z);
		
		BoxCollider box = transform.GetComponent<BoxCollider>();
		box.size = new Vector3(0.45f,box.size.y,box.size.z);
		box.center = new Vector3(0.02f,box.center.y,box.center.z);
		
	}
	
	/// <summary>
	/// Silences the player and race audio once the death delay has passed.
	/// </summary>
	void gameover()
	{
		audio.enabled =false;
		raceSound.audio.enabled =false; 
	}
	
}
