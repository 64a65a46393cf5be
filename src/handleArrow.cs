/*
 * Runs the pre-race countdown: a sound plays just after load, a falling time value picks which of
 * four images to draw, and each image grows while it is shown. Once time drops below zero,
 * starting() sets the static start flag and the start and camera-follow flags for the loaded
 * scene. Other scripts read handleArrow.start to know the race is running.
 */
using UnityEngine;

public class handleArrow : MonoBehaviour {

	private bool stop;
	static public bool start;
	public static float time=0;
	private int oneI;
	private int twoI;
	private	int threeI;
	private int goI;
	private string gameMode;
	public AudioClip goSound;
	public Texture[] goTextures=new Texture[4];

	private int levelk;

	// Use this for initialization
	void Start () {
		stop=false;		
		start=false;
		time=380f;
		Invoke("soundOn",0.1f);

	}
	
	void soundOn()
	{                               
		if (PlayerPrefs.GetInt("SoundOff")==0)
		{
		transform.audio.PlayOneShot(goSound);
		}
	}

		
	// Update is called once per frame
	void Update (){
		// Each frame this subtracts the total seconds since load, not the frame time, so the drop
		// grows every frame; one second in, a single frame takes 1 off.
		if(!start)
		time-=Time.timeSinceLevelLoad;
		
	}

	void starting(){

		start=true;

		if(Application.loadedLevelName.Equals("sceneNewEnv")){
			PlayerControl.startGame=true;
			MotorCamera.followPlayer=true;
			
		}
		else if(Application.loadedLevelName.Equals("endlessMode"))
		
			{
				endlessmodeControl.startGame=true;
				MotorCamera.followPlayer=true;
			}	
			else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment")){
					tallguyControls.startGame=true;
					MotorCamera.followPlayer=true;
				}
			else if(Application.loadedLevelName.Equals("heavybikeGame")){
					endlessTallguyControl.startGame=true;
					MotorCamera.followPlayer=true;
					}
		
		stop=true;
		
	}
	void OnGUI(){
		if(!start){
		
			if(time>=350)
			{
				// Each counter is bumped four times per draw, so the image's left and top edges
				// move out while its size grows on every GUI call; this if stands apart from the
				// chain below.
				GUI.DrawTexture(new Rect(Screen.width*0.45f-oneI++/2,Screen.height*0.4f-oneI++/2,Screen.width*0.05f+oneI++,Screen.height*0.05f+oneI++), goTextures[0] );
			}
			if(time>=250&&time<350){
				GUI.DrawTexture(new Rect(Screen.width*0.45f-twoI++/2,Screen.height*0.4f-twoI++/2,Screen.width*0.05f+twoI++,Screen.height*0.05f+twoI++), goTextures[1] );
			}
			else if(time>=100&&time<250){
				GUI.DrawTexture(new Rect(Screen.width*0.45f-threeI++/2,Screen.height*0.4f-threeI++/2,Screen.width*0.05f+threeI++,Screen.height*0.05f+threeI++), goTextures[2] );
			}
			else if(time>=0&&time<100){
				GUI.DrawTexture(new Rect(Screen.width*0.45f-goI++/2,Screen.height*0.4f-goI++/2,Screen.width*0.05f+goI++,Screen.height*0.05f+goI++), goTextures[3] );
			}
			else if(time<0){
				starting();
			}
		}
	}
}
