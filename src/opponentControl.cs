/*
 * Drives a computer rider once handleArrow.start is set. FixedUpdate starts the race clip, copies
 * the player's crash flag and holds the body still while crashed. Update casts short rays to both
 * sides; when the player is there, it mirrors the model, plays the kick sound and an attack clip.
 * attackOn or punchOn, invoked a second later, re-arm the attack and let the race clip start
 * again. A lapComplete trigger stops the rider and plays idle.
 */
using UnityEngine;

public class opponentControl : MonoBehaviour {
	public Transform raycastright;
	public Transform raycastleft;
	public bool bikeCrashed = false;
	public bool unstability = false;
	public Transform player;
	public Transform opponent;
	public bool crashed = false;
	public AnimationClip punch;
	public AnimationClip idle;
	public AnimationClip attack;
	public AnimationClip stunt;
	public AnimationClip race;
	private bool attackOnce = false;
	private bool punchOnce = false;
	private  bool playOnce=true;
	public bool lapComplete = false;
	private bool setConstraints = true;
	public bool isAttacking = false;
	public AudioClip kickSound;
	public Transform wheelFL;
	public Transform wheelRL;
	public WheelCollider rearWheel1;
	public WheelCollider frontWheel1;
	public bool left=false;
	public bool right=false;
	private bool playerCrashed;
	private bool isOpponent1;
	private int level;
	private float xposition;
	private int layerMask;
	private bool startraceAnim = false;
	public bool startRace =false;
	// Use this for initialization
	void Start () {
		playOnce=true;
		
		// 256 is the bit for layer 8, so the inverted mask lets the rays hit every layer except 8.
		layerMask =256;
		layerMask = ~layerMask;	
		level = PlayerPrefs.GetInt("KnockOutLevel");
		lapComplete = false;
		bikeCrashed = false;
		startraceAnim = false;
		crashed = false;
		isAttacking=false;
		attackOnce=true;
		punchOnce=true;
		// Each clip gets its own animation layer; punch and attack also play at double speed.
		opponent.animation[punch.name].layer = 1;
		opponent.animation[attack.name].layer = 2;
		opponent.animation[stunt.name].layer = 3;
		opponent.animation[race.name].layer = 4;
		
		opponent.animation[punch.name].speed = 2f;
		opponent.animation[attack.name].speed = 2f;
		opponent.animation.Play("idle",PlayMode.StopAll);
		
		if(transform.name.Equals("opponent1"))
		{
			isOpponent1 = true;
		}
		else
		{
			isOpponent1 = false;
		}
		xposition = transform.position.x;
		// Spawn x sets the side: 7 or more marks the rider right, -0.9427347 or less marks it
		// left, and anything between leaves both false.
		if(xposition>= 7f)
		{
			right=true;
		}
		else if(xposition<=-0.9427347f) 
		{
			left=true;
		}
		// Sound is on only when SoundOff reads 0, which is also what a missing key returns.
		if(PlayerPrefs.GetInt("SoundOff")== 0)
		{
			audio.enabled = true;
		}
		else
			audio.enabled = false;
		
		
	}
	
	
	void starting()
	{
		
		startRace = true;
		
	
	}
	
	void FixedUpdate () 
	{
		if(handleArrow.start && !crashed &&!lapComplete)
		{
			// Each fixed step before starting runs schedules another call, so startRace turns true
			// about one second after the start flag.
			if(!startRace)
			{
				Invoke("starting",1);
			}
			
			if((handleArrow.start && !crashed && !lapComplete))
			{	
			
			playerCrashed = player.GetComponent<tallguyControls>().crash;
			}
		}
	if(crashed)
	{
		transform.rigidbody.velocity = Vector3.zero;
		transform.rigidbody.angularVelocity = Vector3.zero;
	}
	// startraceAnim keeps the race clip from restarting every step; attackOn and punchOn clear it
	// so the clip resumes after an attack.
	if(!crashed && !lapComplete && !isAttacking &&!unstability && startRace && handleArrow.start && !startraceAnim)
	{
		opponent.animation.Play(race.name,PlayMode.StopAll);
		startraceAnim = true;
		
	}
	
		
	}
	void Update()
	{
		// No rays are cast while isAttacking is set, so one attack ends before the next can begin.
		if(!playerCrashed &&(handleArrow.start && !crashed &&!isAttacking))
		{	
			
			RaycastHit hit = new RaycastHit();
		
			// The ray reaches 2 units to the right of raycastright; only a hit whose root name
			// contains Player, or that is tagged Player, starts an attack.
			if( Physics.Raycast(raycastright.position, Vector3.right, out hit, 2f,layerMask)){
				
				
				
				if(hit.collider.transform.root.name.Contains("Player") || hit.collider.tag.Equals("Player"))
				{
					int Num = Random.Range(0,2);
					if(Num == 0 )
					{
						isAttacking = true;
					if(attackOnce)
					{
						attackOnce=false;
					// Mirrors the model toward a right-hand target: a scale.x of -2 becomes 2, and
					// a positive scale is left alone.
					if(transform.localScale.x <= -1.5f)
					{
						
						Vector3 scale = transform.localScale;
    					scale.x *= -1;
    					transform.localScale  = scale;
						
					}
					if(playOnce)
					{
						audio.PlayOneShot(kickSound);
						playOnce=false;
					}
					Invoke("attackOn",1f);	
					opponent.animation.Play(attack.name,PlayMode.StopAll);
					}
					}
					
					else if(Num == 1)
					{
						
						isAttacking = true;
						if(punchOnce)
						{
							punchOnce = false;
							if(transform.localScale.x >= 1.5f)
						{
						
						Vector3 scale = transform.localScale;
    					scale.x *= -1;
    					transform.localScale  = scale;
						
							}
							
						if(playOnce)
						{
							audio.PlayOneShot(kickSound);
							playOnce=false;
						}
						opponent.animation.Play(punch.name,PlayMode.StopAll);
						Invoke("punchOn",1f);
						}
					}
					
			
			
				}
			}
			if( Physics.Raycast(raycastleft.position, Vector3.left, out hit, 2f,layerMask)){
				
		
				if(hit.collider.transform.root.name.Contains("Player") || hit.collider.tag.Equals("Player"))
				{
					int Num = Random.Range(0,2);
					if(Num == 0 )
					{
						isAttacking = true;
					if(attackOnce)
					{
						attackOnce=false;
					// The left ray mirrors the other way: a scale.x of 2 becomes -2.
					if(transform.localScale.x >= 1.5f)
					{
						
						Vector3 scale = transform.localScale;
    					scale.x *= -1;
    					transform.localScale  = scale;
						
					}
					if(playOnce)
					{
						audio.PlayOneShot(kickSound);
						playOnce=false;
					}
					Invoke("attackOn",1f);	
					opponent.animation.Play(attack.name,PlayMode.StopAll);
					}
					}
					
					else if(Num == 1)
					{
						isAttacking = true;
						if(punchOnce)
						{
							punchOnce = false;
							if(transform.localScale.x <= -1.5f)
						{
						
						Vector3 scale = transform.localScale;
    					scale.x *= -1;
    					transform.localScale  = scale;
						
							}
						if(playOnce)
						{
							audio.PlayOneShot(kickSound);
							playOnce=false;
						}
						opponent.animation.Play(punch.name,PlayMode.StopAll);
						Invoke("punchOn",1f);
						}
					}
					
			
			
			
				}
			}
			
			
		}
		
		
	}
	
	public void attackOn()
	{
		attackOnce=true;
		playOnce=true;
		isAttacking = false;
		startraceAnim = false;
	}
	public void punchOn()
	{
		punchOnce = true;
		playOnce=true;
		isAttacking = false;
		startraceAnim = false;
	}
	void complete()
	{
		// Stops the opponent transform's rigidbody; lapComplete then keeps FixedUpdate from
		// restarting the race clip or reading the player's crash flag.
		opponent.rigidbody.velocity = Vector3.zero;
		opponent.rigidbody.angularVelocity = Vector3.zero;
		lapComplete = true;
		opponent.animation.Play(idle.name,PlayMode.StopAll);
		
	}
	void OnTriggerEnter(Collider col) 
	{ 
		
		if(col.name.Contains("lapComplete"))
		{
			Invoke("complete",1f);
		}
	}
}
