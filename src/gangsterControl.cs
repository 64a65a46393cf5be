/*
 * Drives one roadside thug. Walkers move forward and play the walk clip, and a short forward ray
 * stops them behind another thug. Idle ones punch or swing an axe once the player comes within 16
 * units ahead on z, and the game drops into slow motion when the player is close.
 * Invoke("setTime") later sets setTimeScale, and Update then eases time back to normal and
 * destroys the thug. On contact with the player the thug is replaced by a ragdoll thrown forward,
 * and 50 points go to the current mode's score. The static firstAttack flags are shared by every
 * thug, so each forced slow motion happens once, for the first thug of that kind.
 */
using UnityEngine;

public class gangsterControl : MonoBehaviour {
	
	public Transform itself;
	public Transform ragdollprefab;
	public Transform axe;
	private Transform ragdoll;
	private Transform ragdoll_rigid;
	public AnimationClip walk;
	public AnimationClip axeAttack;
	public AnimationClip punch;
	public AnimationClip kick;
	public AnimationClip idle;
	private bool isWalking;
	private bool collideOnce;
	private float forceSpeed;
	private int levelID;
	private int layerMask;
	public Transform scorePopup;
	private Transform player;
	private bool playerDeath;
	private bool playerCrash;
	public AudioClip hitSound;
	public Transform shadowBack;
	public Transform shadowFront;
	private int showTutorial;
	private bool setTimeScale;
	private bool moveLeft;
	private string gameMode;
	public static bool firstAttackBike = true;
	public static bool firstAttackWalk = true;
	private bool scoreOnce = true;
	private bool isidle = true;
	private bool playOnce = true;
	private bool translate = true;
	
	void Start () 
	{
		showTutorial          = PlayerPrefs.GetInt("show");
		setTimeScale          = false;
		playOnce              = true;
		player = GameObject.FindGameObjectWithTag("Player").transform;
		// 512 is 1 << 9, so the backward raycast in the crash branch only hits colliders on layer
		// 9.
		layerMask = 512;
		
		isWalking = true;
		collideOnce = true;
		
		if(itself.root.name.Contains("walking"))
		{
			itself.animation.Play(walk.name,PlayMode.StopAll);
		}
		// Ragdoll launch speed grows by 25 per bike tier, e.g. bikeCount 9 gives 275. An unmatched
		// count leaves 0.
		if(bikeSelection.bikeCount == 2 || bikeSelection.bikeCount == 1)
			forceSpeed = 200f;
		else if(bikeSelection.bikeCount == 4 || bikeSelection.bikeCount == 3 || bikeSelection.bikeCount == 7)
			forceSpeed = 225f;
		else if(bikeSelection.bikeCount == 5 || bikeSelection.bikeCount == 6 || bikeSelection.bikeCount == 8)
			forceSpeed = 250f;
		else if(bikeSelection.bikeCount == 9)
			forceSpeed = 275f;
		else if(bikeSelection.bikeCount == 10)
			forceSpeed = 300f;
		
		animation[punch.name].speed = 2f;
		animation[axeAttack.name].speed = 2f;
		animation[kick.name].speed = 2f;
		
		if(Application.loadedLevelName.Equals("endlessMode"))
			levelID = 0;
		else if(Application.loadedLevelName.Equals("heavybikeGame"))
			levelID = 1;
		
		// Yaw decides the thug's side. Above 100 he gets the axe and front shadow, below 80 the
		// back shadow, and between 80 and 100 neither.
		if(itself.eulerAngles.y > 100f)
		{
			axe.gameObject.SetActive(true);
			shadowFront.gameObject.SetActive(true);
		}
		
		if(itself.eulerAngles.y < 80f)
		{
			shadowBack.gameObject.SetActive(true);
		}
		
		translate = true;
		isidle    = true;
	}
	
	void Update () 
	{
		print(translate);
	
		RaycastHit hit = new RaycastHit();
		if(itself.eulerAngles.y > 100f)
		{
			// The origin is offset in world space, 2 units back on z and 0.5 up, then cast 3 units
			// along the thug's forward.
			if(Physics.Raycast(itself.transform.position + new Vector3(0f, 0.5f, -2f), transform.forward, out hit, 3f))
			{
				Debug.DrawRay(itself.transform.position + new Vector3(0f, 0.5f, -2f), transform.forward * 3f, Color.red);
				if(hit.collider.transform.root.name.Contains("walking") || hit.collider.transform.root.name.Contains("gangster"))  // check it forward collide
				{
					// translate is set true only in Start, so a blocked walker stays in place for
					// good. isWalking can come back through attackEnd or setTime.
					isWalking = false;
					translate = false;
					
				}
			}
			
		}
		else if(itself.name.Contains("walking") && Physics.Raycast(itself.transform.position + new Vector3(0f, 0.5f, 1.5f), transform.forward, out hit, 3f))
		{
			Debug.DrawRay(itself.transform.position + new Vector3(0f, 0.5f, 1.5f), transform.forward * 3f, Color.red);
			if(hit.collider.transform.root.name.Contains("walking") || hit.collider.transform.root.name.Contains("gangster"))  // check it forward collide
			{
				isWalking = false;
				translate = false;
			}
		}
		
		if(levelID == 0)
		{
			playerDeath = endlessmodeControl.isdead;
			playerCrash = player.GetComponent<endlessmodeControl>().crash;
		}	
		if(levelID == 1)
		{
			playerDeath = endlessTallguyControl.isdead;
			playerCrash = player.GetComponent<endlessTallguyControl>().crash;
		}
		gameMode = endlessmodeGraphics.gameMode;
		// Everything in this branch is skipped while paused, after death or after a crash, so an
		// ongoing time-scale recovery also halts there.
		if(!playerCrash && !playerDeath && !gameMode.Equals("Pause"))
		{
			//Slowmotion effect when gangster jump off really close in front of player
			
			if(setTimeScale)
			{
				if(Time.timeScale < 1f )
				{
					// Each frame closes 10% of the gap, e.g. 0.3 becomes 0.37, then about 0.433.
					Time.timeScale = Mathf.Lerp(Time.timeScale,1f,0.1f);
				}
				if(Time.fixedDeltaTime < 0.02f)
						Time.fixedDeltaTime = Mathf.Lerp(Time.fixedDeltaTime,0.02f,0.1f);
				// The Lerp stalls a rounding step short of 1 and 0.02, so once both are that close
				// they are set exactly and the thug is destroyed.
				if(Mathf.Approximately(Time.timeScale, 1f) && Mathf.Approximately(Time.fixedDeltaTime, 0.02f))
				{
					Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f;
					setTimeScale = false;
					Destroy(itself.gameObject);
				}
			}
			if( showTutorial == 1)
			{
				if(itself.root.gameObject.name.Contains("walkingStraight"))
				{
					if(translate)
						itself.Translate(Vector3.forward * 30f * Time.deltaTime);
					if(isWalking)
					{
						itself.animation.Play(walk.name, PlayMode.StopAll);
					}
				}
				else if(!itself.root.gameObject.name.Contains("walkingStraight"))
				{
					if(isidle)
						itself.animation.Play(idle.name,PlayMode.StopAll);
				}
			}
			else if (showTutorial == 0)
			{
				if(itself.root.gameObject.name.Contains("walkingStraight") && tutorialScript.demoMode == "play")
				{
					if(translate)
						itself.Translate(Vector3.forward * 30f * Time.deltaTime);
					if(isWalking)
					{
						itself.animation.Play(walk.name, PlayMode.StopAll);
					}
				}
				else if(!itself.root.gameObject.name.Contains("walkingStraight"))
				{
					if(isidle)
						itself.animation.Play(idle.name,PlayMode.StopAll);
				}
			}
			
			
			// For example, a root yaw of 90 takes the punch branch and 180 takes the axe branch.
			// Below 80 no attack runs.
			if(itself.root.eulerAngles.y > 80f)  // check if rigged gangster is attacking from left or right , if 80-100 degree is he is on left.
			{
				if(itself.root.eulerAngles.y > 80f && itself.root.eulerAngles.y < 100f)
				{
					// playOnce lets the punch start only once until a player crash resets it.
					// isidle is set true only in Start, so the idle clip stops being replayed over
					// the punch.
					if(itself.position.z -player.position.z < 16f && playOnce)
					{
						isidle = false;
						Invoke("attackEnd",0.667f);
						itself.animation.Play(punch.name,PlayMode.StopAll);
						playOnce = false;
					}
					if(itself.position.z -player.position.z < 7.5 && itself.position.z -player.position.z >= 0f)
					{
						// Only the upper bound is checked, so the player being anywhere to the
						// thug's right also counts.
						if( itself.position.x -player.position.x <= 1.25)
						{
							Time.timeScale = 0.3f;
							// 0.006 is 0.3 × 0.02, so physics keeps the same steps per second of
							// game time.
							Time.fixedDeltaTime = 0.006f;
							// Cancelling first restarts the delay on every frame the window holds.
							// Invoke runs on scaled time, so at 0.3 the 0.667 s wait lasts about
							// 2.2 real seconds.
							CancelInvoke("setTime");
							Invoke("setTime",0.667f);
						}
					}
					// Forces slow motion at the 16 unit range for the first left-side thug of the
					// run, whatever the x gap.
					if(firstAttackBike)
					{
						if(itself.position.z -player.position.z < 16f)
						{
							Time.timeScale = 0.3f;
							Time.fixedDeltaTime = 0.006f;
							CancelInvoke("setTime");
							Invoke("setTime",0.667f);
							firstAttackBike = false;
						}	
					}
				}
				else if(itself.root.eulerAngles.y > 100f)//if he is on right
				{
					if(itself.position.z -player.position.z < 16f && playOnce)
					{
						isWalking = false;
						Invoke("attackEnd",0.667f);
						animation.Play(axeAttack.name,PlayMode.StopAll);
						playOnce = false;
					}
					if(itself.position.z -player.position.z < 7.5f && itself.position.z -player.position.z >= 0f)
					{
						// This side uses a symmetric window, |dx| ≤ 1.
						if( itself.position.x -player.position.x <= 1f && itself.position.x -player.position.x >= -1f)
						{
							Time.timeScale = 0.3f;
							Time.fixedDeltaTime = 0.006f;
							
							CancelInvoke("setTime");
							Invoke("setTime",0.667f);
						}
					}
					
					if(firstAttackWalk)
					{
						if(itself.position.z -player.position.z < 16f)
						{
							Time.timeScale = 0.3f;
							Time.fixedDeltaTime = 0.006f;
							CancelInvoke("setTime");
							Invoke("setTime",0.667f);
							firstAttackWalk = false;
						}	
					}
				}
			}
		}
		else if(playerCrash && !gameMode.Equals("Pause") && !playerDeath)   //when player is crashed
		{
			// This restores normal time and drops any pending slow-motion end. With playOnce true,
			// the attack can fire again once the player recovers.
			Time.timeScale = 1f;Time.fixedDeltaTime = 0.02f; CancelInvoke("setTime");playOnce = true;
			if(moveLeft)
			{
				// leftOff is queued again every frame while sliding, but the first one fires 1.5 s
				// after the slide began and clears moveLeft.
				Invoke("leftOff",1.5f);
				itself.Translate(Vector3.left * 2f * Time.deltaTime);
			}
			
			if(itself.root.gameObject.name.Contains("walkingStraight"))
			{
				if(translate)
					itself.Translate(Vector3.forward * 30f * Time.deltaTime);
				if(isWalking)
				{
					itself.animation.Play(walk.name, PlayMode.StopAll);
				}
			}
			else if(!itself.root.gameObject.name.Contains("walkingStraight"))
			{
				if(isWalking)
					itself.animation.Play(idle.name,PlayMode.StopAll);
			}
			
			if(itself.root.gameObject.name.Contains("walkingStraight1"))
			{
				// The ray goes 20 units toward -z on layer 9 only. A hit counts as the player if
				// its own tag contains "Player" or its root's first child is tagged "Player".
				if(Physics.Raycast(itself.transform.position + new Vector3(0f, 0.5f, 0f), Vector3.back, out hit, 20f, layerMask))
				{
					if( hit.collider.tag.Contains("Player") || hit.collider.transform.root.GetChild(0).tag.Equals("Player"))
					{
						moveLeft = true;
					}
				}
			}
			
		}
		
	}
	
	
	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag.Equals("Player"))
		{
			// Only thugs whose root local yaw is under 70 react, and collideOnce stops a second
			// contact from spawning another ragdoll.
			if(itself.root.localEulerAngles.y <70f && collideOnce)
			{
				collideOnce = false;
				player.audio.PlayOneShot(hitSound);
				itself.GetComponent<CapsuleCollider>().enabled = false; //set false capsule collider
				// collided from left
				
				//ragdoll instantiate to scene position , rotation
				ragdoll = (Transform)Instantiate(ragdollprefab,itself.transform.position + new Vector3(0f,1f,5f), Quaternion.identity);
				ragdoll.Rotate(0f,90f,0f);
				ragdoll_rigid = ragdoll.FindChild("Bip01").transform;
				ragdoll_rigid.rigidbody.velocity =new Vector3(0f,0f,forceSpeed);
				axe.rigidbody.AddForce(new Vector3(0f,0f,350f), ForceMode.Force);   //for axe fly to forward direction
				
				// The thug's own rigidbody is zeroed so that only the forward force below moves
				// it. It is destroyed at the end of this method anyway.
				rigidbody.velocity = Vector3.zero;
				rigidbody.angularVelocity = Vector3.zero;
				
				//added forward force to ragdoll and character parts
				ragdoll_rigid.rigidbody.AddForce(new Vector3(0f,0f,forceSpeed),ForceMode.Force);
				rigidbody.AddForce(new Vector3(0f,0f,forceSpeed),ForceMode.Force);
				
				//Transfer the material Main texture to ragdoll biker
				if(itself.root.name.Contains("walkingStraight1"))
				{
					ragdoll.FindChild("biker_fat-022").transform.renderer.material.mainTexture = itself.FindChild("biker_fat-022").transform.renderer.material.mainTexture;
					itself.FindChild("biker_fat-022").gameObject.SetActive(false);
				}
				else
				{
					ragdoll.FindChild("biker_fat-01").transform.renderer.material.mainTexture = itself.FindChild("biker_fat-01").transform.renderer.material.mainTexture;
					itself.FindChild("biker_fat-01").gameObject.SetActive(false);
				}
				ragdoll.active = true;
				//score is added after bike kill the gangster
				if(scoreOnce)
				{
					scoreOnce = false;
					if(levelID == 1)
					{
						endlessTallguyControl.score += 50;
						scorePopup.GetComponent<TextMesh>().text = "+50";
						// The popup prefab itself is recolored before it is copied, so later
						// copies inherit this text and color.
						scorePopup.GetComponent<TextMesh>().color = new Color(253f,246f,0f,255f);
						Instantiate(scorePopup,itself.transform.position + new Vector3(0f,2f,6f),Quaternion.identity);
					}
					else if(levelID == 0)
					{
						scorePopup.GetComponent<TextMesh>().text = "+50";
						scorePopup.GetComponent<TextMesh>().color = new Color(253f,246f,0f,255f);
						Instantiate(scorePopup,itself.transform.position + new Vector3(0f,2f,6f),Quaternion.identity);
						endlessmodeControl.score += 50;
					}
				}
				Destroy(itself.gameObject);  // finally destroy 
			}
		}
	}
		
	/// <summary>
	/// Called by Invoke after the slow-motion delay. Setting setTimeScale starts the gradual return
	/// to normal time in Update, and that path ends by destroying this thug.
	/// </summary>
	void setTime()
	{
		isWalking = true;
		setTimeScale = true;                                   //start the slowmotion when gangsters attack
	}
	/// <summary>
	/// Called by Invoke 0.667 s after an attack starts, so the walk animation can play again.
	/// </summary>
	void attackEnd()
	{
		isWalking = true;
	}
	void leftOff()
	{
		moveLeft = false;
	}
}
