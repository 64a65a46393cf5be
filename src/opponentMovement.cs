/*
 * Runs two lanes of three opponent bikes, left and right, by writing their positions directly each
 * physics step relative to the player. In each lane, slot 1 holds the bike that drives to its lane
 * target at race start and whose crash is watched; the other two slots are moved ahead of or
 * behind the player and rotated into slot 1 as bikes are replaced. Static flags raised elsewhere
 * (playerCrashed, skip, targetMove.boostSwap and their right-hand twins) and each opponent's own
 * bikeCrashed flag trigger these moves. An opponent crash also plays a wave animation on the
 * player.
 */
using UnityEngine;

public class opponentMovement : MonoBehaviour {

	public Transform firstleftTarget;
	public Transform firstrightTarget;
	public Transform playerTarget;
	private bool start;
	/// <summary>
	/// Static so other scripts can raise it; while true the incoming left bike closes on leftTarget
	/// at skipSpeed instead of normalSpeed, and it is cleared when the left lane's rotation
	/// completes.
	/// </summary>
	public static bool skip = false;
	/// <summary>
	/// Raised elsewhere to start a left-lane replacement and cleared here once leftBike[2] reaches
	/// leftTarget's z with the player out of the crash; statics keep their values across scene
	/// loads, which is why Start clears them.
	/// </summary>
	public static bool playerCrashed = false;
	public static bool rightplayerCrashed = false;
	public static bool rightskip = false;
	public Transform player;
	/// <summary>
	/// Roles belong to the index, not to the object: the swaps below reorder these references, so a
	/// given bike changes slot over time.
	/// </summary>
	public Transform[] leftBike = new Transform[3];
	public Transform[] rightBike = new Transform[3];
	public Transform leftTarget;
	public Transform rightTarget;
	private Transform shuffle;
	private Transform rightshuffle;
	private Transform boostLeftShuffle;
	private Transform boostRightShuffle;
	/// <summary>
	/// Latched once the slot 1 bike reports bikeCrashed, and cleared only when its replacement
	/// reaches leftTarget.
	/// </summary>
	private bool oppocrashed = false;
	private bool rightoppocrashed = false;
	private bool playerStillCrashed;
	public AnimationClip waveHand;
	private bool death;
	private bool playerAlive;
	/// <summary>
	/// Shared by both lanes, so one wave plays until a lane finishes its swap and re-arms this
	/// flag.
	/// </summary>
	private bool playAnimationOnce;
	/// <summary>
	/// True from the start of the wave until reseting runs after the clip's length.
	/// </summary>
	public bool playingAnim = false;
	public bool startToMove;
	private float skipSpeed;
	private float normalSpeed;
	private float firstTargetSpeed;
	private float startSpeed;
	private int levelID;
	/// <summary>
	/// Set from outside and consumed by the next FixedUpdate, which clears it again.
	/// </summary>
	public bool continueGame;
	

	// Use this for initialization
	void Start () {
		skip = false;
		rightskip = false;
		rightplayerCrashed = false;
		playerCrashed = false;
		oppocrashed = rightoppocrashed = false;
		playAnimationOnce = true;
		playingAnim = false;
		startToMove = true;
		continueGame = false;
		// bikeCount picks a speed tier, and values outside 1 to 10 leave all four speeds at zero,
		// so MoveTowards then makes no progress. Speeds are distances per FixedUpdate: for
		// example, firstTargetSpeed 1.2 covers a 160-unit gap in 134 steps.
		if (bikeSelection.bikeCount == 2 || bikeSelection.bikeCount == 1)
		{
			normalSpeed = 0.16f;
			firstTargetSpeed = 1.2f;
			skipSpeed = 1.0f;
			startSpeed = 0.14f;
		}
		else if(bikeSelection.bikeCount == 4 || bikeSelection.bikeCount == 3 || bikeSelection.bikeCount == 7)
		{
			normalSpeed = 0.18f;
			firstTargetSpeed = 1.4f;
			skipSpeed = 1.2f;
			startSpeed = 0.16f;
		}
		else if(bikeSelection.bikeCount == 5 || bikeSelection.bikeCount == 6 || bikeSelection.bikeCount == 8)
		{
			normalSpeed = 0.16f;
			firstTargetSpeed = 1.6f;
			skipSpeed = 1.4f;
			startSpeed = 0.18f;
		}
		else if(bikeSelection.bikeCount == 9)
		{
			normalSpeed = 0.16f;
			firstTargetSpeed = 1.8f;
			skipSpeed = 1.6f;
			startSpeed = 0.2f;
		}
		else if(bikeSelection.bikeCount == 10)
		{
			normalSpeed = 0.16f;
			firstTargetSpeed = 2.0f;
			skipSpeed = 1.8f;
			startSpeed = 0.4f;
		}
		
		// Any other scene leaves levelID at 0, so the endlessmodeControl player is read.
		if(Application.loadedLevelName.Equals("endlessMode"))
		{
			levelID = 0;
		}
		else if(Application.loadedLevelName.Equals("heavybikeGame"))
		{
			levelID = 1;
		}
	}
	
	void FixedUpdate () {
		if(levelID == 0)
		{
			start = endlessmodeControl.startGame;
			playerStillCrashed = player.GetComponent<endlessmodeControl>().crash;
		}
		else if(levelID == 1)
		{
			start = endlessTallguyControl.startGame;
			playerStillCrashed = player.GetComponent<endlessTallguyControl>().crash;
		}

		if(continueGame)
		{
			// Each continue moves the player 3 units forward and adds 1 to startSpeed, so 0.14
			// becomes 1.14 on the first continue and 2.14 on the second. Every bike and target is
			// then laid out again around the player's new z.
			player.root.position += new Vector3(0,0,3);
			startSpeed = startSpeed+1;

			leftBike[0].root.position = new Vector3(leftBike[0].root.position.x,leftBike[0].root.position.y,player.position.z+160);
			rightBike[0].root.position = new Vector3(rightBike[0].root.position.x,rightBike[0].root.position.y,player.position.z+160);
			firstleftTarget.position = new Vector3(firstleftTarget.position.x,firstleftTarget.position.y,player.position.z+160);
			firstrightTarget.position = new Vector3(firstrightTarget.position.x,firstrightTarget.position.y,player.position.z+160);
			
			// playerTarget copies leftTarget's x and y before leftTarget is moved below.
			playerTarget.position = new Vector3(leftTarget.position.x,leftTarget.position.y,player.position.z+163.1459f);
			
			leftTarget.position = new Vector3(leftTarget.position.x,leftTarget.position.y,player.position.z);
			rightTarget.position = new Vector3(rightTarget.position.x,rightTarget.position.y,player.position.z);
			
			// The slot 1 bikes start 50 behind the targets, which now sit at the player's z, so
			// the start phase below drives them up again.
			leftBike[1].root.position = new Vector3(leftBike[1].root.position.x,leftBike[1].root.position.y,player.position.z-50);
			rightBike[1].root.position = new Vector3(rightBike[1].root.position.x,rightBike[1].root.position.y,player.position.z-50);
			
			leftBike[2].root.position = new Vector3(leftBike[2].root.position.x,leftBike[2].root.position.y,player.position.z-160);
			rightBike[2].root.position = new Vector3(rightBike[2].root.position.x,rightBike[2].root.position.y,player.position.z-160);

			startToMove = true;
			continueGame = false;
		}
		
		 // Only the slot 1 bikes approach their targets. The phase ends when both reach the exact
		 // target z, which MoveTowards gives because it lands on the target once within one step.
		 if(start && startToMove)
		{
			leftBike[1].root.position = Vector3.MoveTowards(leftBike[1].root.position,leftTarget.position,startSpeed);
			rightBike[1].root.position = Vector3.MoveTowards(rightBike[1].root.position,rightTarget.position,startSpeed);
			
			if((leftBike[1].root.position.z == leftTarget.position.z) && (rightBike[1].root.position.z == rightTarget.position.z))
			{
				startToMove = false;
			}
		}
		
		// Cleared immediately so the swap acts for one step only. The rotation makes slot 0 take
		// old slot 2, slot 2 take old slot 1 and slot 1 take old slot 0.
		if(targetMove.boostSwap)
		{
			targetMove.boostSwap = false;
			leftBike[2].root.position = new Vector3(leftBike[2].root.position.x,leftBike[2].root.position.y,player.position.z+160);
			rightBike[2].root.position = new Vector3(rightBike[2].root.position.x,rightBike[2].root.position.y,player.position.z+160);
			firstleftTarget.position = new Vector3(firstleftTarget.position.x,firstleftTarget.position.y,player.position.z+160);
			firstrightTarget.position = new Vector3(firstrightTarget.position.x,firstrightTarget.position.y,player.position.z+160);
			
			playerTarget.position = new Vector3(leftTarget.position.x,leftTarget.position.y,player.position.z+163.1459f);
			
			leftTarget.position = new Vector3(leftTarget.position.x,leftTarget.position.y,player.position.z);
			rightTarget.position = new Vector3(rightTarget.position.x,rightTarget.position.y,player.position.z);
			
			boostLeftShuffle = leftBike[0];
			boostRightShuffle = rightBike[0];
			leftBike[0] = leftBike[2];
			rightBike[0] = rightBike[2];
			leftBike[2] = leftBike[1];
			rightBike[2] = rightBike[1];
			leftBike[1] = boostLeftShuffle;
			rightBike[1] = boostRightShuffle;

			player.FindChild("leftNitroParticle").gameObject.SetActive(false);
			player.FindChild("rightNitroParticle").gameObject.SetActive(false);
		}

		if(start && playerCrashed)
		{
			// Velocities are zeroed so rigidbody motion does not add to the positions written
			// directly below.
			leftBike[0].rigidbody.velocity = leftBike[2].rigidbody.velocity = leftBike[1].rigidbody.velocity = new Vector3(0,0,0);
			if(!skip) {
				leftBike[2].root.position = Vector3.MoveTowards(leftBike[2].root.position,leftTarget.position,normalSpeed);}
			else if(skip){
				leftBike[2].root.position = Vector3.MoveTowards(leftBike[2].root.position,leftTarget.position,skipSpeed);
			}
			
			leftBike[1].root.position = Vector3.MoveTowards(leftBike[1].root.position,firstleftTarget.position,firstTargetSpeed);
			
			// Slot 0 is held 160 behind the player on every step of the replacement.
			leftBike[0].root.position = new Vector3(leftBike[0].root.position.x,leftBike[0].root.position.y,player.position.z-160);
			
			// Until both the incoming bike reaches leftTarget's z and the player has left the
			// crash, the moves above repeat each step. Afterwards slot 1 holds the bike that
			// arrived, slot 0 the one sent ahead and slot 2 the bike parked behind.
			if(leftTarget.position.z == leftBike[2].root.position.z && !playerStillCrashed)
			{
				shuffle = leftBike[0];
				leftBike[0] = leftBike[1]; 
				leftBike[1] = leftBike[2];
				leftBike[2] = shuffle;
				
				playerCrashed = false;
				skip = false;
			}
		}
		
		if(start && rightplayerCrashed)
		{
			rightBike[0].rigidbody.velocity = rightBike[2].rigidbody.velocity = rightBike[1].rigidbody.velocity = new Vector3(0,0,0);
			if(!rightskip) {rightBike[2].root.position = Vector3.MoveTowards(rightBike[2].root.position,rightTarget.position,normalSpeed);}
			if(rightskip){rightBike[2].root.position = Vector3.MoveTowards(rightBike[2].root.position,rightTarget.position,skipSpeed);}
			
			rightBike[1].root.position = Vector3.MoveTowards(rightBike[1].root.position,firstrightTarget.position,firstTargetSpeed);
			
			rightBike[0].root.position = new Vector3(rightBike[0].root.position.x,rightBike[0].root.position.y,player.position.z-160);
			
			if(rightTarget.position.z == rightBike[2].root.position.z && !playerStillCrashed)
			{
				rightshuffle = rightBike[0];
				rightBike[0] = rightBike[1]; 
				rightBike[1] = rightBike[2];
				rightBike[2] = rightshuffle;
				
				rightplayerCrashed = false;
				rightskip = false;
			}
		}

		// Only bikes with these two names are watched; for any other name oppocrashed is never
		// set, and GetChild(1) is the second child of the bike's root.
		if(leftBike[1].name == "opponentFatguy")
		{
			if(!oppocrashed)
			{
				oppocrashed = leftBike[1].transform.root.GetChild(1).GetComponent<Opponentendless>().bikeCrashed;
			}
		}
		else if(leftBike[1].name == "opponentTallguys" && !oppocrashed)
		{
			oppocrashed = leftBike[1].transform.root.GetChild(1).GetComponent<Opponentendless>().bikeCrashed;
		}

		
		if(oppocrashed)
		{
			if(levelID == 0)
			{
				death = endlessmodeControl.isdead;
			}
			else if(levelID == 1)
			{
				death = endlessTallguyControl.isdead;
			}

			// death is read only while a crash is latched; playAnimationOnce keeps the wave from
			// restarting on every step.
			if(playAnimationOnce && !death && !playerStillCrashed)
			{
				playAnimationOnce = false;
				player.animation.Play(waveHand.name, PlayMode.StopAll);
				playingAnim = true;
				// Invoke calls reseting by name after the clip length, so renaming that method
				// silences the reset.
				Invoke("reseting",waveHand.length);
			}
			
			// The replacement comes in at 2 units per step while the crashed bike is parked 160
			// behind.
			leftBike[2].root.position = Vector3.MoveTowards(leftBike[2].root.position,leftTarget.position,2);
			leftBike[1].root.position = new Vector3(leftBike[1].root.position.x,leftBike[1].root.position.y,player.position.z-160);
			
			// Unlike the z-only checks above, this compares the full position before swapping
			// slots 1 and 2 and re-arming the wave.
			if(leftBike[2].root.position == leftTarget.position)
			{
				oppocrashed = false;
				shuffle = leftBike[1];
				leftBike[1] = leftBike[2];
				leftBike[2] = shuffle;
				playAnimationOnce = true;
			}
		}
		
		if(rightBike[1].name == "opponentFatguy")
		{
			if(!rightoppocrashed)
			{
				rightoppocrashed = rightBike[1].root.GetChild(1).GetComponent<Opponentendless>().bikeCrashed;
			}
		}
		else if(rightBike[1].name == "opponentTallguys" && !rightoppocrashed)
		{
			rightoppocrashed = rightBike[1].transform.root.GetChild(1).GetComponent<Opponentendless>().bikeCrashed;
		}


		// The right lane shares death and playAnimationOnce with the left, so a wave started by
		// either lane blocks the other until a swap completes.
		if(rightoppocrashed)
		{
			if(levelID == 0)
			{
				death = endlessmodeControl.isdead;
			}
			else if(levelID == 1)
			{
				death = endlessTallguyControl.isdead;
			}
			if(playAnimationOnce && !death && !playerStillCrashed)
			{
				playAnimationOnce = false;
				player.animation.Play(waveHand.name, PlayMode.StopAll);
				playingAnim = true;
				Invoke("reseting",waveHand.length);
			}
			
			rightBike[2].root.position = Vector3.MoveTowards(rightBike[2].root.position,rightTarget.position,2);
			rightBike[1].root.position = new Vector3(rightBike[1].root.position.x,rightBike[1].root.position.y,player.position.z-160);
			
			if(rightBike[2].root.position == rightTarget.position)
			{
				rightoppocrashed = false;
				rightshuffle = rightBike[1];
				rightBike[1] = rightBike[2];
				rightBike[2] = rightshuffle;
				playAnimationOnce = true;
			}
		}

	}
	void reseting()
	{
		playingAnim = false;
	}
}
