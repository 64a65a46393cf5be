/*
 * Scores attacks in the "scene" and "endlessMode" levels. A hit on an opponent while the player is
 * attacking plays the kick or punch sound and shows a +100 popup. Colliders named eventPoint are
 * skipped. A crash check then runs 0.75 s later, and if it finds the opponent crashed, the next
 * Update gives a +200 bonus. The static soundOnce and scoreOnce flags on the control classes, plus
 * opponentCrashedonce, keep each award to one time.
 */
using UnityEngine;

public class scoreOnAttack : MonoBehaviour {
	
	public Transform player;		// The Player
	
	public Transform scorePopup;			// +100 Popup
	
	public AnimationClip kick;				// Player kick animation
	public AnimationClip punch;				// Player punch animation
	
	public AudioClip kicksound;				// Kick sound
	public AudioClip punchsound;			// Punch sound
	
	private bool oppoCrashed;				// Opponent is crashed
	private GameObject oppo;				// Opponent
	
	/// <summary>
	/// Static and shared by all instances; each Start resets it to true. Once one instance clears
	/// it, no instance gives the bonus again.
	/// </summary>
	public static bool opponentCrashedonce;	

	void Start () {

		opponentCrashedonce = true;
	}
	
	void Update () {

		// oppoCrashed is cleared even when the bonus is skipped, so a later crash needs a fresh
		// delayed check.
		if(this.oppoCrashed)
		{
			if(opponentCrashedonce)											// Check if ocalled once
			{
				// Names are matched by substring and "scene" is tested first, so a name containing
				// both texts takes this branch.
				if(Application.loadedLevelName.Contains("scene"))
				{
					if(PlayerControl.scoreOnce)								// is the actual popup and adding to score happened once
					{
						PlayerControl.score +=200;							// Story Mode
						scorePopup.GetComponent<TextMesh>().text = "+200";
						scorePopup.GetComponent<TextMesh>().color = new Color(253f, 246f, 0f, 255f);
						// The prefab's TextMesh is changed before Instantiate, so the copy spawns
						// with this text. It appears 2 units up and 4 along world z from the
						// player.
						Instantiate(scorePopup, player.transform.position + new Vector3(0,2,4), Quaternion.identity);
						PlayerControl.scoreOnce = false;
					}
				}
				else if(Application.loadedLevelName.Contains("endlessMode"))
				{
					if(endlessmodeControl.scoreOnce)						// Endless Mode
					{
						endlessmodeControl.score +=200;
						scorePopup.GetComponent<TextMesh>().text = "+200";
						scorePopup.GetComponent<TextMesh>().color = new Color(253f, 246f, 0f, 255f);
						Instantiate(scorePopup, player.transform.position + new Vector3(0,2,4), Quaternion.identity);
						endlessmodeControl.scoreOnce = false;
					}
				}
				
				scoreOnAttack.opponentCrashedonce = false;
			}
			
			oppoCrashed = false;
		}
	}
	
	
	/// <summary>
	/// Used by the "scene" branch; reads the flag from opponentControls.
	/// </summary>
	void crashed(){
		
		oppoCrashed = oppo.GetComponent<opponentControls>().crashed;
	}
	
	/// <summary>
	/// The opponent's name decides which component is read; any other name leaves oppoCrashed as it
	/// was.
	/// </summary>
	void crashed1()
	{
		if(oppo.name.Equals("opponentFatguy"))					// check is the opponent to be crashed a fat-guy rival
			oppoCrashed = oppo.GetComponent<Opponentendless>().crashed;
		else  if(oppo.name.Equals("opponentTallguys"))			// check is the opponent to be carashed is of Endless Mode
			oppoCrashed = oppo.GetComponent<Opponentendless>().crashed;
	}
	
	
	
	void OnCollisionEnter (Collision col) {
	
		if(Application.loadedLevelName.Contains("scene"))
		{
			if(col.collider.tag.Contains("attack") || col.collider.tag.Contains("OpponentBody") ||col.gameObject.tag.Equals("Opponent") || col.gameObject.name.Contains("opponent"))
			{
				// Colliders named eventPoint never score or start a crash check.
				if(!col.collider.name.Equals("eventPoint") && player.GetComponent<PlayerControl>().isAttacking)
				{
					
					// soundOnce limits the sound and the +100 to one per attack. The crash check
					// below is still scheduled on every qualifying hit.
					if(PlayerControl.soundOnce)
					{
						if(player.animation.IsPlaying(kick.name))								// is playing kick, play kick sound
							player.audio.PlayOneShot(kicksound);
						else if(player.animation.IsPlaying(punch.name))							// is playing punch, play punch sound
							player.audio.PlayOneShot(punchsound);
						
						
						PlayerControl.score += 100;
						scorePopup.GetComponent<TextMesh>().text = "+100";
						scorePopup.GetComponent<TextMesh>().color = new Color(253f, 246f, 0f, 255f);
						Instantiate(scorePopup, player.transform.position + new Vector3(0,2,6), Quaternion.identity);
						PlayerControl.soundOnce = false;
					}
					
					
					// The opponent is child index 1 of the hit object's root, so that root needs
					// at least two children.
					oppo = col.transform.root.GetChild(1).gameObject;						
					// The crashed flag is read 0.75 s after the hit, not at contact.
					Invoke("crashed", 0.75f);						
				}
			}
				
		}
		else if(Application.loadedLevelName.Contains("endlessMode"))
		{
			if(col.collider.tag.Contains("attack") || col.collider.tag.Contains("OpponentBody") ||col.gameObject.tag.Equals("Opponent") || col.gameObject.name.Contains("opponent"))
			{
				// Here soundOnce is part of the entry test, so a crash check is scheduled only on
				// a hit that also scores +100.
				if(!col.collider.name.Equals("eventPoint") && player.GetComponent<endlessmodeControl>().isAttacking && endlessmodeControl.soundOnce)
				{
					if(player.animation.IsPlaying(kick.name))											// is playing kick, play kick sound
						player.audio.PlayOneShot(kicksound);
					else if(player.animation.IsPlaying(punch.name))										// is playing punch, play punch sound
						player.audio.PlayOneShot(punchsound);
					
					
					endlessmodeControl.score += 100;
					scorePopup.GetComponent<TextMesh>().text = "+100";
					scorePopup.GetComponent<TextMesh>().color = new Color(253f, 246f, 0f, 255f);
					Instantiate(scorePopup, player.transform.position + new Vector3(0,2,6), Quaternion.identity);
					endlessmodeControl.soundOnce = false;
					
					
					// The opponent is child index 1 of the hit object's root.
					oppo = col.transform.root.GetChild(1).gameObject;						
					// crashed1 reads the flag 0.75 s later, picking the component by the
					// opponent's name.
					Invoke("crashed1", 0.75f);
						
				}
			}
		}
	
	}
	
}
