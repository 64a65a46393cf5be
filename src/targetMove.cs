/*
 * Moves a target forward along z at a speed set by the chosen bike, but only while the level's
 * player controller reports the race started, not crashed and not paused. Start picks the speed
 * and a level number from the scene name. Update then reads that level's controller each frame
 * before stepping. Trigger contacts end the player's boost and raise the shared boostSwap flag.
 */
using UnityEngine;

public class targetMove : MonoBehaviour {
	public Transform player;
	public Transform itself;
	bool playerCrashed;
	bool start;
	string ispaused;
	/// <summary>
	/// Static, so every instance shares one value and other code can read it without a reference;
	/// Start clears it and the triggers set it true.
	/// </summary>
	public static bool boostSwap;
	int showTutorial;

	float normalSpeed;
	int levelID;

	void Start() {
		boostSwap = false; 
		// Update and OnTriggerEnter compare this only with 1 and 0, so any other stored value
		// keeps the target from moving.
		showTutorial = PlayerPrefs.GetInt("show");

		// A bikeCount outside 1 to 10 matches no branch and leaves normalSpeed at 0, so the target
		// never advances; bikeCount 7, for example, gives 70.
		if(bikeSelection.bikeCount == 2 || bikeSelection.bikeCount == 1) {
			normalSpeed = 60;
		}
		else if(bikeSelection.bikeCount == 4 || bikeSelection.bikeCount == 3 || bikeSelection.bikeCount == 7) {
			normalSpeed = 70;
		}
		else if(bikeSelection.bikeCount == 5 || bikeSelection.bikeCount == 6 || bikeSelection.bikeCount == 8) {
			normalSpeed = 80;
		}
		else if(bikeSelection.bikeCount == 9) {
			normalSpeed = 90;
		}
		else if(bikeSelection.bikeCount == 10) {
			normalSpeed = 100;
		}

		// A scene with none of these names keeps levelID at its default 0, and Update then treats
		// it as endless mode.
		if(Application.loadedLevelName.Equals("endlessMode")) {
			levelID = 0;
		}
		else if(Application.loadedLevelName.Equals("heavybikeGame")) {
			levelID = 1;
		}
		else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment")) {
			levelID = 2;
		}
		else if(Application.loadedLevelName.Equals("sceneNewEnv")) {
			levelID= 3;
		}
	}

	void Update() {
		if(levelID == 0) {
			start = endlessmodeControl.startGame;
			playerCrashed = player.GetComponent<endlessmodeControl>().crash;
			ispaused = endlessmodeGraphics.gameMode;
		}
		else if(levelID == 1){
			start = endlessTallguyControl.startGame;
			playerCrashed = player.GetComponent<endlessTallguyControl>().crash;
			ispaused = endlessmodeGraphics.gameMode;
		}
		else if(levelID == 3) {
			start = handleArrow.start;
			playerCrashed = player.GetComponent<PlayerControl>().crash;
			ispaused = styleGui.gameMode;
		}
		else if(levelID == 2) {
			start = tallguyControls.startGame;
			playerCrashed = player.GetComponent<tallguyControls>().crash;
			ispaused = graphicsStyle.gameMode;
		}

		if(start&&!playerCrashed&&!ispaused.Equals("Pause")){
			// With showTutorial 1 the target always moves; with 0 it moves only while the
			// tutorial's demoMode is "play".
			if(showTutorial == 1) {
				// The step is speed times the frame time: speed 60 with a 0.02 frame gives 1.2
				// units.
				itself.position += new Vector3(0,0,normalSpeed*Time.deltaTime);   
			}
			else if(showTutorial == 0 && tutorialScript.demoMode == "play") {
				itself.position += new Vector3(0,0,normalSpeed*Time.deltaTime);
			}
		}
	}

	void OnTriggerEnter(Collider col) {
		if(col.gameObject.name.Equals("targetTrigger")) {
			if(levelID==1) {
				player.GetComponent<endlessTallguyControl>().boostbool=false;
				boostSwap=true;
			}
			if(showTutorial == 0) {
				player.root.GetComponent<translate>().tilt=11;
				tutorialScript.changeOnce=true;
			}
		}
		if(col.gameObject.tag.Equals("Player")&&levelID==0) {
			player.GetComponent<endlessmodeControl>().boostbool=false;
			boostSwap=true;
		}
	}
}
