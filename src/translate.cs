/*
 * Moves a player rig and scripts a tilt tutorial for two scenes, picked by scene name. Start reads
 * the saved level and tutorial flags, sets speeds from the chosen bike, and writes matching health
 * and stamina values into static fields of the scene's other scripts. Update moves the rig along
 * its local left axis at normal or boost speed while the scene's static flags report a live run;
 * in tutorial mode it also slides the rig between x limits. FixedUpdate turns keyboard or
 * accelerometer input into a sideways step. In tutorial mode it uses the tilt stage number, shared
 * with tutorialScript through its static fields, to pause, resume and advance the lesson.
 */
using UnityEngine;

public class translate : MonoBehaviour {
	/// <summary>
	/// Sideways step rebuilt each physics tick; only its y part is set, and it is scaled by frame
	/// time before use.
	/// </summary>
	private Vector3 dir;
	private int level;
	public Transform player;
	/// <summary>
	/// Rider whose world x is tested against the lane limits and whose control component supplies
	/// the crash and boost flags; the moves themselves go to this object's transform.
	/// </summary>
	public Transform childplayer;
	public Transform wheelFL;
	public Transform wheelRL;
	/// <summary>
	/// Right x limit used by the levelID 1 normal path: 5.5, or 7.4 on level 5.
	/// </summary>
	private float rightRange;
	/// <summary>
	/// Saved "show" flag: 0 takes the tutorial path, 1 the normal path, and any other value moves
	/// nothing.
	/// </summary>
	private int showTutorial;
	/// <summary>
	/// Tutorial stage number, tested below against 7, 11, 12, 14, 16 and 36; endTutorial writes 14
	/// and tutorialPowerScript writes 21.
	/// </summary>
	public int tilt;
	/// <summary>
	/// 0 selects the heavybikeGame flags and 1 the heavyBikeEnvoirment flags in Update and
	/// FixedUpdate.
	/// </summary>
	public int levelID;
	private float normalSpeed;
	private float boostSpeed;
	private float tiltSpeed;
	private bool tilting;
	/// <summary>
	/// Latch so that each hand-off to tutorialScript (startTilt plus changeOnce) is sent once; the
	/// matching reset clears it.
	/// </summary>
	private bool setOnce;

	/// <summary>
	/// Set while the tutorial slides the rig left; cleared for the slide back right at stage 36.
	/// </summary>
	private bool tutorialtilt;
	// Use this for initialization
	void Start () {
		level = PlayerPrefs.GetInt("KnockOutLevel");
		showTutorial = PlayerPrefs.GetInt("show");
		// The tutorial starts the rig at x 5.3, the right end that the stage 11 checks in
		// FixedUpdate test against.
		if(showTutorial == 0){
			player.position = new Vector3(5.3f, player.position.y, player.position.z);
		}
		
		if(level != 5){
			rightRange = 5.5f;
		}else if(level == 5){
			rightRange = 7.4f;
		}
		tilt = 0;
		
		// The chosen bike sets the normal, boost and sideways speeds, and one number is used as
		// the max health, starting health and stamina counter of the current scene; e.g. bike 9
		// gives 90, 130, 14 and 24. Any other bike number leaves all three speeds at 0, so the rig
		// does not move.
		if(bikeSelection.bikeCount == 2)
		{
			normalSpeed = 60.0f;
			boostSpeed = 100.0f;
			tiltSpeed = 10.0f;
			if(Application.loadedLevelName.Equals("heavybikeGame")){
				endlessmodeGraphics.MAX_HEALTH = 18.0f;
				endlessmodeGraphics.INITIAL_HEALTH = 18;
				endlessTallguyControl.staminaBarCounter = 18;
			}else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment")){
				graphicsStyle.MAX_HEALTH = 18.0f;
				graphicsStyle.INITIAL_HEALTH = 18;
				tallguyControls.staminaBarCounter = 18;
			}
		}
		else if(bikeSelection.bikeCount == 4)
		{
			normalSpeed = 70.0f;
			boostSpeed = 110.0f;
			tiltSpeed = 10.0f;
			if(Application.loadedLevelName.Equals("heavybikeGame")){
				endlessmodeGraphics.MAX_HEALTH = 21.0f;
				endlessmodeGraphics.INITIAL_HEALTH = 21;
				endlessTallguyControl.staminaBarCounter = 21;
			}else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment")){
				graphicsStyle.MAX_HEALTH = 21.0f;
				graphicsStyle.INITIAL_HEALTH = 21;
				tallguyControls.staminaBarCounter = 21;
			}
		}
		else if(bikeSelection.bikeCount == 9)
		{
			normalSpeed = 90.0f;
			boostSpeed = 130.0f;
			tiltSpeed = 14.0f;
			if(Application.loadedLevelName.Equals("heavybikeGame")){
				endlessmodeGraphics.MAX_HEALTH = 24.0f;
				endlessmodeGraphics.INITIAL_HEALTH = 24;
				endlessTallguyControl.staminaBarCounter = 24;
			}else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment")){
				graphicsStyle.MAX_HEALTH = 24.0f;
				graphicsStyle.INITIAL_HEALTH = 24;
				tallguyControls.staminaBarCounter = 24;
			}
		}
		else if(bikeSelection.bikeCount == 10)
		{
			normalSpeed = 100.0f;
			boostSpeed = 130.0f;
			tiltSpeed = 16.0f;
			if(Application.loadedLevelName.Equals("heavybikeGame")){
				endlessmodeGraphics.MAX_HEALTH = 30.0f;
				endlessmodeGraphics.INITIAL_HEALTH = 30;
				endlessTallguyControl.staminaBarCounter = 30;
			}else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment")){
				graphicsStyle.MAX_HEALTH = 30.0f;
				graphicsStyle.INITIAL_HEALTH = 30;
				tallguyControls.staminaBarCounter = 30;
			}
		}
		
		// Any other scene name leaves levelID at its existing value.
		if(Application.loadedLevelName.Equals("heavybikeGame")){
			levelID = 0;
		}else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment")){
			levelID = 1;
		}
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
		
		// Normal path: only forward motion here, gated by the live-run flags of the scene that
		// levelID selects, and only while gameMode is "Idle".
		if(showTutorial == 1){
		if(levelID == 1){
			if(graphicsStyle.gameMode == "Idle"){
				if(tallguyControls.startGame && !tallguyControls.isdead && !childplayer.GetComponent<tallguyControls>().crash){
					// Speed times the frame time; at 60 speed and a 0.02 frame a frame moves 1.2
					// units.
					player.Translate(Vector3.left * normalSpeed * Time.deltaTime);
				}
			}
		}
		else if(levelID == 0){
			if(endlessmodeGraphics.gameMode == "Idle"){
				// The two tests differ only in boostbool, so at most one Translate runs per frame:
				// normal speed without boost and boost speed with it; e.g. bike 2 moves 60 or 100
				// units per second.
				if(endlessTallguyControl.startGame && !endlessTallguyControl.isdead && !childplayer.GetComponent<endlessTallguyControl>().crash && !endlessTallguyControl.timeover && !childplayer.GetComponent<endlessTallguyControl>().boostbool){
					player.Translate(Vector3.left * normalSpeed * Time.deltaTime);
				}
				if(endlessTallguyControl.startGame && !endlessTallguyControl.isdead && !childplayer.GetComponent<endlessTallguyControl>().crash && !endlessTallguyControl.timeover && childplayer.GetComponent<endlessTallguyControl>().boostbool){
					player.Translate(Vector3.left * boostSpeed * Time.deltaTime);
				}
			}
		}
		}
		
		
		else if(showTutorial == 0){
			// Tutorial path, heavybikeGame only: forward motion also needs tutorialScript.demoMode
			// to be "play", so a paused demo holds the rig still.
			if(Application.loadedLevelName.Equals("heavybikeGame")){
				if(endlessmodeGraphics.gameMode == "Idle"){
					
					if(tutorialScript.demoMode == "play"){
						
					
					
					if(endlessTallguyControl.startGame && !endlessTallguyControl.isdead && !childplayer.GetComponent<endlessTallguyControl>().crash && !endlessTallguyControl.timeover && !childplayer.GetComponent<endlessTallguyControl>().boostbool){
						player.Translate(Vector3.left * normalSpeed * Time.deltaTime);
					}
					if(endlessTallguyControl.startGame && !endlessTallguyControl.isdead && !childplayer.GetComponent<endlessTallguyControl>().crash && !endlessTallguyControl.timeover && childplayer.GetComponent<endlessTallguyControl>().boostbool){
						player.Translate(Vector3.left * boostSpeed * Time.deltaTime);
					}
					
					}
				}
				// Leftward slide: while tutorialtilt is set and the stage is not 36, 14, 16 or 7,
				// x drops 0.5 per frame. In exact arithmetic 5.3 reaches 0.3 after ten steps, and
				// because 0.3 still passes the >= test, an eleventh step takes it to -0.2.
				if(tutorialtilt && tilt != 36 && tilt != 14 && tilt != 16 && tilt != 7){
					if(transform.position.x >=0.3f){
						transform.position -= new Vector3(0.5f, 0, 0);
					}
					
					// At the left edge the latch set at stage 11 is cleared, so this hand-off runs
					// a single time.
					if(transform.position.x <= 0.3f && setOnce){
						
						tutorialScript.startTilt = false;
						tutorialScript.changeOnce = true;
						setOnce = false;
						
						
						
					}
				}
				 // Stage 36 reverses the slide: x rises 0.5 per frame up to 3. Then the stage
				 // becomes 7, which the leftward test skips, and endTutorial is queued for 1.5
				 // seconds later. Because the stage changes in the same step, Invoke is not queued
				 // again on the next frame.
				 if(!tutorialtilt && tilt == 36){
					if(transform.position.x <=3f){
						transform.position += new Vector3(0.5f, 0, 0);
					}
					
					if(transform.position.x >=3f){
						tilt = 7;
						Invoke("endTutorial", 1.5f);
						tutorialtilt = true;
					}
				}
			}
		}
		
		
		
		
	}
	/// <summary>
	/// Runs from Invoke after the return slide; it pauses the demo and moves to stage 14, which the
	/// leftward slide also skips.
	/// </summary>
	private void endTutorial(){
		tutorialScript.demoMode = "Pause";
		tilt = 14;
	}
	
	/// <summary>
	/// In each branch dir.y is the negated keyboard axis in the editor, or the negated
	/// accelerometer x on a device. It is cut to length 1 and scaled by smoothDeltaTime; e.g. full
	/// input over 0.02 s gives a dir.y of size 0.02, which is 0.2 units at tiltSpeed 10.
	/// </summary>
	void FixedUpdate(){
		
		if(showTutorial == 0){
			if(Application.loadedLevelName.Equals("heavybikeGame")){
				
				if(endlessTallguyControl.startGame && !endlessTallguyControl.isdead && !childplayer.transform.GetComponent<endlessTallguyControl>().crash && !endlessTallguyControl.timeover){
					
					if(Application.isEditor){
						dir = Vector3.zero;
						
						
						dir.y = -Input.GetAxis("Horizontal");
						
						if ( dir.sqrMagnitude > 1 )
							dir.Normalize();
						
						dir *= Time.smoothDeltaTime;
						
						// At stage 12, with the rider right of x 1.0 and dir.y not positive, the
						// demo pauses; the next check resumes it as soon as dir.y turns positive.
						if(tilt == 12){
							if(childplayer.position.x > 1.0f && dir.y >=0){
								tutorialScript.demoMode = "pause";
							}
						}
						
						// This chain is else-if, so the stage 12 reset further down is reached
						// only when the rider is at or left of x 0.3.
						if(tilt == 12 && childplayer.position.x > 0.3f){
							if(dir.y > 0){
								tutorialScript.demoMode = "play";
								tutorialtilt = true;
							}
						}
						else if(tilt == 11 && childplayer.position.x < 5.35f){
							if(dir.y < 0){
								transform.Translate(dir * 10.0f);
							}
						}
						else if(tilt == 36 && childplayer.position.x < 5.35f){
							if(dir.y < 0){
								tutorialScript.demoMode = "play";
								tutorialtilt = false;
							}
						}
						
						
						
						
						else if(tilt == 11 && childplayer.position.x >= 5.3f){
							if(!setOnce){
								tutorialScript.startTilt = true;
								tutorialScript.changeOnce = true;
								setOnce = true;
							}
						}
						
						
						else if(tilt == 12){
							if(childplayer.position.x <=1.0f && setOnce){
								
								tutorialScript.startTilt = false;
								tutorialScript.changeOnce = true;
								setOnce = false;
								
							}
						}
						
					}
					else{
						
						dir = Vector3.zero;
						
						dir.y = -Input.acceleration.x;
						
						if ( dir.sqrMagnitude > 1 )
							dir.Normalize();
						
						dir *= Time.smoothDeltaTime;
						
						// This mirrors the editor branch with margins: it pauses when dir.y >=
						// -0.02 and resumes only when dir.y > 0.0015, which at a 0.02 s step means
						// accelerometer x below about -0.075.
						if(tilt == 12){
							if(childplayer.position.x > 1.0f && dir.y >=-0.02f){
								tutorialScript.demoMode = "pause";
							}
						}
						
						
						if(tilt == 12 && childplayer.position.x > 0.3f){
							if(dir.y > 0.0015f){
								tutorialScript.demoMode = "play";
								tutorialtilt = true;
							}
						}
						else if(tilt == 11 && childplayer.position.x < 5.35f){
							if(dir.y < 0){
								transform.Translate(dir * 10.0f);
							}
						}
						else if(tilt == 36 && childplayer.position.x < 5.35f){
							// Resuming needs dir.y below -0.0015, which is accelerometer x above
							// about 0.075 at a 0.02 s step.
							if(dir.y < -0.0015f){
								tutorialScript.demoMode = "play";
								tutorialtilt = false;
							}
						}
						
						
						
						
						else if(tilt == 11 && childplayer.position.x >= 5.3f){
							if(!setOnce){
								tutorialScript.startTilt = true;
								tutorialScript.changeOnce = true;
								setOnce = true;
							}
						}
						
						
						else if(tilt == 12){
							if(childplayer.position.x <=1.0f && setOnce){
								
								tutorialScript.startTilt = false;
								tutorialScript.changeOnce = true;
								setOnce = false;
								
							}
						}
					}
					
				}
				
			}
		}else if(showTutorial == 1){
			// The normal path spins both wheels 700 degrees per second about local z while the run
			// is live, then applies the lane clamp below.
			if(levelID == 1){
				if(tallguyControls.startGame && !tallguyControls.isdead && !childplayer.GetComponent<tallguyControls>().crash  && !tallguyControls.lapCompletebool){
					wheelFL.Rotate(0.0f,0.0f,700.0f * Time.deltaTime);
					wheelRL.Rotate(0.0f,0.0f,700.0f * Time.deltaTime);
					
					if(Application.isEditor){
						dir = Vector3.zero;
						
						dir.y = -Input.GetAxis("Horizontal");
						
						
						
						if ( dir.sqrMagnitude > 1 )
							dir.Normalize();
						
						dir *= Time.smoothDeltaTime;
						
						// Lane clamp: between 0.3 and rightRange any input moves the rig. At or
						// past rightRange only positive dir.y moves it, and at or below 0.3 only
						// negative dir.y, so input can still bring the rider back; e.g. at x 5.6
						// with rightRange 5.5, a negative dir.y is ignored.
						if(childplayer.position.x < rightRange){
							if(childplayer.position.x > 0.3f){
								transform.Translate(dir * tiltSpeed);
							}
						}
						
						if(childplayer.position.x >= rightRange && dir.y >0 ){
							transform.Translate(dir * tiltSpeed);
						}
						
						if(childplayer.position.x <=  0.3f && dir.y <0){
							transform.Translate(dir * tiltSpeed);
						}
					}
					else{
						
						dir = Vector3.zero;
						
						dir.y = -Input.acceleration.x;
						
						
						
						if ( dir.sqrMagnitude > 1 )
							dir.Normalize();
						
						dir *= Time.smoothDeltaTime;
						
						if(childplayer.position.x < rightRange){
							if(childplayer.position.x > 0.3f){
								transform.Translate(dir * tiltSpeed);
							}
						}
						
						if(childplayer.position.x >= rightRange && dir.y >0 ){
							transform.Translate(dir * tiltSpeed);
						}
						
						if(childplayer.position.x <=  0.3f && dir.y <0){
							transform.Translate(dir * tiltSpeed);
						}
					}
				}
			}
			else if(levelID == 0){
				
				
				
				// levelID 0 uses the fixed limit 5.5 instead of rightRange, so the wider level 5
				// limit does not apply here.
				if(endlessTallguyControl.startGame && !endlessTallguyControl.isdead && !childplayer.transform.GetComponent<endlessTallguyControl>().crash && !endlessTallguyControl.timeover){
					wheelFL.Rotate(0.0f,0.0f,700.0f * Time.deltaTime);
					wheelRL.Rotate(0.0f,0.0f,700.0f * Time.deltaTime);
					
					if(Application.isEditor){
						dir = Vector3.zero;
						
						dir.y = -Input.GetAxis("Horizontal");
						
						if ( dir.sqrMagnitude > 1 )
							dir.Normalize();
						
						dir *= Time.smoothDeltaTime;
						
						if(childplayer.position.x < 5.5f){
							if(childplayer.position.x > 0.3f){
								transform.Translate(dir * tiltSpeed);
							}
						}
						
						if(childplayer.position.x >= 5.5f && dir.y > 0){
							transform.Translate(dir * tiltSpeed);
						}
						
						if(childplayer.position.x <=  0.3f && dir.y < 0){
							transform.Translate(dir * tiltSpeed);
						}
					}
					
					else{
						dir = Vector3.zero;
						
						dir.y = -Input.acceleration.x;
						
						if ( dir.sqrMagnitude > 1 )
							dir.Normalize();
						
						dir *= Time.smoothDeltaTime;
						
						if(childplayer.position.x < 5.5f){
							if(childplayer.position.x > 0.3f){
								transform.Translate(dir * tiltSpeed);
							}
						}
						
						if(childplayer.position.x >= 5.5f && dir.y >0 ){
							transform.Translate(dir * tiltSpeed);
						}
						
						if(childplayer.position.x <=  0.3f && dir.y <0){
							transform.Translate(dir * tiltSpeed);
						}
					}
				}
			}
		}
	}
}
