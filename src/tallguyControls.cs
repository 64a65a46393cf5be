/*
 * Controls the player's biker during a race. Touches (or GUI buttons in the editor) trigger
 * punches and kicks that spend a stamina counter, and a flag steps through four stunt animations.
 * It also tracks the distance to the finish, decides win or loss at the lap end, and reacts to
 * opponent hits and hurdle crashes. Start resets the shared static flags, lays out screen
 * rectangles, sets animation layers and loads saved skin textures. Update turns input into
 * one-frame flags and consumes them, and delayed Invoke callbacks re-arm the "once" guards and end
 * timed states.
 */
using UnityEngine;
using System.Collections;

public class tallguyControls : MonoBehaviour {
public Transform shadow;	
public Transform ragdoll;
public Transform ragdoll_rigid;
/// <summary>
/// Set true only by a hurdle collision and reset to false in Start.
/// </summary>
public static bool carCrash;
public Texture purchase;
public Texture notEnoughCash;
public Texture buyIt;
public Transform leftTarget;
public Transform rightTarget;
public Transform scorePopup;
WheelSkidmarks skidmarks;
public static AudioSource audioSource;
/// <summary>
/// Set true when the trigger at the finish finds the player placed at or behind totalOpp.
/// </summary>
public static  bool lost;
public AudioClip lapClearSound;
public AudioClip hitgrunt;
public AudioClip grunt;
/// <summary>
/// Cycles 1 to 4 to choose which stunt clip plays next.
/// </summary>
int stuntCount = 0;
/// <summary>
/// Latches once the finish is reached, so the lap-end logic runs only once. The static
/// lapCompletebool is set only on a win.
/// </summary>
bool lapcompleted;
/// <summary>
/// Loaded from the "cash" pref in Start. Stunts add 50 and the skip button costs 100; levelclear
/// saves it under "score".
/// </summary>
public static int score;
/// <summary>
/// The z gap from the player to the "lapComplete" object. It goes negative once the player has
/// passed it.
/// </summary>
public static float distance;

/// <summary>
/// Runs 1.5 s after Start. A SoundOff pref of 0 means sound is on, and both this AudioSource and
/// raceSound's are switched together.
/// </summary>
void soundOn(){
	if(PlayerPrefs.GetInt("SoundOff") == 0){
	audioSource =GetComponent<AudioSource>();
	audio.playOnAwake = true;
	audio.enabled = true;
	raceSound.audio.enabled = true;
	audio.Play();
	}
else{
	audio.Pause();
		audio.enabled = false;
	raceSound.audio.enabled = false;
			}
		}
	/// <summary>
	/// The transform whose animation, rigidbody, collider and children are driven. Its position is
	/// also used for popups and targets.
	/// </summary>
	public Transform player;
	
	/// <summary>
	/// These three static guards are re-armed by punchOn and attackOn. scoreOnce also stops
	/// levelclear from saving twice.
	/// </summary>
	public static bool playAnimationOnce;
	public static bool scoreOnce;
	public static bool hitOnce;
	void Start () {
	collideOnce = true;
	playAnimationOnce = true;
	// Cached once. Update, OnGUI-driven textures and staminaTexture all read graphicsStyle through
	// it.
	script = GameObject.Find("graphics").GetComponent<graphicsStyle>();
	audioplayOnce = true;
	emptyStamina = false;
	countonce= true;
	scoreOnce = true;
		stuntScore = true;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		carCrash = lost = false;
		lapcompleted = false;
		startGame = false;
		stuntCount = 0;
		attackCount = 0;
		isAttacking = false;
		crash = false;
		isdead = false;
		lapCompletebool = false;
		attackOnce = true;
		punchOnce = true;
		stuntOnce = true;
		hitOnce = true;
		score = 0;
		playOnce = true;
		// PlayerPrefs.GetInt returns 0 when "cash" was never saved, which matches the reset just
		// above.
		score = PlayerPrefs.GetInt("cash");
		// Rects use GUI coordinates with the origin at the top left. Sizes come from Screen.width
		// so buttons stay square; on a 1280-wide screen 0.15 gives 192 px.
		stuntRect = new Rect(Screen.width*0.022f,Screen.height*0.4f,Screen.width*0.15f,Screen.width*0.15f);
		stuntBtnRect = new Rect(Screen.width*0.022f,Screen.height*0.4f,Screen.width*0.15f,Screen.width*0.14f);
		staminaRect  = new Rect(0,Screen.height*0.2f, (Screen.width * 0.8f) * 45f/464f, Screen.height*0.5f);
		// The skip button is 0.3 of the width with a 365:59 aspect and is centred vertically. At
		// 1280x720 it is 384x62.07 at y ≈ 328.97.
		skipRect = new Rect(Screen.width*0.62f, (Screen.height - Screen.width*0.3f*59f/365f)/2f,Screen.width*0.3f, Screen.width*0.3f*59f/365f);
		
		// Kick sits in the bottom-right corner and punch in the bottom-left, each a square 0.14 of
		// the screen width.
		rightKickRect = new Rect(Screen.width - Screen.width*0.14f, Screen.height - Screen.width*0.14f,Screen.width*0.14f,Screen.width*0.14f);
		rightPunchRect = new Rect(Screen.width*0,Screen.height - Screen.width*0.14f, Screen.width*0.14f, Screen.width*0.14f);
		// With the legacy Animation component, a higher layer wins when clips overlap, so death
		// and survive sit above the attacks and race.
		player.animation[idle.name].layer = 0;
		player.animation[race.name].layer = 1;
		player.animation[kick.name].layer = 3;
		player.animation[punch.name].layer = 4;               
		player.animation[death.name].layer = 5;
		player.animation[survive.name].layer = 6;
		player.animation.Play("idle", PlayMode.StopAll);
		
		Invoke("soundOn",1.5f);
		// Attack clips play at double speed. Their flags are cleared by punchOn and attackOn after
		// a fixed 1 s.
		player.animation[punch.name].speed = 2;
		player.animation[kick.name].speed = 2;
		
			// The saved names are Resources paths applied to the "biker-v3" and "bike_crb"
			// children. biker is loaded again for the ragdoll on a crash.
			biker = PlayerPrefs.GetString("bikerMesh");
			bike = PlayerPrefs.GetString("bikeMesh");
		print(bike);
			transform.FindChild("biker-v3").transform.renderer.material.mainTexture = Resources.Load(biker) as Texture;
			transform.FindChild("bike_crb").transform.renderer.material.mainTexture = Resources.Load(bike) as Texture;
	
}
/// <summary>
/// Hides and shows both renderers three times with 0.05 s between each step, 0.25 s in all, and
/// ends visible. It must be started with StartCoroutine.
/// </summary>
IEnumerator flashPlayer(){
	
	player.FindChild("biker-v3").renderer.enabled = false;
	player.FindChild("bike_crb").renderer.enabled = false;
	yield return new WaitForSeconds(0.05f);
	player.FindChild("biker-v3").renderer.enabled = true;
	player.FindChild("bike_crb").renderer.enabled = true;
	yield return new WaitForSeconds(0.05f);
	player.FindChild("biker-v3").renderer.enabled = false;
	player.FindChild("bike_crb").renderer.enabled = false;
	yield return new WaitForSeconds(0.05f);
	player.FindChild("biker-v3").renderer.enabled = true;
	player.FindChild("bike_crb").renderer.enabled = true;
	yield return new WaitForSeconds(0.05f);
	player.FindChild("biker-v3").renderer.enabled = false;
	player.FindChild("bike_crb").renderer.enabled = false;
	yield return new WaitForSeconds(0.05f);
	player.FindChild("biker-v3").renderer.enabled = true;
	player.FindChild("bike_crb").renderer.enabled = true;
	


}
	/// <summary>
	/// distance keeps updating each physics step until a win sets lapCompletebool.
	/// </summary>
	void FixedUpdate () {
		if(startGame && !lapCompletebool){
		distance = GameObject.Find("lapComplete").transform.position.z - transform.position.z;
		}
		if(startGame && !crash && !isdead){
		
		}
		
		// During a knockout the player's rigidbody is held still so the survive clip plays in
		// place.
		if(crash){
			player.rigidbody.velocity = Vector3.zero;
			player.rigidbody.angularVelocity = Vector3.zero;
		}
	
	// In the editor startGame is not set here. On devices it is copied from handleArrow.start once
	// that is true and is never cleared here.
	if(Application.isEditor){
	
	
}else{
if(handleArrow.start){
		startGame = true;
	}
}
	}
/// <summary>
/// Invoked 1 s after a touch fires an attack, so a held finger cannot fire again every frame.
/// </summary>
void setter(){
	attackOnce= true;
	punchOnce = true;
}
/// <summary>
/// Steps the stamina bar texture down one frame by name, from "stamina (16)" to "stamina (1)". At
/// "stamina (1)" or any other name it leaves the texture as it is.
/// </summary>
void staminaTexture(){
	if(script.staminaBar.name.Equals("stamina (16)")){
		script.staminaBar = Resources.Load<Texture2D>("stamina (15)");

	}else if(script.staminaBar.name.Equals("stamina (15)")){
		script.staminaBar = Resources.Load<Texture2D>("stamina (14)");

	}else if(script.staminaBar.name.Equals("stamina (14)")){
		script.staminaBar = Resources.Load<Texture2D>("stamina (13)");

	}else if(script.staminaBar.name.Equals("stamina (13)")){
		script.staminaBar = Resources.Load<Texture2D>("stamina (12)");

	}else if(script.staminaBar.name.Equals("stamina (12)")){
		script.staminaBar = Resources.Load<Texture2D>("stamina (11)");

	}else if(script.staminaBar.name.Equals("stamina (11)")){
		script.staminaBar = Resources.Load<Texture2D>("stamina (10)");

	}else if(script.staminaBar.name.Equals("stamina (10)")){
		script.staminaBar = Resources.Load<Texture2D>("stamina (9)");

	}else if(script.staminaBar.name.Equals("stamina (9)")){
		script.staminaBar = Resources.Load<Texture2D>("stamina (8)");	

	}else if(script.staminaBar.name.Equals("stamina (8)")){
		script.staminaBar = Resources.Load<Texture2D>("stamina (7)");

	}else if(script.staminaBar.name.Equals("stamina (7)")){
		script.staminaBar = Resources.Load<Texture2D>("stamina (6)");

	}else if(script.staminaBar.name.Equals("stamina (6)")){
		script.staminaBar = Resources.Load<Texture2D>("stamina (5)");

	}else if(script.staminaBar.name.Equals("stamina (5)")){
		script.staminaBar = Resources.Load<Texture2D>("stamina (4)");

	}else if(script.staminaBar.name.Equals("stamina (4)")){
		script.staminaBar = Resources.Load<Texture2D>("stamina (3)");

	}else if(script.staminaBar.name.Equals("stamina (3)")){
		script.staminaBar = Resources.Load<Texture2D>("stamina (2)");

	}else if(script.staminaBar.name.Equals("stamina (2)")){
		script.staminaBar = Resources.Load<Texture2D>("stamina (1)");	

	}


}
	bool setConstraints =true;
	bool hover = true;
	/// <summary>
	/// Starts at 2 and wraps back to 2 when it falls to 1.5, so hover flips every 0.5 s.
	/// </summary>
	float myTimer = 2;
	void Update () {
	
	    
		// With no stamina left, the bar blinks between green and red backgrounds, reloaded from
		// Resources each frame.
		if(staminaBarCounter == 0){
			myTimer -= Time.deltaTime;
			if(myTimer <= 1.5f){
			toggleHover();
			myTimer = 2f;
			}
			if(hover){
				script.staminaBar = Resources.Load<Texture2D>("staminabr-Green_BG");
				}else{
				script.staminaBar = Resources.Load<Texture2D>("staminabr-red_BG");
					}
				
						}
			     if(lapCompletebool && startGame){
									  // Skidmarks on the rear wheel are switched on only after a
									  // win.
									  skidmarks = rearWheel1.GetComponent<WheelSkidmarks>(); 
									  skidmarks.enabled = true;
									}
	
			 // Falls back to the race clip and race sound whenever no attack, stunt, hit reaction,
			 // crash, lap end or knockoutMovement animation is active.
			 if(!isAttacking && startGame && !crash && !isdead && !lapCompletebool && !unstability && !isStunting && !(transform.GetComponent<knockoutMovement>().playingAnim)){
			player.animation.Play(race.name, PlayMode.StopAll);
			 raceSound.SetActive(true);
			   MotorCamera.reverse = false;
			    }
/////////////////////
if(distance < 0 && !lapcompleted && startGame){
// Reached when the player's z has passed the finish. The same lap-end steps run in OnTriggerEnter,
// and lapcompleted makes whichever comes first the only one.
distance = 0;
 lapcompleted = true;
int totalOpp = GameObject.Find("graphics").GetComponent<graphicsStyle>().totalOpp;

// A Common.position below totalOpp counts as a win. With totalOpp 3, position 2 wins and position
// 3 loses.
if(transform.GetComponent<Common>().position < totalOpp){
		print(transform.GetComponent<Common>().position + " : " + totalOpp);
		lapCompletebool = true;	
		if(playOnce){
		audio.PlayOneShot(brakeSound);
		playOnce = false;
		}
	MotorCamera.reverse = true;
					// The facing is set by height band. Between y -5.495 and 14.035, a scale.x of
					// -2 becomes 2; from 14.035 up to 17.645, a scale.x of 2 becomes -2. Values
					// between -1.5 and 1.5 are left alone.
					if(transform.position.y > -5.495418f && transform.position.y < 14.03454f){
					   if(transform.localScale.x <= -1.5f){
					     Vector3 scale = transform.localScale;
					     scale.x *= -1;
					     transform.localScale = scale;
					    }
					   }else if(transform.position.y >= 14.03454){
					     if(transform.position.y < 17.64518f){
					     if(transform.localScale.x >= 1.5f){
					     Vector3 scale = transform.localScale;
					     scale.x *= -1;
					     transform.localScale = scale;
					    }
					   }
					   }
					player.animation.Play(stunt1.name, PlayMode.StopAll);         
   				    // levelclear waits for the stunt1 clip to finish before switching the game
   				    // mode.
   				    Invoke("levelclear",stunt1.length);

   }else if(transform.GetComponent<Common>().position >= totalOpp){
   print(transform.GetComponent<Common>().position + " : " + totalOpp);
   // Unlike the trigger path, this loss does not set lost.
   graphicsStyle.gameMode = "GameOver";
			audio.enabled = false;
			raceSound.audio.enabled = false;
   }
}

				// Consumes the one-frame attack and stunt flags only while racing normally.
				if(startGame && !isdead && !crash && !lapCompletebool){
				
				if(leftPunchbool){
				
				// Each punch costs one stamina charge and also lowers graphicsStyle.MAX_HEALTH by
				// one. At zero, the purchase prompt is shown and any pending hide is cancelled so
				// OnGUI can restart it.
				if(staminaBarCounter > 0){
				staminaBarCounter--;
				graphicsStyle.MAX_HEALTH--;
				isAttacking = true;
				audio.PlayOneShot(punchSound);
				audio.PlayOneShot(grunt);
				player.animation.Play(punch.name, PlayMode.StopAll);
				// punchOn clears isAttacking after 1 s and re-arms the hit and score guards.
				Invoke("punchOn",1f);
				
				  
		 }else if(staminaBarCounter == 0 ){
		 showPurchase = true;
		 CancelInvoke("purchasing");
		}
				// Cleared whether or not the punch was affordable, so one press never fires twice.
				leftPunchbool = false;
				}
				

				if(leftAttackbool){
				if(staminaBarCounter > 0){
				staminaBarCounter--;
				graphicsStyle.MAX_HEALTH--;
				isAttacking = true;
				player.animation.Play(kick.name, PlayMode.StopAll);
				audio.PlayOneShot(kickSound);
				audio.PlayOneShot(grunt);
				// Mirrors the punch path, but attackOn re-arms attackOnce.
				Invoke("attackOn",1f);
				
		 }else if(staminaBarCounter == 0 ){
		 showPurchase = true;
		 CancelInvoke("purchasing");
		}
	
				
				
				leftAttackbool = false;
				}
				
				
				if(stuntbool){
				// isStunting blocks the race fallback until stuntOn runs.
				isStunting = true;
				
				stuntCount +=1;
				// Wraps the cycle: after 4 the increment gives 5, which resets to 1, so the clips
				// go oneWheeling, stunt1, stunt2, stunt3 and repeat.
				if(stuntCount >= 5){
				stuntCount = 1;}
				 if(stuntCount == 1){
				 player.animation.Play(oneWheeling.name, PlayMode.StopAll);   
   				 Invoke("stuntOn",oneWheeling.length);
				}else if(stuntCount == 2){
				 player.animation.Play(stunt1.name, PlayMode.StopAll);  
				 Invoke("stuntOn",stunt1.length);
				}else if(stuntCount == 3){
				 player.animation.Play(stunt2.name, PlayMode.StopAll);
				 Invoke("stuntOn",stunt2.length);
				}else if(stuntCount == 4){
				 player.animation.Play(stunt3.name, PlayMode.StopAll);
				 Invoke("stuntOn",stunt3.length);
				}
				
				// Nothing in this class sets stuntbool to true; it is only consumed and cleared
				// here.
				stuntbool = false;
				
				}
				
				}
				
				if(startGame && !lapCompletebool && !isdead && !crash){
				for (var i = 0; i < Input.touchCount; ++i) {
				
					Touch t = Input.GetTouch(i);

				if(t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled){
					// Touch positions have their origin at the bottom left, so y is flipped to
					// match the GUI rects.
					Vector2 touchPos = new Vector2(t.position.x,Screen.height - t.position.y);
					
					 if(rightPunchRect.Contains(touchPos)){
					 // While the finger stays on it, the button is tested with a slightly larger
					 // square (0.16 of the width). It shrinks back to 0.14 when the finger leaves.
					 rightPunchRect = new Rect(Screen.width*0,Screen.height - Screen.width*0.15f, Screen.width*0.16f, Screen.width*0.16f);
					
						if(punchOnce){  
					leftPunchbool = true;
					punchOnce = false;
					
					// punchOnce stays false until setter runs 1 s later.
					Invoke("setter",1);
					}
					
					}else{
					rightPunchRect = new Rect(Screen.width*0,Screen.height - Screen.width*0.14f, Screen.width*0.14f, Screen.width*0.14f);
					
					}
					
					// Touching the stamina area closes the purchase prompt and checks for the 1000
					// cash threshold. Below it, the "not enough cash" message is flagged to show.
					if(staminaRect.Contains(touchPos)){
					    emptyStamina = true;
						showPurchase = false;
						if(score >= 1000){
						insufficientCash = false;
						}else if(score < 1000){
						insufficientCash = true;
						showStatus = true;
						}
					}
					
					if(rightKickRect.Contains(touchPos)){
					rightKickRect = new Rect(Screen.width - Screen.width*0.15f, Screen.height - Screen.width*0.15f,Screen.width*0.16f,Screen.width*0.16f);
					if(attackOnce){	
					leftAttackbool = true;
								
					attackOnce = false;
					Invoke("setter",1);
					}
					}else{
					rightKickRect = new Rect(Screen.width - Screen.width*0.14f, Screen.height - Screen.width*0.14f,Screen.width*0.14f,Screen.width*0.14f);
					}
				
						
					}else{
					// Once a touch ends or is cancelled, the buttons return to their normal size
					// and any unconsumed action flags are dropped.
					rightKickRect = new Rect(Screen.width - Screen.width*0.14f, Screen.height - Screen.width*0.14f,Screen.width*0.14f,Screen.width*0.14f);
					rightPunchRect = new Rect(Screen.width*0,Screen.height - Screen.width*0.14f, Screen.width*0.14f, Screen.width*0.14f);
					stuntRect = new Rect(Screen.width*0.022f,Screen.height*0.4f,Screen.width*0.15f,Screen.width*0.15f);
					stuntbool = false;
						leftPunchbool = false;
						leftAttackbool = false;}
					}
				}		
	}
	 /// <summary>
	 /// Invoked when a stunt clip ends. It frees the race fallback, spawns a "+50" popup 2 up and 6
	 /// ahead of the player, and adds 50 to score.
	 /// </summary>
	 void stuntOn(){
	 
				isStunting = false;
				stuntOnce = true;
				stuntScore = true;
				scorePopup.GetComponent<TextMesh>().text = "+50";
				scorePopup.GetComponent<TextMesh>().color = new Color(253,246,0,255);
				Instantiate(scorePopup,player.transform.position + new Vector3(0,2,6),Quaternion.identity);
				score += 50;
 }
 /// <summary>
 /// global:: is needed because the static field score hides the class named score.
 /// </summary>
 void punchOn(){
 scoreOnce = true;
 hitOnce = true;
				isAttacking = false;
				punchOnce = true;
				global::score.opponentCrashedonce = true;
				playAnimationOnce = true;
 }
 void attackOn(){
 scoreOnce = true;
 hitOnce = true;
				isAttacking = false;
				global::score.opponentCrashedonce = true;
				attackOnce = true;
				playAnimationOnce = true;
				
 }
 void toggleHover(){
 if(hover){
hover = false;
}else{
hover = true;
}
 }
 /// <summary>
 /// Invoked 1 s after the "not enough cash" texture is drawn, which hides it again.
 /// </summary>
 void disableInsufficient(){
  showStatus = false;
 }
  void purchasing(){
 showPurchase = false;
 }
/// <summary>
/// The touch-area textures and prompts are drawn only while racing normally in "Idle" mode. The
/// skip button is drawn only during a knockout.
/// </summary>
void OnGUI(){
	if(startGame && !crash &&  !isdead && !lapCompletebool){
 	GUI.depth = 1;
 	if(graphicsStyle.gameMode == "Idle"){
		
		
		 if(staminaBarCounter == 0){
		 
		 if(insufficientCash && showStatus){
		// Heights keep each image's aspect; notEnoughCash uses 123:301 of the 0.1-width box.
		GUI.DrawTexture(new Rect(Screen.width*0.08f,Screen.height*0.25f,Screen.width*0.1f,Screen.width*0.1f*123f/301),notEnoughCash);
		Invoke("disableInsufficient",1);
		 }else if(!insufficientCash){
		GUI.DrawTexture(new Rect(Screen.width*0.08f,Screen.height*0.25f,Screen.width*0.1f,Screen.width*0.1f*124f/353),buyIt);
		}
		
		  if(showPurchase){
		 // The purchase banner is centred horizontally, and the purchasing callback hides it about
		 // 1 s after it was last drawn.
		 GUI.DrawTexture(new Rect((Screen.width-Screen.width*0.3f)/2f,Screen.height*0.25f,Screen.width*0.3f,Screen.width*0.3f*94f/512f),purchase);
		 Invoke("purchasing",1);
		 }
		 }
	  // The buttons are always drawn. In the editor they also set the action flags, while on
	  // devices the touch loop in Update does that.
	  if(GUI.Button(rightKickRect,string.Empty ,kickstyle) && Application.isEditor){
		leftAttackbool = true;
	  }
	  if(GUI.Button(rightPunchRect, string.Empty,punchstyle) && Application.isEditor){
	  leftPunchbool = true;
	  }

	}
	}
	
	// During a knockout, with at least 100 score, the player can pay 100 to end the survive
	// sequence at once.
	if(startGame && crash && !lapcompleted && !isdead && graphicsStyle.gameMode == "Idle" && score >= 100){
	if(GUI.Button(skipRect, string.Empty, skipstyle)){
		shadowsOff();
		CancelInvoke("shadowsOn");
		CancelInvoke("shadowsOff");
		crashOn();
		knockoutMovement.skip = true;
		knockoutMovement.rightskip = true;
		// crashOn has just run directly, so its scheduled call is cancelled so it does not run
		// again.
		CancelInvoke("crashOn");
		score-=100;
	}
	}
}
/// <summary>
/// The finish trigger runs the same steps as the distance check in Update, and also plays
/// lapClearSound and sets lost on a loss.
/// </summary>
void OnTriggerEnter(Collider col){
if(col.gameObject.name.Contains("lapComplete")){
distance = 0;
 lapcompleted = true;
int totalOpp = GameObject.Find("graphics").GetComponent<graphicsStyle>().totalOpp;
if(transform.GetComponent<Common>().position < totalOpp){
print("lapclear voice");
		if(playOnce){
			audio.PlayOneShot(brakeSound);
			audio.PlayOneShot(lapClearSound);
			playOnce = false;
		}
	lapCompletebool = true;
	MotorCamera.reverse = true;
					if(transform.position.y > -5.495418f && transform.position.y < 14.03454f){
					   if(transform.localScale.x <= -1.5f){
					     Vector3 scale = transform.localScale;
					     scale.x *= -1;
					     transform.localScale = scale;
					    }
					   }else if(transform.position.y >= 14.03454){
					     if(transform.position.y < 17.64518f){
					     if(transform.localScale.x >= 1.5f){
					     Vector3 scale = transform.localScale;
					     scale.x *= -1;
					     transform.localScale = scale;
					    }
					   }
					   }
					player.animation.Play(stunt1.name, PlayMode.StopAll);         
   				    Invoke("levelclear",stunt1.length);

   }else if(transform.GetComponent<Common>().position >= totalOpp){
   graphicsStyle.gameMode = "GameOver";
			audio.enabled = false;
			raceSound.audio.enabled = false;
			lost = true;
   }
}
}
/// <summary>
/// Switches to "LevelComplete" and saves score once under "score". Note that punchOn and attackOn
/// can re-arm scoreOnce.
/// </summary>
void levelclear(){
graphicsStyle.gameMode = "LevelComplete";
if(scoreOnce){
PlayerPrefs.SetInt("score",score);
PlayerPrefs.Save();
scoreOnce = false;
}
}
/// <summary>
/// Invoked when the unstable clip ends, so the next opponent hit can count again.
/// </summary>
void unstablebike(){
unstability = false;
countonce = true;
audioplayOnce = true;
}
bool unstability;
void OnCollisionEnter(Collision col){
	
	// A hit counts only when the collider is tagged "attack", this player is not attacking, the
	// opponentControl on the second child of the collider's root is attacking, and the race is not
	// won.
	if(col.gameObject.tag == "attack" && !isAttacking && col.transform.root.GetChild(1).GetComponent<opponentControl>().isAttacking && !lapCompletebool){
	// countonce lets one hit window add only one to attackCount. unstablebike or crashOn re-arm
	// it.
	if(!crash && countonce){
	attackCount++;
	countonce = false;
	}
	// The third counted hit knocks the player down. Counts 1 and 2 only make the bike unstable.
	if(attackCount >= 3){
			
			crash = true;
			// The shadow shows from 1 s to 4.2 s into the knockout.
			Invoke("shadowsOn",1f);
			Invoke("shadowsOff", 4.2f);
			TrafficManager.gameStatus = false;
	knockoutMovement.playerCrashed = true;
	knockoutMovement.rightplayerCrashed = true;
		
			// Near either edge the bike is nudged 0.5 inward and turned to face inward: at x <=
			// -2.8 it moves right, and above 7 it moves left.
			if(transform.position.x <= -2.8f){
	if(transform.localScale.x >= 1.5f){
									Vector3 scale = transform.localScale;
									scale.x *= -1;
									transform.localScale = scale;
								}
					transform.position += new Vector3(0.5f,0,0);			}
			if(transform.position.x > 7f){
			if(transform.localScale.x <= -1.5f){
									Vector3 scale = transform.localScale;
									scale.x *= -1;
									transform.localScale = scale;
								}
				transform.position -= new Vector3(0.5f,0,0);
				}
			// X, Z and rotation are frozen during the survive clip; crashOn later freezes Y as
			// well.
			player.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
			player.animation.Play(survive.name, PlayMode.StopAll);
			
			raceSound.SetActive(false);
			
			if(audioplayOnce){
			audio.PlayOneShot(surviveSound);
			audioplayOnce = false;
			}
			   BoxCollider box = transform.GetComponent<BoxCollider>();
						  // The collider centre is shifted for the knockout pose, and crashOn sets
						  // it back to 0.02.
						  box.center = new Vector3(0.46f,box.center.y,box.center.z);
			   leftTarget.position = new Vector3(leftTarget.position.x,leftTarget.position.y,player.position.z);
			  rightTarget.position = new Vector3(rightTarget.position.x,rightTarget.position.y,player.position.z);
			// Racing resumes automatically after the survive clip, unless the skip button has
			// already called crashOn.
			Invoke("crashOn",survive.length);
					
	}else if(attackCount < 3 && attackCount > 0 && !crash){
			unstability = true;
			if(audioplayOnce){
			audio.PlayOneShot(hitSound);
			audio.PlayOneShot(hitgrunt);
			audioplayOnce = false;
			}
			player.animation.Play(unstable.name, PlayMode.StopAll);
			Invoke("unstablebike",unstable.length);
	}
	}
	
	 // Any "hurdle" hit before the finish kills the rider once; collideOnce blocks repeats.
	 if(col.gameObject.tag.Equals("hurdle") && !lapcompleted && collideOnce){
	transform.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
	// Objects whose name contains "Car" release every constraint, not just rotation.
	if(col.gameObject.name.Contains("Car")){
	transform.rigidbody.constraints = RigidbodyConstraints.None;
	}
	
	BoxCollider box = player.GetComponent<BoxCollider>();
						  box.center = new Vector3(0.45f,box.center.y,box.center.z);
						  box.size = new Vector3(0.84f,box.size.y,box.size.z);
	player.animation.Play(death.name, PlayMode.StopAll);
	
	 // The ragdoll wears the same saved biker texture, and the camera is pointed at its rigid
	 // part.
	 ragdoll.FindChild("biker-v3").transform.renderer.material.mainTexture = Resources.Load(biker) as Texture;
	ragdoll.active = true;
	
	ragdoll.position = new Vector3(ragdoll.position.x,ragdoll.position.y+1,player.position.z);
	
			GameObject.Find("Main Camera").GetComponent<MotorCamera>().target = ragdoll_rigid;
			GameObject.Find("Main Camera").GetComponent<MotorCamera>().player = ragdoll_rigid;
	ragdoll_rigid.rigidbody.velocity = new Vector3(0,0,80);
	gameObject.rigidbody.velocity = Vector3.zero;
	gameObject.rigidbody.angularVelocity = Vector3.zero;
							ragdoll_rigid.rigidbody.AddForce(new Vector3(0,0,80),ForceMode.Force);
						    gameObject.rigidbody.AddForce(new Vector3(0,0,80),ForceMode.Force);
	player.FindChild("biker-v3").gameObject.SetActive(false);
	// Invoke uses scaled time, so at half speed the 3 s gameover delay takes about 6 real seconds.
	Time.timeScale = 0.5f;
	Invoke("gameover",3);
	
	isdead = true;
	crash = true;
	raceSound.SetActive(false);
		if(audioplayOnce){
			audio.PlayOneShot(deathSound);
	
		audioplayOnce = false;
		}
		carCrash = true;
		collideOnce = false;
	}	
	}

void shadowsOn(){
shadow.gameObject.SetActive(true);
}
void shadowsOff(){
shadow.gameObject.SetActive(false);
}

/// <summary>
/// Ends a knockout. It restores constraints, collider and race state, and resets attackCount so a
/// new knockout needs three more hits.
/// </summary>
void crashOn(){
countonce = true;
player.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ| RigidbodyConstraints.FreezePositionY;
shadow.gameObject.SetActive(false);
attackCount=0;
audioplayOnce = true;
crash = false;
player.animation.Play(race.name, PlayMode.StopAll);
raceSound.SetActive(true);
	TrafficManager.gameStatus = true;
	  BoxCollider box = transform.GetComponent<BoxCollider>();
						  box.center = new Vector3(0.02f,box.center.y,box.center.z);
			
}
/// <summary>
/// Silences both audio sources once the crash slow motion is over.
/// </summary>
void gameover(){
audio.enabled = false;
raceSound.audio.enabled = false;
}
 public  GameObject raceSound;
 
 
 /// <summary>
 /// Static and reset in Start and crashOn. It counts opponent hits toward the third-hit knockout.
 /// </summary>
 public static int attackCount;
	
	public AnimationClip race;
	public AnimationClip idle;
	public AnimationClip kick;
	public AnimationClip punch;
	public AnimationClip death;
	public AnimationClip survive;
	public AnimationClip oneWheeling;
	public AnimationClip unstable;
	public AnimationClip stunt2;
	public AnimationClip stunt3;
	public AnimationClip stunt1;
	public WheelCollider rearWheel1;
	
	bool stuntScore;
	
	Rect stuntRect;
	Rect stuntBtnRect;
	Rect rightPunchRect;
	Rect rightKickRect;
	Rect rightKickBtnRect;
	Rect skipRect;
	Rect staminaRect;
	public bool stuntbool = false;
	
	bool audioplayOnce;
	bool attackOnce;
	bool leftPunchbool;
	bool leftAttackbool;
	bool stuntOnce;
	bool punchOnce;
	
	public AudioClip brakeSound;
	public AudioClip surviveSound;
	public AudioClip deathSound;
	public AudioClip kickSound;
	public AudioClip punchSound;
	public AudioClip hitSound;
	
	bool isStunting;
	/// <summary>
	/// Static and set true only on a win. It stops distance updates, input and the race fallback.
	/// </summary>
	public static bool lapCompletebool= false;
	public static bool isdead = false;
	public static bool startGame;
	
	
	public Transform raycastpunch;
	public Transform raycastkick;
	
	public GUIStyle stuntstyle;
	public GUIStyle punchstyle;
	public GUIStyle kickstyle;
	public GUIStyle skipstyle;
	
	public bool isAttacking = false;
	public bool crash = false;
	bool countonce;
	
	
	/// <summary>
	/// Attack charges spent one per punch or kick. At zero it drives the purchase prompt and the
	/// blinking bar.
	/// </summary>
	public static int staminaBarCounter;
	public static bool emptyStamina;
	
	
	bool collideOnce;
	graphicsStyle script;
	
	string biker;
	string bike;
	bool showStatus;
	bool insufficientCash;
	bool showPurchase;
	bool playOnce ;
}
