/*
 * Drives a computer rider that attacks a player riding within 2 units on either side. FixedUpdate
 * waits for handleArrow.start, starts the race clip about 0.7 seconds later and copies
 * PlayerControl's crash flag. Update casts rays from offsets of the opponent's position and
 * recognises the player by tag or by a fixed root name. On a hit it mirrors the model, plays the
 * kick sound and an attack clip; attackOn or punchOn then end the attack so the race clip plays
 * again. A lapComplete trigger halts and idles the rider one second later.
 */
using UnityEngine;

public class opponentControls : MonoBehaviour {
	public bool bikeCrashed = false;
	private bool start = false;
	public Transform wheelFL;
	public Transform wheelRL;
	public static Vector3 dir;
	public Transform player;
	public Transform opponent;
	public bool crashed= false;
	public bool unstability=false;
	public AnimationClip punch;
	public AnimationClip idle;
	public AnimationClip attack;
	public AnimationClip stunt;
	public AnimationClip race;
	private bool attackOnce= false;
	private bool playOnce;
	private bool punchOnce= false;
	private bool skip = false;

	public bool isAttacking=false;
	private float xposition;
	private bool playerCrashed;
	public bool left=false;
	public bool right=false;
	public Transform raycastpunch;
	public Transform raycastkick;
	private bool startBike;
	private bool oppoCrashed;
	private int layerMask;
	public AudioClip kickSound; 
	public bool lapComplete = false;
	
	
	private int level;
	public bool startRace =false;
	private bool startraceAnim = false;
	private string playername;
	
	private bool knockoutenter;
	// Use this for initialization
	void Start () 
	{
		
		if(PlayerPrefs.GetInt("SoundOff")== 0)
		{
			audio.enabled = true;
		}
		else
			audio.enabled = false;
		
		
		// Inverting bit 256 makes the rays hit every layer except layer 8.
		layerMask = 256;
		layerMask = ~layerMask;	
		
		level = PlayerPrefs.GetInt("KnockOutLevel");
		
		playOnce=true;
		// The side rays match this root name with Contains, so any root name that includes it
		// counts as the player too.
		playername = "Fatguy-on-harley_animated-FBX 1";
		startraceAnim = false;
		lapComplete = false;
		crashed=false;
		isAttacking=false;
		// dir is static, so all instances share it and every Start resets it to forward.
		dir = Vector3.forward;
		attackOnce = true;
		punchOnce = true;
		
		// Separate layers per clip; the speeds below make punch and attack play twice as fast.
		opponent.animation[punch.name].layer =1;
		opponent.animation[attack.name].layer = 2;
		opponent.animation[stunt.name].layer = 3;
		opponent.animation[race.name].layer = 4;
		opponent.animation.Play("idle",PlayMode.StopAll);
		opponent.animation[punch.name].speed = 2f;
		opponent.animation[attack.name].speed = 2f;
		
		xposition = transform.position.x;
		// Spawn x of 6.5 or more marks the rider right, -1.648953 or less marks it left, and
		// values between leave both false.
		if(xposition>= 6.5f)
		{
			right=true;
		}
		else if(xposition<= -1.648953f)
		{
			left=true;
		}
		
	}
	
	
	void starting()
	{
		
		startRace = true;
		
		
	}
	
	
	
	void FixedUpdate () 
	{
		if(handleArrow.start && !crashed &&!lapComplete)
		{
			
			if(!startRace)
			{
				// This is scheduled on every fixed step until starting runs, so startRace turns
				// true about 0.7 seconds after the start flag.
				Invoke("starting",0.7f);
			}
			
			// Refreshed only here, so Update acts on the crash state seen at the last fixed step
			// after the start flag was set.
			playerCrashed = player.GetComponent<PlayerControl>().crash; 
			
			
			// startraceAnim plays the race clip once; attackOn and punchOn clear it so the clip
			// comes back after each attack.
			if(!crashed && !isAttacking&&!unstability && !lapComplete && startRace && !startraceAnim)
			{
				transform.animation.Play(race.name,PlayMode.StopAll);
				startraceAnim = true;
				
			}
			if(crashed)
			{
				transform.rigidbody.velocity = Vector3.zero;
				transform.rigidbody.angularVelocity = Vector3.zero;
			}
			
		}
		
		
		
		
		
		
		
		
	}
	
	
	void Update()
	{
		
		// Unlike FixedUpdate, this does not check handleArrow.start; isAttacking stops new rays
		// until attackOn or punchOn runs.
		if(!playerCrashed && !crashed && !isAttacking)
		{	
			
			
			RaycastHit hit = new RaycastHit();
			
			// The ray starts 0.5 right of and 1 above the opponent and reaches 2 units right; the
			// left ray starts 0.6 to the left.
			if( Physics.Raycast(opponent.transform.position + new Vector3(0.5f,1,0), Vector3.right, out hit,2f,layerMask)){
				
				
				
				if(hit.collider.tag.Contains("Player") || hit.collider.transform.root.gameObject.name.Contains(playername))
				{
			
					int Num = Random.Range(0,2);
					if(Num == 0 )
					{
						isAttacking = true;
						if(attackOnce)
						{
						// Mirrors toward a right-hand target: a scale.x of -2 becomes 2, and a
						// positive scale is kept.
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
						// A kick resets after 0.92 seconds, a punch after 1 second.
						Invoke("attackOn",0.92f);	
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
			if( Physics.Raycast(opponent.transform.position + new Vector3(-0.6f,1,0), Vector3.left, out hit,2f,layerMask)){
				
				
				
				if(hit.collider.tag.Contains("Player") || hit.collider.transform.root.gameObject.name.Contains(playername))
				{
					int Num = Random.Range(0,2);
					if(Num == 0 )
					{
						isAttacking = true;
						if(attackOnce)
						{
							attackOnce = false;

							// Mirrors toward a left-hand target: a scale.x of 2 becomes -2.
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
							Invoke("attackOn",0.92f);	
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
	
	
	/// <summary>
	/// Re-arms the one-shot sound and the kick and clears startraceAnim, so FixedUpdate plays the
	/// race clip again.
	/// </summary>
	public void attackOn()
	{
		
		playOnce=true;
		
		attackOnce = true;
		
		isAttacking = false;
		startraceAnim = false;
		
	}
	public void punchOn()
	{
		playOnce=true;
		punchOnce = true;
		
		isAttacking = false;
		startraceAnim = false;
		
	}
	
	void complete()
	{
		// Stops the opponent's rigidbody; lapComplete then keeps FixedUpdate from restarting the
		// race or reading the player's crash flag.
		opponent.rigidbody.velocity = Vector3.zero;
		opponent.rigidbody.angularVelocity = Vector3.zero;
		lapComplete = true;
		transform.animation.Play(idle.name,PlayMode.StopAll);
	}
	void OnTriggerEnter(Collider col) 
	{ 
		
		if(col.name.Contains("lapComplete"))
		{
			Invoke("complete",1f);
		}
		
	}
	
	
	
	
	
}
