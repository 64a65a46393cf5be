/*
 * Runs an in-game tutorial as a state machine keyed on the tilt step of the translate component on
 * "Player parent", and does nothing unless the PlayerPrefs int "show" is 0. Update advances steps
 * at fixed player z checkpoints, runs a 2.05 s countdown that returns demoMode to "play", and
 * bounces the pointing hand. OnGUI draws each step's banner and rotated hand, spawns hurdles and
 * advances steps, often through delayed calls to stop. Many steps share the static changeOnce
 * latch, so the order in which they clear and restore it decides which one-time actions fire.
 */
using UnityEngine;

public class tutorialScript : MonoBehaviour {
	public Texture hand;
	public Texture whiteHand;
	public Texture tiltLeft;
	public Texture tiltRight;
	public Texture punchOppo;
	public Texture kickOppo;
	public Texture buyPower;
	public Texture stuntPickup;
	public Texture boostPickup;
	public Texture powerPickup;
	public Texture lifePickup;
	public Texture timer3;
	public Texture timer2;
	public Texture timer1;
	public Texture timer;

	public Transform player;
	public GameObject hurdle;
	public GameObject hurdle1;
	private Rect handRect;
	/// <summary>
	/// A value of 0 enables all tutorial logic; any other stored value leaves Update and OnGUI idle
	/// and script unset.
	/// </summary>
	private int showTutorial;
	/// <summary>
	/// Hand position in GUI coordinates before rotation by angle; Update bounces its y between
	/// lowerRange and upperRange.
	/// </summary>
	private Vector2 positionHand;
	/// <summary>
	/// A static one-shot latch shared by several steps, so it keeps its value across instances and
	/// Start never resets it.
	/// </summary>
	public static bool changeOnce = true;
	private bool movedown;
	private float lowerRange;
	private float upperRange;
	public float angle;
	private bool moveup = true;
	/// <summary>
	/// Countdown in seconds: 2.05 is split into three 0.65 s bands that pick timer3, timer2 and
	/// timer1.
	/// </summary>
	private float myTimer = 2.05f;
	private bool stopOnce = true;
	private bool instantiateOnce = true;
	private bool oppoattackOnce = true;
	private bool setonce = true;
	private bool yOnce = true;
	private translate script;
	public static string demoMode;
	public static bool startTilt;
	public static bool showleft;
	public static bool showTexture;
	private bool start;
	private bool showStunt;
	public static bool powerpickupOnce;
	public static bool oppoAttack;
	private bool once;
	private bool startTimer;
	public static bool lifebar;
	
	/// <summary>
	/// Static flags are reset here because they would otherwise keep their values from an earlier
	/// run; changeOnce and lifebar are left unchanged.
	/// </summary>
	void Start () {
		showTutorial = PlayerPrefs.GetInt("show");
		oppoAttack = false;
		if(showTutorial == 0)
		{
			powerpickupOnce = false;
			startTilt = false;
			once = true;
			startTilt = false;
			showleft = false;
			showTexture = true;
			instantiateOnce = true;
			start = true;
			demoMode = "play";
			script = GameObject.Find("Player parent").GetComponent<translate>();
			lowerRange = Screen.height*0.25f;
			upperRange = Screen.height*0.4f;

			positionHand = new Vector2(Screen.width*0.84f,Screen.height*0.25f);
			// The hand is 6% of screen width, with its height scaled by 336/210; on a 1000 px wide
			// screen that is 60 by 96.
			handRect = new Rect(positionHand.x, positionHand.y, Screen.width*0.06f, Screen.width*0.06f*336/210);
		}
	}
	
	void sett()
	{
		startTilt = true;
	}

	void stunt()
	{
		showStunt = true;
	}
	
	void Update () {
		if(showTutorial == 0)
		{
		// With 1.0 s left, the bands pick timer2; at 0, demoMode returns to "play" and the timer
		// resets for its next use.
		if(startTimer)
		{
			myTimer -=Time.deltaTime;
			if(myTimer <=0)
			{
				startTimer = false;
				demoMode = "play";
				myTimer = 2.05f;
			}
			else if(myTimer <= 0.65f && myTimer > 0)
			{
				timer = timer1;
			}
			else if(myTimer <= 1.3 && myTimer > 0.65f)
			{
				timer = timer2;
			}
			else if(myTimer <= 2.05f && myTimer > 1.3)
			{
				timer = timer3;
			}
		}
		if(showTutorial == 0 &&script.tilt == 3 && once)
		{
			once = false;
			endlessTallguyControl.makestaminaempty = true;
		}
		if(showStunt)
		{
			showStunt = false;
		}
		// First checkpoint, a z window under half a unit wide; stopOnce keeps the frames spent
		// inside it from repeating the pause, step 4 and the countdown.
		if(player.root.position.z >= -820.9739f && player.root.position.z <= -820.5)
		{
			if(stopOnce)
			{
				stop ();
				script.tilt = 4;
				startTimer = true;
				stopOnce = false;
			}
		}
		else if(player.root.position.z >= -593.7968f&& player.root.position.z < -593)
		{
			if(changeOnce)
			{
				// Clears changeOnce, which the power pickup branch below needs to be false before
				// it can run.
				script.tilt = 6;
				changeOnce = false;
				stop();
				startTimer = true;
			}
		}
		else if(powerpickupOnce)
		{
			// Waits while steps 14 or 16 are active, then switches to step 15 with a countdown and
			// sets changeOnce back to true.
			if(script.tilt != 14 && script.tilt != 16)
			{
				if(changeOnce == false)
				{
					stop ();
					script.tilt = 15;
					powerpickupOnce = false;
					changeOnce = true;
					startTimer = true;
				}
			}
		}
		// The hand moves 6 px per frame, so its speed follows the frame rate; from y 200 in a 200
		// to 320 band it reaches 320 in 20 frames, then turns back.
		if(positionHand.y <= lowerRange)
		{
			movedown = true;
			moveup = false;
		}
		else if(positionHand.y >= upperRange)
		{
			moveup = true;
			movedown = false;
		}

		if(moveup)
		{
			positionHand.y -= 6f;
		}
		else if(movedown)
		{
			positionHand.y += 6f;
		}
		if(lifebar)
		{
				script.tilt = 22;
		}
		
	}
	}
	
	/// <summary>
	/// OnGUI runs for several GUI events per frame, which is why spawns and delayed stop calls sit
	/// behind one-shot flags.
	/// </summary>
	void OnGUI () {
		if(showTutorial == 0)
		{
		if(!endlessTallguyControl.isdead)
		{
		if(handleArrow.start == true && script.tilt == 12 && startTilt == true)
		{
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.width*0.25f,Screen.height*0.3f, Screen.width*0.5f, Screen.width*0.5f*84/442), tiltLeft);
				// Clearing instantiateOnce spawns one hurdle 75 units ahead and arms the step 35
				// spawn, which sets the flag back to true.
				if(instantiateOnce == true)
				{
					instantiateOnce = false;
					Vector3 pos = new Vector3(3.9f, 0.1335411f, player.position.z + 75);
					GameObject ob = (GameObject) Instantiate(hurdle, pos, Quaternion.identity);
					ob.transform.Rotate(0,90,0);
				}
				
		}
		if(script.tilt == 35)
		{
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.width*0.25f,Screen.height*0.3f, Screen.width*0.5f, Screen.width*0.5f*84/442), tiltRight);
			if(instantiateOnce == false)
			{
				instantiateOnce = true;
				
				Vector3 pos = new Vector3(0, 0.1335411f, player.position.z + 75);
				GameObject ob = (GameObject) Instantiate(hurdle1, pos, Quaternion.identity);
				ob.transform.Rotate(0,180,0);
				if(changeOnce)
				{
					Invoke ("stop", 1);
					changeOnce = false;
				}
			}
		}
		
		if(script.tilt == 36)
		{
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.width*0.25f,Screen.height*0.3f, Screen.width*0.5f, Screen.width*0.5f*84/442), tiltRight);
		}
		if(script.tilt == 10)
		{
			// Scheduled once while the step stays 10, though OnGUI runs on every GUI event.
			if(!IsInvoking("stop"))
				Invoke ("stop",2);
		}
		if(script.tilt == 3)
		{
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.width*0.25f,Screen.height*0.3f, Screen.width*0.5f, Screen.width*0.5f*28/512), buyPower);
			
			// Here the latch works the other way round: a false changeOnce schedules stop and is
			// set to true for the next step.
			if(!changeOnce)
			{
				Invoke ("stop",1);
				changeOnce = true; 
			}
		}
		else if(script.tilt == 4)
		{
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.width*0.15f,Screen.height*0.3f, Screen.width*0.3f, Screen.width*0.3f*29/278), stuntPickup);
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.width*0.07f,Screen.height*0.37f, Screen.width*0.15f, Screen.width*0.15f*36/142), timer);
		}
		else if(script.tilt == 21)
		{
			if(oppoattackOnce)
			{	
				oppoattackOnce = false;
				oppoAttack = true;
			}
		}
		
		if(script.tilt == 22)
		{
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.width*0.25f,Screen.height*0.3f, Screen.width*0.4f, Screen.width*0.4f*29/295), lifePickup);
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.width*0.07f,Screen.height*0.37f, Screen.width*0.15f, Screen.width*0.15f*36/142), timer);
			if(changeOnce)
			{
				stop();
				changeOnce = false;
				startTimer = true;
			}
		}
		else if(script.tilt == 15)
		{
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.width*0.15f,Screen.height*0.3f, Screen.width*0.3f, Screen.width*0.3f*29/278), powerPickup);
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.width*0.07f,Screen.height*0.37f, Screen.width*0.15f, Screen.width*0.15f*36/142), timer);
			tutorialPowerScript.position = true;
		}
		else if(script.tilt == 13)
		{
			tutorialPowerScript.position = true;
			demoMode = "play";
		}
		else if(script.tilt == 6)
		{
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.width*0.15f,Screen.height*0.3f, Screen.width*0.3f, Screen.width*0.3f*29/278), boostPickup);
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.width*0.07f,Screen.height*0.37f, Screen.width*0.15f, Screen.width*0.15f*36/142), timer);
		}
		
		if(script.tilt == 11 && startTilt)
		{
				// Pauses once on entering the kick step; the hand is drawn further down, after the
				// banner, so the rotation does not tilt the banner.
				if(changeOnce)
				{
					demoMode = "pause";
					changeOnce = false;
				}

				handRect = new Rect(Screen.width*0.85f, Screen.height*0.5f, Screen.width*0.06f, Screen.width*0.06f*336/210);
				angle = 180;
				positionHand.x = Screen.width*0.05f;
				lowerRange = Screen.height*0.2f;
				upperRange = Screen.height*0.4f;
				start = false;
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.width*0.15f,Screen.height*0.3f, Screen.width*0.3f, Screen.width*0.3f*29/166), kickOppo);
			}
			else if(script.tilt == 12 && startTilt == false)
			{
				script.tilt = 17;
			}
			else if(script.tilt == 17)
			{

				if(changeOnce)
				{
					demoMode = "pause";
					changeOnce = false;
				}
				hand = whiteHand;
				handRect = new Rect(Screen.width*0.85f, Screen.height*0.5f, Screen.width*0.06f, Screen.width*0.06f*336/210);
				angle = 230;
				// Places the hand once at (screen height, 0) in the frame rotated by 230°; the
				// band then runs from -25% to 0 of screen height.
				if(yOnce == false)
				{
					positionHand.x = Screen.height * 1;
					positionHand.y = Screen.height * 0;
					yOnce = true;
				}
				
				lowerRange = -Screen.height*0.25f;
				upperRange = Screen.height*0;
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.width*0.15f,Screen.height*0.3f, Screen.width*0.3f, Screen.width*0.3f*29/166), punchOppo);
				
				// RotateAroundPivot changes GUI.matrix for the rest of this OnGUI call, so only
				// draws made after it are rotated.
				GUIUtility.RotateAroundPivot(angle, new Vector2(Screen.width/2, Screen.height/2));
				GUI.DrawTexture(new Rect(positionHand.x, positionHand.y, Screen.width*0.06f, Screen.width*0.06f*336/210), hand);
			}
		else if(script.tilt == 3)
		{
			handRect = new Rect(Screen.width*0.67f, Screen.height*0.05f, Screen.width*0.06f, Screen.width*0.06f*336/210);
			angle = 300;
			// The start point y of -0.1 screen height equals upperRange, so the hand first moves
			// up toward -0.3; yOnce then waits for step 17 to set it back.
			if(yOnce == true)
			{
				positionHand.x = Screen.height * 0.65f;
				positionHand.y = -Screen.height * 0.1f;
				yOnce = false;
			}
			
			lowerRange = -Screen.height*0.3f;
			upperRange = -Screen.height*0.1f;
			GUIUtility.RotateAroundPivot(angle, new Vector2(Screen.width/2, Screen.height/2));
			GUI.DrawTexture(new Rect(positionHand.x, positionHand.y, Screen.width*0.06f, Screen.width*0.06f*336/210), hand);
		}
		else if(script.tilt == 14)
		{
			hand = whiteHand;
			if(changeOnce)
			{
				demoMode = "pause";
				changeOnce = false;
			}
			if(setonce == true)
			{
				positionHand.y = -Screen.height * 0.1f;
				setonce = false;
			}
			angle = 90;
			positionHand.x = Screen.width * 0.235f;
			lowerRange = -Screen.height*0.3f;
			upperRange = -Screen.height*0.1f;
			GUIUtility.RotateAroundPivot(angle, new Vector2(Screen.width/2, Screen.height/2));
			GUI.DrawTexture(new Rect(positionHand.x, positionHand.y, Screen.width*0.06f, Screen.width*0.06f*336/210), hand);
		}
		
		if(script.tilt == 11 && startTilt)
		{
			GUIUtility.RotateAroundPivot(angle, new Vector2(Screen.width/2, Screen.height/2));
			GUI.DrawTexture(new Rect(positionHand.x, positionHand.y, Screen.width*0.06f, Screen.width*0.06f*336/210), hand);
		}
		
		GUI.depth = 0;
		if(script.tilt == 16)
		{	
			angle = 220;
			// Band of 50% to 70% of screen height, with y starting at 50%, so the hand first moves
			// down.
			if(setonce == false)
			{
				positionHand.y = Screen.height * 0.5f;
				setonce = true;
			}
			positionHand.x = Screen.width * 0.42f;

			lowerRange = Screen.height*0.5f;
			upperRange =  Screen.height*0.7f;
			GUIUtility.RotateAroundPivot(angle, new Vector2(Screen.width/2, Screen.height/2));
			GUI.DrawTexture(new Rect(positionHand.x, positionHand.y, Screen.width*0.06f, Screen.width*0.06f*336/210), hand);
		}
		}
		}
	}
	/// <summary>
	/// Always pauses; only steps 10 and 35 also advance, so the delayed calls above move 10 to 12
	/// and 35 to 36, and at other steps stop only pauses.
	/// </summary>
	void stop()
	{
		demoMode = "pause";
		if(script.tilt == 10)
		{
			script.tilt = 12;
		}
		if(script.tilt == 35)
		{
			script.tilt = 36;
		}
	}
	/// <summary>
	/// Jumps to punch step 17 and pauses once if changeOnce allows, clearing the latch as step 17
	/// does in OnGUI.
	/// </summary>
	void change()
	{
		script.tilt = 17;
		if(changeOnce)
		{
			demoMode = "pause";
			changeOnce = false;
			print ("inside");
		}
	}


	

}
