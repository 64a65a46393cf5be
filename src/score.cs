/*
 * Scores attacks in the tallguy levels. A hit on an opponent while the player is attacking plays
 * the kick or punch sound and shows a +100 popup. Every such hit also schedules a crash check 0.75
 * s later. If that check finds the opponent crashed, the next Update gives a +200 bonus. Static
 * flags on the control classes and opponentCrashedonce keep each award to one time.
 */
using UnityEngine;

public class score : MonoBehaviour {
	
	public Transform scorePopup;		//Popup for displaying score when enemy crashed

	public Transform player;			//The player
	
	public AudioClip kicksound;			//The KICK AUDIO
	
	public AudioClip punchsound;		//The PUNCH AUDIO
	
	public AnimationClip kick,punch;	//ANIMATION 'punch' and 'kick' ...
	
	/// <summary>
	/// Set by the delayed crash check and cleared by the next Update, whether or not a bonus was
	/// given.
	/// </summary>
	private bool oppoCrashed;			//Whether the enemy has crashed
	
	/// <summary>
	/// The opponent whose crashed flag is read: the second child of the hit object's root.
	/// </summary>
	private GameObject oppo;			//The enemy gameobject

	/// <summary>
	/// Static, so every instance shares it; each instance's Start sets it back to true. Once one
	/// instance clears it, no instance gives the bonus again.
	/// </summary>
	public static bool opponentCrashedonce;	//To make sure the scoring and the 'PLUS-POINTS' popup happens only once


	void Start () {

		opponentCrashedonce = true;
	}
	
	void Update () {

		if(this.oppoCrashed)
		{
			if(opponentCrashedonce)
			{
				
				// Levels matching neither name give no bonus, but opponentCrashedonce is still
				// cleared below.
				if (Application.loadedLevelName.Equals("heavyBikeEnvoirment"))
				{
					if(tallguyControls.scoreOnce)	// Tallguys Story Mode
					{
						tallguyControls.score +=200;
						// The popup's TextMesh is edited before Instantiate, so the copy spawns
						// with this text. It appears 2 units up and 4 along world z from the
						// player.
						scorePopup.GetComponent<TextMesh>().text = "+200";
						scorePopup.GetComponent<TextMesh>().color = new Color(253f, 246f, 0f, 255f);
						Instantiate(scorePopup, player.transform.position + new Vector3(0,2,4), Quaternion.identity);
						tallguyControls.scoreOnce = false;
					}
				}
				else if(Application.loadedLevelName.Equals("heavybikeGame"))	// Tallguys Endless Mode
				{
					if(endlessTallguyControl.scoreOnce)
					{
						endlessTallguyControl.score +=200;
						scorePopup.GetComponent<TextMesh>().text = "+200";
						scorePopup.GetComponent<TextMesh>().color = new Color(253f, 246f, 0f, 255f);
						Instantiate(scorePopup, player.transform.position + new Vector3(0,2,4), Quaternion.identity);
						endlessTallguyControl.scoreOnce = false;
					}
				}
				
				score.opponentCrashedonce = false;
			}
			
			oppoCrashed = false;
		}
	}
	
	/// <summary>
	/// Used by the "heavyBike" branch; reads the flag from opponentControl.
	/// </summary>
	void crashed(){
		
		oppoCrashed = oppo.GetComponent<opponentControl>().crashed;
	}
	
	/// <summary>
	/// The opponent's name picks which component holds the flag; any other name leaves oppoCrashed
	/// unchanged.
	/// </summary>
	void crashed1()
	{
		if(oppo.name.Equals("opponent"))				// Story Mode Opponent
			oppoCrashed = oppo.GetComponent<Opponentendless>().crashed;
		else  if(oppo.name.Equals("opponentTallguys"))	// Endless Mode Opponent
			oppoCrashed = oppo.GetComponent<Opponentendless>().crashed;
	}
	
	
	// EVEN IS ON COLLISION ENTER
	
	void OnCollisionEnter (Collision col) {
		
		// Contains is case sensitive, so "heavybikeGame" fails this test and reaches the endless
		// branch below.
		if(Application.loadedLevelName.Contains("heavyBike"))			// STROY MODE
		{
				// Any one of the four tag or name tests is enough; tags are matched by substring.
				if(col.collider.tag.Contains("attack") || col.collider.tag.Contains("OpponentBody") ||col.gameObject.tag.Equals("Opponent") || col.gameObject.name.Contains("opponent"))
				{
					if( player.GetComponent<tallguyControls>().isAttacking)
					{
						
						// playAnimationOnce limits the sound and the +100 to one per attack. The
						// crash check below is still scheduled on every qualifying hit.
						if(tallguyControls.playAnimationOnce)
						{
							if(player.animation.IsPlaying(kick.name))								// if playing kick
								player.audio.PlayOneShot(kicksound);
							else if(player.animation.IsPlaying(punch.name))							// if playing punch
								player.audio.PlayOneShot(punchsound);
							
							tallguyControls.score += 100;
							scorePopup.GetComponent<TextMesh>().text = "+100";
							scorePopup.GetComponent<TextMesh>().color = new Color(253f, 246f, 0f, 255f);
							Instantiate(scorePopup, player.transform.position + new Vector3(0,2,6), Quaternion.identity);
							tallguyControls.playAnimationOnce = false;
						}
						
						
						// The target is child index 1 of the hit object's root, so the root needs at
						// least two children.
						oppo = col.transform.root.GetChild(1).gameObject;						
						// The crashed flag is read 0.75 s after the hit, not at the moment of
						// contact.
						Invoke("crashed", 0.75f);
						
					}
				}
			
		}
		else if(Application.loadedLevelName.Equals("heavybikeGame"))	// ENDLESS MODE
		{
		
			if(col.collider.tag.Contains("attack") || col.collider.tag.Contains("OpponentBody") ||col.gameObject.tag.Equals("Opponent") || col.gameObject.name.Contains("opponent"))
			{
				if( player.GetComponent<endlessTallguyControl>().isAttacking)
				{
					
					if(endlessTallguyControl.playAnimationOnce)
					{
						if(player.animation.IsPlaying(kick.name))								// if playing kick
							player.audio.PlayOneShot(kicksound);
						else if(player.animation.IsPlaying(punch.name))							// if playing punch
							player.audio.PlayOneShot(punchsound);
						
						endlessTallguyControl.score += 100;
						scorePopup.GetComponent<TextMesh>().text = "+100";
						scorePopup.GetComponent<TextMesh>().color = new Color(253f, 246f, 0f, 255f);
						Instantiate(scorePopup, player.transform.position + new Vector3(0,2,6), Quaternion.identity);
						endlessTallguyControl.playAnimationOnce = false;
					}
					
					oppo = col.transform.root.GetChild(1).gameObject;						
					// crashed1 finds the component by the opponent's name.
					Invoke("crashed1", 0.75f);
						
				}
			}
		}				


	}
	
}
