/*
 * Drives a rival rider's animation, sound and attacks each frame from shared game flags and its
 * own position relative to the player. Start reads saved settings, sets up animation layers and
 * picks the side the rider faces; FixedUpdate starts the race clip once the game has started and
 * pins the body in place after a crash. Update checks distance and a sideways raycast to choose a
 * kick or punch. Each attack locks further attacks until a callback queued with Invoke one second
 * later resets the shared flags.
 */
using UnityEngine;

public class Opponentendless : MonoBehaviour {
	public Transform raycastpunch;
	private bool playerCrashed;
	/// <summary>
	/// playOnce lets each attack play the kick sound at most once, until attackOn or punchOn sets
	/// it back to true.
	/// </summary>
	private bool playOnce=true,start;
	public bool bikeCrashed;
	public Transform player,opponent;
	public bool crashed;
	public AnimationClip punch,idle,attack,race;
	/// <summary>
	/// These guard the attack and punch branches separately, so a hit that is seen again on later
	/// frames does not restart the clip or queue another callback.
	/// </summary>
	private bool attackOnce,punchOnce;
	public bool isAttacking;
	public bool unstability;
	public Transform wheelFL,wheelRL;
	private int layerMask;
	private int levelID;
	public AudioClip kickSound;
	/// <summary>
	/// Set once in Start and never changed, so the raycast side stays fixed for the whole race.
	/// </summary>
	private bool left;
	/// <summary>
	/// Read from the saved "show" value. A value of 0 makes attacks wait for
	/// tutorialScript.oppoAttack, and 1 makes them free and random.
	/// </summary>
	private int showTutorial=0;
	private bool startRaceAnim=false;
	private string playername;
	private bool raycast;

	// Use this for initialization
	void Start () {
		showTutorial = PlayerPrefs.GetInt("show");
		// Sound plays only when the saved SoundOff value is 0; any other value mutes this rider's
		// AudioSource.
		if(PlayerPrefs.GetInt("SoundOff")==0){
			audio.enabled=true;
		}else{
			audio.enabled=false;
		}
		playOnce = true;
		// Raycasts that use this mask can only hit colliders on physics layer 9.
		layerMask =  1<<9;
		bikeCrashed = false;
		startRaceAnim = false;
		crashed = false;
		isAttacking = false;
		unstability = false;
		attackOnce=true;
		punchOnce=true;
		
		// The punch, attack and race clips are put on separate animation layers, with race on the
		// highest.
		opponent.animation[punch.name].layer = 1;
		opponent.animation[attack.name].layer = 2;
		opponent.animation[race.name].layer = 4;
		opponent.animation.Play("idle", PlayMode.StopAll);
		// A speed of 2 plays both attack clips at twice their authored rate, so each finishes well
		// inside the one-second callback delay.
		opponent.animation[punch.name].speed = 2.0f;
		opponent.animation[attack.name].speed = 2.0f;		
		
		// Any other scene name leaves levelID at its default of 0, which takes the endless-mode
		// branches.
		if(Application.loadedLevelName.Equals("endlessMode"))
		{
			levelID = 0;
		}else if(Application.loadedLevelName.Equals("heavybikeGame"))
		{
			levelID = 1;
		}
		// A rider at x = -2.5 counts as left, so it casts its ray toward +x.
		if(opponent.position.x < -1){
			left = true;
		}else{
			left = false;
		}
	}
	
	void FixedUpdate () {

		// startRaceAnim blocks this whole block while a tutorial-mode race clip is already
		// running; the attack callbacks clear it so racing resumes.
		if(handleArrow.start && !crashed && !startRaceAnim){
			if(levelID == 0)
			{
			start = endlessmodeControl.startGame;
			}
			else if (levelID == 1)
			{
				start = endlessTallguyControl.startGame;
			}
			if(showTutorial==0){
				
				opponent.animation[race.name].wrapMode=WrapMode.Once;
				if (!crashed && !isAttacking && !unstability && start && tutorialScript.demoMode.Equals("play")){
					opponent.animation.Play(race.name, PlayMode.StopAll);
				}
			}else if (showTutorial==1){
				if (!crashed && !isAttacking && !unstability && start && !startRaceAnim){
					opponent.animation.Play(race.name, PlayMode.StopAll);
					startRaceAnim = true;
				}
			}
		}
		
		// Zeroing both velocities on every physics step keeps the body still even if other forces
		// act on it.
		if(crashed)
		{
			opponent.rigidbody.velocity = Vector3.zero;
			opponent.rigidbody.angularVelocity = Vector3.zero;
		}
	}
	void Update(){

		if(showTutorial==1){
			if(levelID == 0)
			{
				playerCrashed = player.GetComponent<endlessmodeControl>().crash;
			}else if(levelID == 1)
			{
				playerCrashed = player.GetComponent<endlessTallguyControl>().crash;
			}
			if(!playerCrashed && !crashed && !isAttacking){
				// Example: player z = 105 and opponent z = 98 give 7, which is inside [-10, 10],
				// so the sideways check runs.
				if((player.position.z-opponent.position.z) <= 10 && (player.position.z-opponent.position.z) >= -10)
				{
					raycast=true;
				}else
				{
					raycast=false;
				}
				if(left && raycast)
				{
					RaycastHit hit = new RaycastHit();
					if(levelID == 0)
					{
						playername = "Fatguy-on-harley_animated-FBX 1";
					}else if(levelID == 1)
					{
						playername = "Player";
					}
					// The ray is at most 2 units long, starts 0.6 to the right and 1 up, and only
					// detects layer 9.
					if(Physics.Raycast((opponent.transform.position + new Vector3(0.6f,1,0)), Vector3.right, out hit, 2,layerMask))
					{
						Debug.DrawRay((opponent.transform.position+ new Vector3(0.6f,1,0.5f)), Vector3.right, Color.green);
						if(hit.collider.tag.Contains("Player") || hit.collider.transform.root.gameObject.name.Contains(playername))
						{
							// Random.Range with int arguments excludes the upper bound, so this
							// yields only 0 (kick) or 1 (punch).
							int rndNum = Random.Range(0,2);
							if(rndNum==0)
							{
								isAttacking=true;
								if(attackOnce)
								{
									attackOnce=false;
									// This mirrors the model along x when needed, so a scale of -2
									// becomes 2; the punch branch flips the opposite way.
									if(opponent.localScale.x <= -1.5){
										Vector3 scale = opponent.localScale;
										scale.x *= -1;
										opponent.localScale = scale;
									}
									if (playOnce){
										audio.PlayOneShot(kickSound);
										playOnce=false;
									}
									// Until attackOn runs, isAttacking stays true and the outer
									// guard skips all attack checks.
									Invoke("attackOn", 1.0f);
									opponent.animation.Play(attack.name, PlayMode.StopAll);
								}
							}
							else if(rndNum==1)
							{
								isAttacking=true;
								if(punchOnce)
								{
									punchOnce=false;
									if(opponent.localScale.x >= 1.5){
										Vector3 scale = opponent.localScale;
										scale.x *= -1;
										opponent.localScale = scale;
									}
									if (playOnce){
										audio.PlayOneShot(kickSound);
										playOnce=false;
									}
									opponent.animation.Play(punch.name, PlayMode.StopAll);
									Invoke("punchOn", 1.0f);
								}
							}
						}
					}
				}
				else if(!left && raycast)
				{
					RaycastHit hit = new RaycastHit();
					if(levelID == 0)
					{
						playername = "Fatguy-on-harley_animated-FBX 1";
					}else if(levelID == 1)
					{
						playername = "Player";
					}
					// This is a mirror of the left-side case: the ray starts to the left and
					// points toward -x.
					if(Physics.Raycast((opponent.transform.position + new Vector3(-0.6f,1,0.5f)), Vector3.left, out hit, 2,layerMask))
					{
						Debug.DrawRay((opponent.transform.position+ new Vector3(-0.6f,1,0.5f)), Vector3.left, Color.green);
						if(hit.collider.tag.Contains("Player") || hit.collider.transform.root.gameObject.name.Contains(playername))
						{
							int rndNum = Random.Range(0,2);
							if(rndNum==0)
							{
								isAttacking=true;
								if(attackOnce)
								{
									attackOnce=false;
									if(opponent.localScale.x >= 1.5){
										Vector3 scale = opponent.localScale;
										scale.x *= -1;
										opponent.localScale = scale;
									}
									if (playOnce){
										audio.PlayOneShot(kickSound);
										playOnce=false;
									}
									Invoke("attackOn", 1.0f);
									opponent.animation.Play(attack.name, PlayMode.StopAll);
								}
							}
							else if(rndNum==1)
							{
								isAttacking=true;
								if(punchOnce)
								{
									punchOnce=false;
									if(opponent.localScale.x <= -1.5){
										Vector3 scale = opponent.localScale;
										scale.x *= -1;
										opponent.localScale = scale;
									}
									if (playOnce){
										audio.PlayOneShot(kickSound);
										playOnce=false;
									}
									opponent.animation.Play(punch.name, PlayMode.StopAll);
									Invoke("punchOn", 1.0f);
								}
							}
						}
					}
				}
			}
		}else if(showTutorial==0){
			// In this mode only the kick is used, and only while tutorialScript.oppoAttack is set.
			// The player's crash state is not checked here.
			if(tutorialScript.oppoAttack){
				if((player.position.z-opponent.position.z) <= 10 && (player.position.z-opponent.position.z) >= -10)
				{
					raycast=true;
				}else
				{
					raycast=false;
				}
				if(left && raycast)
				{
					RaycastHit hit = new RaycastHit();
					if(levelID == 0)
					{
						playername = "Fatguy-on-harley_animated-FBX 1";
					}else if(levelID == 1)
					{
						playername = "Player";
					}
					if(Physics.Raycast((opponent.transform.position + new Vector3(0.6f,1,0.5f)), Vector3.right, out hit, 2,layerMask))
					{
						Debug.DrawRay((opponent.transform.position+ new Vector3(0.6f,1,0.5f)), Vector3.right, Color.green);
						if(hit.collider.tag.Contains("Player") || hit.collider.transform.root.gameObject.name.Contains(playername))
						{
							isAttacking=true;
							if(attackOnce)
							{
								attackOnce=false;
								if(opponent.localScale.x <= -1.5){
									Vector3 scale = opponent.localScale;
									scale.x *= -1;
									opponent.localScale = scale;
								}
								if (playOnce){
									audio.PlayOneShot(kickSound);
									playOnce=false;
								}
								Invoke("attackOn", 1.0f);
								opponent.animation.Play(attack.name, PlayMode.StopAll);
							}
						}
					}
				}
			}		
		}
	}
	/// <summary>
	/// Called by Invoke one second after a kick. It re-arms the sound and kick, and in tutorial
	/// mode it clears the attack request so it does not fire again, raises lifebar and re-arms
	/// changeOnce for the life-pickup step's pause.
	/// </summary>
	void attackOn(){// Delegate Function

		playOnce=true;
		attackOnce=true;
		isAttacking=false;
		startRaceAnim=false;
		if(showTutorial==0){
			tutorialScript.oppoAttack=false;
			tutorialScript.lifebar=true;
			tutorialScript.changeOnce=true;
		}
	}
	/// <summary>
	/// Called by Invoke one second after a punch. It resets the same flags as attackOn but does not
	/// touch tutorialScript.
	/// </summary>
	void punchOn(){// Delegate Function

		playOnce=true;
		punchOnce=true;
		isAttacking=false;
		startRaceAnim=false;
	}
}
