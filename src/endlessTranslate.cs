/*
 * Moves a transform leftward at a speed set by the selected bike, driven by game flags read from
 * the controller that matches the loaded scene. Start fixes the level and speeds once; Update
 * refreshes the start, crash and death flags, then moves the transform; FixedUpdate keeps it
 * sliding after death until game over.
 */
using UnityEngine;

public class endlessTranslate : MonoBehaviour {

	public Transform  childplayer;
	private bool playerCrashed;
	private bool playerDeath;
	private int showTutorial;
	private bool start;

	public Transform player;
	public Transform itself;
	private float normalSpeed;
	private float crashedSpeed;

	int levelID;

	// Use this for initialization
	void Start () { 
       showTutorial = PlayerPrefs.GetInt ("show");
       if (Application.loadedLevelName.Equals ("endlessMode")) {
            levelID = 0;
       } else if (Application.loadedLevelName.Equals ("heavybikeGame")) {
            levelID = 1;
       }
       // A bikeCount outside 1 to 10 leaves both speeds at zero, so the transform never moves in
       // Update; for example, bikeCount 7 gives 70 and 60.
       if (bikeSelection.bikeCount == 2 || bikeSelection.bikeCount == 1) {
            normalSpeed = 60f;
            crashedSpeed = 50f;
       } else if (bikeSelection.bikeCount == 4 || bikeSelection.bikeCount == 3 || bikeSelection.bikeCount == 7) {
            normalSpeed = 70f;
            crashedSpeed = 60f;
       } else if(bikeSelection.bikeCount == 5 || bikeSelection.bikeCount == 6 || bikeSelection.bikeCount == 8){
            normalSpeed = 80f;
            crashedSpeed = 70f;
       } else if (bikeSelection.bikeCount == 9) {
            normalSpeed = 90f;
            crashedSpeed = 80f;
       } else if (bikeSelection.bikeCount == 10) {
            normalSpeed = 100f;
            crashedSpeed = 90f;
       }
	}
	
	// Update is called once per frame
	void Update () {

		// If the scene matches neither name, levelID keeps its default of 0, so the
		// endlessmodeControl flags are read.
		if (levelID == 0) {
			start = endlessmodeControl.startGame;
			playerCrashed = player.GetComponent<endlessmodeControl> ().crash;
			playerDeath = endlessmodeControl.isdead;

		} else if (levelID == 1) {
			start = endlessTallguyControl.startGame;
			playerCrashed = player.GetComponent<endlessTallguyControl> ().crash;
			playerDeath = endlessTallguyControl.isdead;
		}

		if (start && !playerCrashed && !childplayer.GetComponent<Opponentendless>().crashed && endlessmodeGraphics.gameMode == "Idle" ) {
			// A showTutorial value other than 0 or 1 stops movement in this branch.
			if (showTutorial == 1) {
				itself.Translate (Vector3.left * normalSpeed * Time.deltaTime);
			} else if (showTutorial == 0 && tutorialScript.demoMode == "play") {
				itself.Translate (Vector3.left * normalSpeed * Time.deltaTime);
			}

		} else if (start && !playerCrashed && childplayer.GetComponent<Opponentendless>().crashed && endlessmodeGraphics.gameMode == "Idle") {
			
			// The slower speed applies while the opponent child has crashed.
			itself.Translate (Vector3.left * crashedSpeed * Time.deltaTime);
		}
	}

    void FixedUpdate () {
			if (start && playerDeath && endlessmodeGraphics.gameMode != "GameOver") {
                // The step is a fixed 0.5 units per physics tick and is not scaled by time.
                itself.Translate(Vector3.left * 0.5f);
			} 
	}
}
