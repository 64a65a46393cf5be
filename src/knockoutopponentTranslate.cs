/*
 * Drives one rival bike forward in the Idle game mode, with speeds chosen by the player's selected
 * bike. The player's crash state and knockoutMovement's pull-in flags decide whether the bike
 * moves or is held, and opponent1 has its own rules apart from the other rivals.
 */
using UnityEngine;

public class knockoutopponentTranslate : MonoBehaviour {

	public Transform childplayer;
	public Transform player;
	private bool isOpponent1;
	private opponentControls script;
	private bool knockoutenter;
	private int level;
	private float normalSpeed;
	private float crashedSpeed;
	
	// Use this for initialization
	void Start () {
		level=PlayerPrefs.GetInt("KnockOutLevel");
		script=childplayer.GetComponent<opponentControls>();

		if(transform.name.Equals("opponent1"))
			isOpponent1=true;
		else
			isOpponent1=false;


		// Each choice sets a normal speed and a crashed speed 10 apart; for example, bike 7 gives
		// 70 and 60, and values outside 1 to 10 leave both at 0.
		if(bikeSelection.bikeCount==2||bikeSelection.bikeCount==1){
			normalSpeed=60;
			crashedSpeed=50;
		}
		else if(bikeSelection.bikeCount==4||bikeSelection.bikeCount==3||bikeSelection.bikeCount==7){
			normalSpeed=70;
			crashedSpeed=60;
		}
		else if(bikeSelection.bikeCount==5||bikeSelection.bikeCount==6||bikeSelection.bikeCount==8){
			normalSpeed=80;
			crashedSpeed=70;
		}
		else if(bikeSelection.bikeCount==9){
			normalSpeed=90;
			crashedSpeed=80;
		}
		else if(bikeSelection.bikeCount==10){
			normalSpeed=100;
			crashedSpeed=90;
		}

	}

	void Update() {

	if(styleGui.gameMode=="Idle"){
			
			if(PlayerControl.startGame&&script.startRace&&!script.crashed
			   &&isOpponent1&&!player.GetComponent<PlayerControl>().crash){
				
				if(level!=1&&level!=3){
				// Each Update step is speed times the frame time, so 70 × 0.02 = 1.4 units.
				// Levels 1 and 3 add 50 to the speed, giving 2.4, and keep opponent1 moving while
				// the player is crashed.
				transform.Translate(transform.forward*normalSpeed*Time.deltaTime);
				}
				else if(level==1||level==3){
					transform.Translate(transform.forward*(normalSpeed+50f)*Time.deltaTime);
				}
			}
			else if(PlayerControl.startGame&&script.startRace&&!script.crashed
			   &&isOpponent1&&player.GetComponent<PlayerControl>().crash){
				if(level==1||level==3){
					transform.Translate(transform.forward*(normalSpeed+50f)*Time.deltaTime);
				}
			}

		if(!isOpponent1){
			if(PlayerControl.startGame&&script.startRace&&!script.crashed){

				if(script.left)
					knockoutenter=knockoutMovement.enter;
				else if(script.right)
					knockoutenter=knockoutMovement.rightenter;

			if(!player.GetComponent<PlayerControl>().crash){

				transform.Translate(transform.forward*normalSpeed*Time.deltaTime);
				}
			else if(player.GetComponent<PlayerControl>().crash){
					// A crashed player halts this rival only while its side's pull-in is running.
					if(!knockoutenter)
						transform.Translate(transform.forward*normalSpeed*Time.deltaTime);
				}
						
			}
		}

		if(PlayerControl.startGame&&script.startRace&&script.crashed&&!script.bikeCrashed){

			transform.Translate(transform.forward*crashedSpeed*Time.deltaTime);
		}

		if(PlayerControl.startGame&&PlayerControl.isdead){
			// Once the player is dead, every rival also moves 35 units a second (0.7 a frame at 50).
			transform.Translate(transform.forward*35f*Time.deltaTime);
		}

		}

	}
}
