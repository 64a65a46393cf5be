/*
 * Arranges the rival bikes around the player in knockout mode. Start reads the knockout level,
 * sizes a left and a right slot array (two bikes per side up to level 2, one at levels 3 and 4,
 * none at level 5) and places opponents for the current scene. Once the countdown sets
 * handleArrow.start, FixedUpdate handles two events per side. After the player crashes, the
 * waiting bike is pulled to a target and the two slots swap. After the slot-0 opponent crashes,
 * the other bike takes its place, the crashed one drops 30 units behind the player and the player
 * waves.
 */
using UnityEngine;

public class knockoutMovement : MonoBehaviour {

	private int klevel;
	/// <summary>
	/// Slot 0 is watched for crashes and sent to firstleftTarget, and slot 1 is moved to
	/// leftTarget. The entries swap when a move completes, so the roles alternate.
	/// </summary>
	public Transform[] leftBike;
	public Transform[] rightBike;
	private bool start;
	private bool swap;
	private bool rightswap;
	private	int playercrashCount;
	/// <summary>
	/// These are static so other scripts can raise them; this class only reads and clears them.
	/// </summary>
	public static bool skip;
	public static bool playerCrashed;
	public static bool rightskip;		 
	public static bool rightplayerCrashed;
	public Transform player;
	public Transform leftTarget;
	public Transform rightTarget;
	public Transform firstleftTarget;
	public Transform firstrightTarget;
	private Transform shuffle;
	private Transform rightshuffle;
	private bool oppocrashed;
	private bool rightoppocrashed;
	private bool countOnce;
	private bool playerStillCrashed;
	/// <summary>
	/// These report that a pull-in is running; knockoutopponentTranslate reads them to hold that
	/// side's bike still.
	/// </summary>
	public static bool enter;
	public static bool rightenter;
	public AnimationClip waveHand;
	/// <summary>
	/// Allows one wave per crash; both sides share it, and only a completed swap after an opponent
	/// crash re-arms it.
	/// </summary>
	private bool playAnimationOnce;
	public bool playingAnim;
	public bool death;

	
	// Use this for initialization
	void Start () {
		klevel=PlayerPrefs.GetInt("KnockOutLevel");

		swap=rightswap=false;
		rightskip=skip=rightplayerCrashed=playerCrashed=false;
		countOnce=true;
		enter=rightenter=false;
		oppocrashed=rightoppocrashed=false;

		playercrashCount=0;
		
		// Levels above 5 keep the arrays set in the Inspector.
		if(klevel<=2){
				leftBike=new Transform[2];
				rightBike=new Transform[2];
				
		}
		else if(klevel==3||klevel==4){
			leftBike=new Transform[1];
			rightBike=new Transform[1];
		}
		else if(klevel==5){
			leftBike=new Transform[0];
			rightBike=new Transform[0];
			
		}
		
		playAnimationOnce=true;
		playingAnim=false;

		if(Application.loadedLevelName.Equals("sceneNewEnv")){
			if(klevel==1){

				rightBike[0]=GameObject.Find("opponent3").transform;
				rightBike[1]=GameObject.Find("opponent5").transform;
				leftBike[0]=GameObject.Find("opponent2").transform;				
				leftBike[1]=GameObject.Find("opponent4").transform;
			}
			else if(klevel==2){

				// At level 2, opponent1 and opponent3 are moved to the right-side start spots so
				// they fill the right slots instead of opponent5.
				GameObject.Find("opponent1").transform.root.position=new Vector3(6.880826f,0.4728532f,-1012.214f);
				GameObject.Find("opponent3").transform.root.position=new Vector3(6.880826f,0.1597042f,-1033.112f);

				rightBike[1]=GameObject.Find("opponent3").transform;
				rightBike[0]=GameObject.Find("opponent1").transform;
				leftBike[0]=GameObject.Find("opponent2").transform;				
				leftBike[1]=GameObject.Find("opponent4").transform;		

			}
			else if(klevel==3){				
				GameObject.Find("opponent1").transform.position=new Vector3(2.530927f,0.1597042f,-997.7325f);
				rightBike[0]=GameObject.Find("opponent3").transform;
				leftBike[0]=GameObject.Find("opponent2").transform;

			}
			else if(klevel==4){				
				GameObject.Find("opponent1").transform.position=new Vector3(6.880826f,0.1597042f,-1012.214f);
				rightBike[0]=GameObject.Find("opponent1").transform;
				leftBike[0]=GameObject.Find("opponent2").transform;

			}
			else if(klevel==5){
				// At level 5 no rivals are slotted; this bike and opponent1 are set side by side
				// at almost the same z.
				transform.position=new Vector3(6.880826f,0.1597042f,-1012.214f);

				GameObject.Find("opponent1").transform.position=new Vector3(-1.988218f,0.1597042f,-1012.215f);				
			}		
		}
		else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment")){
			if(klevel==1){
				
				rightBike[0]=GameObject.Find("opponent3").transform;
				rightBike[1]=GameObject.Find("opponent5").transform;
				leftBike[0]=GameObject.Find("opponent2").transform;				
				leftBike[1]=GameObject.Find("opponent4").transform;
			}
			else if(klevel==2){
				
				GameObject.Find("opponent1").transform.root.position=new Vector3(7.498379f,1.715639f,-1008.774f);
				GameObject.Find("opponent3").transform.root.position=new Vector3(7.498379f,1.715639f,-1018.919f);
				
				rightBike[1]=GameObject.Find("opponent3").transform;
				rightBike[0]=GameObject.Find("opponent1").transform;
				leftBike[0]=GameObject.Find("opponent2").transform;				
				leftBike[1]=GameObject.Find("opponent4").transform;

				// At level 2 the waiting bikes are held with startRace false.
				rightBike[1].transform.root.GetChild(1).GetComponent<opponentControl>().startRace=false;
				leftBike[1].transform.root.GetChild(1).GetComponent<opponentControl>().startRace=false;
				
				
			}
			else if(klevel==3){				
				GameObject.Find("opponent1").transform.parent.position=new Vector3(2.530927f,1.715639f,-997.7325f);
				rightBike[0]=GameObject.Find("opponent3").transform;
				leftBike[0]=GameObject.Find("opponent2").transform;
				
			}
			else if(klevel==4){				
				GameObject.Find("opponent1").transform.parent.position=new Vector3(7.498379f,1.715639f,-1008.744f);
				rightBike[0]=GameObject.Find("opponent1").transform;
				leftBike[0]=GameObject.Find("opponent2").transform;
				
			}
			else if(klevel==5){
				transform.position=new Vector3(7.498379f,transform.position.y,-1012.214f);
				
				GameObject.Find("opponent1").transform.parent.position=new Vector3(-1.988218f,1.715639f,-1012.215f);				
			}	
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		start=handleArrow.start;
		
		if(start&&playerCrashed){
			
			// countOnce makes each crash add exactly one to playercrashCount; it is re-armed when
			// the pull-in ends.
			if(countOnce)
				playercrashCount++;
			countOnce=false;

			// Only the first crash at levels 1 and 2 starts a pull-in; later crashes, and crashes
			// at higher levels, do not set enter.
			if(klevel<=2&&playercrashCount<=1){
				enter=true;
				}

			if(enter){

				// Velocities are zeroed every step, so only the MoveTowards calls below move these
				// bikes.
				rigidbody.velocity=new Vector3(0,0,0);
				leftBike[1].rigidbody.velocity=new Vector3(0,0,0);
				
				if(!skip){
					
					// At 0.02 per fixed step (50 steps per second by default) the bike closes 1
					// unit per second; with skip set it closes 35.
					leftBike[1].root.position=Vector3.MoveTowards(leftBike[1].root.position,leftTarget.position,0.02f);
				}
				if(skip){

					leftBike[1].root.position=Vector3.MoveTowards(leftBike[1].root.position,leftTarget.position,0.7f);
				}

				leftBike[0].root.position=Vector3.MoveTowards(leftBike[0].root.position,firstleftTarget.position,0.7f);

			if(Application.loadedLevelName.Equals("sceneNewEnv"))
				playerStillCrashed=transform.GetComponent<PlayerControl>().crash;
			else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment"))
				playerStillCrashed=transform.GetComponent<tallguyControls>().crash;
				// MoveTowards lands exactly on the target once it is within one step, so this
				// exact z test turns true on arrival. The swap also waits for the player's crash
				// state to clear.
				if (leftTarget.position.z == leftBike[1].root.position.z && playerStillCrashed==false){
									
					playerCrashed=false;
					countOnce=true;
					enter=false;
					skip=false;
					shuffle=leftBike[0];
					leftBike[0]=leftBike[1];
					leftBike[1]=shuffle;
				}
			}
		}

		if(start&&rightplayerCrashed){
			
			
			// The right side reads the same crash count, which only the left branch increments.
			if(klevel<=2&&playercrashCount<=1){
				rightenter=true;
			}
			
			if(rightenter){
				
				rigidbody.velocity=new Vector3(0,0,0);
				rightBike[1].rigidbody.velocity=new Vector3(0,0,0);
				
				if(rightskip==false){
					
					rightBike[1].root.position=Vector3.MoveTowards(rightBike[1].root.position,rightTarget.position,0.02f);
				}
				if(rightskip==true){
					
					rightBike[1].root.position=Vector3.MoveTowards(rightBike[1].root.position,rightTarget.position,0.7f);
				}
				
				rightBike[0].root.position=Vector3.MoveTowards(rightBike[0].root.position,firstrightTarget.position,0.7f);
				
				if(Application.loadedLevelName.Equals("sceneNewEnv"))
					playerStillCrashed=transform.GetComponent<PlayerControl>().crash;
				else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment"))
					playerStillCrashed=transform.GetComponent<tallguyControls>().crash;

				if (rightTarget.position.z == rightBike[1].root.position.z && playerStillCrashed==false){
					
					rightplayerCrashed=false;
					rightskip=false;
					rightenter=false;
					rightshuffle=rightBike[0];
					rightBike[0]=rightBike[1];
					rightBike[1]=rightshuffle;
				}
			}
		}
	
		// The crash flag comes from the script on the second child of the bike's root. Once true
		// it stays latched, and only the completed swap below clears it.
		if(!oppocrashed&&leftBike.Length>0){
				if(Application.loadedLevelName.Equals("sceneNewEnv")){
					oppocrashed=leftBike[0].transform.root.GetChild(1).GetComponent<opponentControls>().bikeCrashed;

					if(oppocrashed==true){				
						
						// A swap happens only when the crashed bike is ahead of the waiting one in
						// z; for example, z 20 against z 5 gives 15, which is greater than 0.
						if(leftBike.Length>1&&leftBike[0].position.z-leftBike[1].position.z>0){
							swap=true;
						}
						else{
							swap=false;
						}
					}
				}
				else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment")){

				oppocrashed=leftBike[0].transform.root.GetChild(1).GetComponent<opponentControl>().bikeCrashed;

				if(oppocrashed==true){				
					
					if(leftBike.Length>1&&leftBike[0].position.z-leftBike[1].position.z>0){
						swap=true;
					}
					else{
						swap=false;
					}
				}

				}
			}

		if(oppocrashed){
			if(Application.loadedLevelName.Equals("sceneNewEnv"))
				death=PlayerControl.isdead;
			if(Application.loadedLevelName.Equals("heavyBikeEnvoirment"))
				death=tallguyControls.isdead;

			// The wave plays only if the last crash state read is false and the player is alive;
			// reseting clears playingAnim once the clip's length has passed.
			if(playAnimationOnce&&!playerStillCrashed&&!death){
				
				playAnimationOnce=false;
				transform.animation.Play(waveHand.name,PlayMode.StopSameLayer);
				playingAnim=true;
				Invoke("reseting",waveHand.length);

			}
		}

			if(oppocrashed==true&&swap==true){			
					leftBike[1].root.position=Vector3.MoveTowards(leftBike[1].root.position,leftTarget.position,0.7f);
					// Each step the crashed bike is placed 30 units behind the player on z,
					// keeping its x and y.
					leftBike[0].root.position=new Vector3(leftBike[0].root.position.x,leftBike[0].root.position.y,player.position.z-30);
					if(leftTarget.position.z==leftBike[1].root.position.z){
						// Clearing bikeCrashed on that bike's script lets it report a later crash
						// once it is back in a slot.
						oppocrashed=false;
						if(Application.loadedLevelName.Equals("sceneNewEnv"))
							leftBike[0].transform.root.GetChild(1).GetComponent<opponentControls>().bikeCrashed=false;
						else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment"))
							leftBike[0].transform.root.GetChild(1).GetComponent<opponentControl>().bikeCrashed=false;
							
						swap=false;
						// The bike that arrived becomes slot 0, and the crashed one becomes slot 1
						// to wait for the next move.
						shuffle=leftBike[1];
						leftBike[1]=leftBike[0];
						leftBike[0]=shuffle;
						playAnimationOnce=true;
					}
				}


		if(!rightoppocrashed&&rightBike.Length>0){
			if(Application.loadedLevelName.Equals("sceneNewEnv")){
				rightoppocrashed=rightBike[0].transform.root.GetChild(1).GetComponent<opponentControls>().bikeCrashed;
				if(rightoppocrashed==true){
					
					// Unlike the left side, rightswap is not set to false when the crashed bike is
					// behind.
					if(rightBike.Length>1&&rightBike[0].position.z-rightBike[1].position.z>0){
						rightswap=true;
					}
				}
			}
			else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment")){
				rightoppocrashed=rightBike[0].transform.root.GetChild(1).GetComponent<opponentControl>().bikeCrashed;
				if(rightoppocrashed==true){
					
					if(rightBike.Length>1&&rightBike[0].position.z-rightBike[1].position.z>0){
						rightswap=true;
					}
				}
				
			}
		}

		if(rightoppocrashed){
			if(Application.loadedLevelName.Equals("sceneNewEnv"))
				death=PlayerControl.isdead;
			if(Application.loadedLevelName.Equals("heavyBikeEnvoirment"))
				death=tallguyControls.isdead;

			if(playAnimationOnce&&!playerStillCrashed&&!death){
				
				playAnimationOnce=false;
				transform.animation.Play(waveHand.name,PlayMode.StopSameLayer);
				playingAnim=true;
				Invoke("reseting",waveHand.length);
			
			}
		}

		if(rightoppocrashed==true&&rightswap==true){			
				rightBike[1].root.position=Vector3.MoveTowards(rightBike[1].root.position,rightTarget.position,0.7f);
				rightBike[0].root.position=new Vector3(rightBike[0].root.position.x,rightBike[0].root.position.y,player.position.z-30);
				if(rightTarget.position.z==rightBike[1].root.position.z)
				{
					rightoppocrashed=false;
					if(Application.loadedLevelName.Equals("sceneNewEnv"))
						rightBike[0].transform.root.GetChild(1).GetComponent<opponentControls>().bikeCrashed=false;
					else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment"))
						rightBike[0].transform.root.GetChild(1).GetComponent<opponentControl>().bikeCrashed=false;
							
					rightswap=false;
					rightshuffle=rightBike[1];
					rightBike[1]=rightBike[0];
					rightBike[0]=rightshuffle;
					playAnimationOnce=true;
				}
				
				
			}
	}

	/// <summary>
	/// This runs through Invoke after the wave clip's length; playingAnim stays true until then.
	/// </summary>
	void reseting(){

		playingAnim=false;

	}
	
}
