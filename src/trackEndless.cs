/*
 * Keeps a road ahead of the player by moving reused track pieces forward one segment length at a
 * time and repositioning a finish marker beyond them. Start places the first piece and marker and
 * sets a countdown from the bike. For level 1, Update runs the countdown, stops the bike at zero
 * and grants time at checkpoints based on the controller's distance. For level 0 it advances the
 * road from the trigger distance. OnTriggerExit does the same when a marker is left behind, and
 * the triggered and instantiate guards block repeats until setting clears them after a delay.
 */
using UnityEngine;

public class trackEndless : MonoBehaviour {
	private Vector3 position = new Vector3(2.46643f,0 ,0);
	private bool trackBool=true;
	/// <summary>
	/// z where the newest track piece sits; each advance adds other, so Start first moves it to
	/// 35.25512 + 1060.797 = 1096.05212.
	/// </summary>
	private float endPoint=35.25512f;
	private float other=1060.797f;
	public Transform player;
	/// <summary>
	/// Alternates which piece the next advance places: false takes a random Track entry, true takes
	/// FirstTrack.
	/// </summary>
	private bool tunnel;
	private bool playercrashed;
	public static AudioSource audioSource;
	public Transform scorePopup;
	public float timer;
	public AudioClip lapclear;
	public GameObject TimeFinishLine;
	private GameObject previousTime;
	private float distance;
	private int level;
	public static int checkPoints = 0;
	/// <summary>
	/// Seconds added to timer at level-1 checkpoints; it shrinks as checkpoints pass.
	/// </summary>
	private float timerValue;
	public GameObject[] Track = new GameObject[5];
	public GameObject FirstTrack;
	/// <summary>
	/// Alternates level-1 checkpoints between a time-only bonus and one that also advances the
	/// road.
	/// </summary>
	private bool firstTrigger;
	/// <summary>
	/// Set when a checkpoint fires and cleared by setting after a delay, so the distance test can't
	/// fire every frame while distance stays at -5 or below.
	/// </summary>
	private bool triggered;
	public AnimationClip brake;
	public AudioClip brakeSound;
	private endlessmodeGraphics script;
	bool heavyBike;
	private bool startTimer;
	private bool onceBrake;
	private bool death;
	/// <summary>
	/// Guards OnTriggerExit the way triggered guards Update; setting also clears it.
	/// </summary>
	bool instantiate;

	void Start () {
		onceBrake=true;
		script=GameObject.Find("graphics").GetComponent<endlessmodeGraphics>();
		triggered=false;
		checkPoints=0;
		instantiate=true;
		level= PlayerPrefs.GetInt("levels");
		timer=0;
		timerValue=50;
		endPoint+=other;
		firstTrigger=true;

		if(Application.loadedLevelName.Equals("heavybikeGame")) {
			heavyBike = true;
		}
		else if(Application.loadedLevelName.Equals("endlessMode")) {
			heavyBike = false;
		}

		// Level 1 shows the marker near the start at 1096.05 - 1000 = 96.05; other levels hide it
		// at 1096.05 + 95 = 1191.05.
		if (level == 1) {

			previousTime=(GameObject)Instantiate (TimeFinishLine,new Vector3(position.x,-0.5876374f,endPoint-1000),Quaternion.identity);
			previousTime.transform.Rotate (0,90,0);
			previousTime.renderer.enabled=true;
		}
		else {
			previousTime=(GameObject)Instantiate (TimeFinishLine,new Vector3(position.x,-0.5876374f,endPoint+95),Quaternion.identity);
			previousTime.transform.Rotate (0,90,0);
			previousTime.renderer.enabled=false;
		}

		// heavyBike comes from the scene name; an unmatched scene leaves it false and uses
		// endlessmodeControl.
		if(heavyBike) {
			player.GetComponent<endlessTallguyControl>().timefinish=previousTime.transform;
		}
		else if (!heavyBike) {
			player.GetComponent<endlessmodeControl>().timefinish=previousTime.transform;
		}
		trackBool = !trackBool;

		// Integer Random.Range excludes its upper bound, so only Track[0] to Track[2] are ever
		// placed.
		Track[Random.Range(0,3)].transform.position = new Vector3(position.x, position.y, endPoint);
			tunnel = true;

		startTimer = false;

		// bikeCount 1 or 2 gives 50 seconds and 10 gives 40; an unmatched count keeps the 50 set
		// earlier.
		if(bikeSelection.bikeCount == 2 || bikeSelection.bikeCount == 1) {
			timerValue=50;
		}
		else if(bikeSelection.bikeCount == 4 || bikeSelection.bikeCount == 3 || bikeSelection.bikeCount == 7) {
			timerValue=48;
		}
		else if(bikeSelection.bikeCount == 5 || bikeSelection.bikeCount == 6 || bikeSelection.bikeCount == 8) {
			timerValue=45;
		}
		else if(bikeSelection.bikeCount == 9) {
			timerValue=43;
		}
		else if(bikeSelection.bikeCount == 10) {
			timerValue=40;
		}

		timer = timerValue;
	}

	/// <summary>
	/// Run through Invoke once the brake animation's length has passed.
	/// </summary>
	void timeover() {
		transform.audio.enabled=false;
		endlessmodeGraphics.gameMode="GameOver";
	}

	void Update() {
		
		if(heavyBike) {
			playercrashed = player.GetComponent<endlessTallguyControl>().crash;
			death = endlessTallguyControl.isdead;
		}
		else if (!heavyBike) {
			playercrashed = player.GetComponent<endlessmodeControl>().crash;
			death = endlessmodeControl.isdead;
		}

		// The countdown runs only in level 1, after the start and while the rider is alive, and
		// stops once timer reaches or passes zero.
		if(level==1&&startTimer==true&&death==false) {
			if (timer>0) {
				timer -= Time.deltaTime;
			}
		}
		if (!playercrashed){ 
			if(level==1){
				if(heavyBike) {
					startTimer=endlessTallguyControl.startGame;
					distance = endlessTallguyControl.distance;
				}
				else if (!heavyBike) {
					startTimer=endlessmodeControl.startGame;
					distance = endlessmodeControl.distance;
				}

				// Velocity is zeroed every frame at zero time, but onceBrake lets the brake
				// animation, sound and delayed game over start only once.
				if(timer<=0) {
					player.rigidbody.velocity = Vector3.zero;
					if(!heavyBike) {
						endlessmodeControl.timeover=true;
					}
					if(heavyBike) {
						endlessTallguyControl.timeover=true;
					}
					if(onceBrake) {
						player.animation.Play(brake.name,PlayMode.StopAll);
						player.audio.PlayOneShot(brakeSound);
						print("timeover!!");
						Invoke("timeover",brake.length);
						onceBrake=false;
					}
				}
			}
			// Fires when distance is -5 or less, time remains and no checkpoint is pending.
			if (timer>0 && distance <=-5&&!triggered) {

				triggered = true;
				if(level ==1 ){
					checkPoints++;
					audio.clip = lapclear;
					audio.PlayOneShot(lapclear);

					if(heavyBike) {
						// Refills stamina to its initial value and resets the maximum before
						// swapping in the green bar texture.
						endlessTallguyControl.staminaBarCounter=endlessmodeGraphics.INITIAL_HEALTH;
						endlessmodeGraphics.MAX_HEALTH=endlessmodeGraphics.INITIAL_HEALTH;
						GameObject.Find("graphics").GetComponent<endlessmodeGraphics>().staminaBar= Resources.Load("staminabr-Green_BG") as Texture2D;
					
					}
					else if (!heavyBike) {
						endlessmodeControl.staminaBarCounter=endlessmodeGraphics.INITIAL_HEALTH;
						endlessmodeGraphics.MAX_HEALTH=endlessmodeGraphics.INITIAL_HEALTH;
						GameObject.Find("graphics").GetComponent<endlessmodeGraphics>().staminaBar= Resources.Load("staminabr-Green_BG") as Texture2D;
					}

					// With timerValue 50, the first checkpoint takes the firstTrigger branch below
					// and adds 50 - 15 = 35. The next comes here, adds 28 and advances the road,
					// then 13, then 6. Below 10, the firstTrigger branch adds the value unchanged
					// and this branch resets it to 19.
					if (!firstTrigger){
						firstTrigger = true;

						if(timer > 0) {
							if(timerValue >= 10) {
								timerValue -=7;
							}
							else {
								timerValue = 19;
							}
							timer = timer +timerValue;
						endPoint +=other;
						if(!tunnel) {
							Track[Random.Range(0,3)].transform.position = new Vector3(position.x, position.y, endPoint);
							tunnel=!tunnel;
						}
						else if(tunnel) {
							FirstTrack.transform.position = new Vector3(position.x, position.y, endPoint);
							tunnel = !tunnel;
						}
						// The marker goes 150 past the new endPoint when the road advances, and 95
						// past the current one otherwise.
						previousTime.transform.position = new Vector3(position.x,-0.5876374f,endPoint +150 );
						Invoke ("setting",2.5f );
						 }
					} else if (firstTrigger){

						if(timer > 0) {
							if(timerValue >=10 ) {
								timerValue-=15;
							}
							timer = timer + timerValue;
						}
						previousTime.transform.position = new Vector3(position.x,-0.5876374f,endPoint + 95 );
						firstTrigger = false;
						Invoke ("setting",2.5f );
					}
				}
			}
			// Level 0 has no timer; each time triggerDistance reaches -5 the road advances and a
			// new hidden marker replaces the old one.
			if (level == 0) {
				if(heavyBike) {
					distance = endlessTallguyControl.triggerDistance;
				}
				else if (!heavyBike) {
					distance = endlessmodeControl.triggerDistance;
				}
				
				if (distance <=-5&&!triggered) {
					triggered = true;
					if(level == 0) {
						checkPoints++;
						endPoint +=other;
						if(!tunnel) {
							Track[Random.Range(0,3)].transform.position = new Vector3(position.x, position.y, endPoint);
							tunnel=!tunnel;
						}
						else if(tunnel) {
							FirstTrack.transform.position = new Vector3(position.x, position.y, endPoint);
							tunnel = !tunnel;
						}
						// The new marker is a different object, so the controller's timefinish is
						// pointed at it right after.
						Destroy(previousTime);
						previousTime=(GameObject)Instantiate (TimeFinishLine,new Vector3(position.x,-0.5876374f,endPoint + 100),Quaternion.identity);
						previousTime.transform.Rotate (0,90,0);
						previousTime.renderer.enabled=false;
						if(heavyBike) {
							player.GetComponent<endlessTallguyControl>().timefinish=previousTime.transform;
						}
						else if (!heavyBike) {
							player.GetComponent<endlessmodeControl>().timefinish=previousTime.transform;
						}
						Invoke ("setting",2.5f );
					}
				}
			}
		}
	}
	void OnTriggerExit(Collider col) {
		// Leaving a finish marker's collider also counts as a checkpoint; setting triggered here
		// keeps the distance test in Update off until setting runs.
		if(col.name.Contains("TimeFinish")&&!playercrashed) {
		
				triggered=true;
				if (level == 0) {
					if(instantiate) {
						checkPoints++;
						endPoint +=other;
						if(!tunnel) {
							Track[Random.Range(0,3)].transform.position = new Vector3(position.x, position.y, endPoint);
							tunnel=!tunnel;
						}
						else if(tunnel) {
							FirstTrack.transform.position = new Vector3(position.x, position.y, endPoint);
							tunnel = !tunnel;
						}
						previousTime.transform.position = new Vector3(position.x,-0.5876374f,endPoint + 100 );
						instantiate=false;
						Invoke ("setting",2.5f );
					}
				} 
				else if (level == 1) {
					if(instantiate) {
						checkPoints++;
						audio.clip = lapclear;
						if(heavyBike) {
							endlessTallguyControl.staminaBarCounter=endlessmodeGraphics.INITIAL_HEALTH;
							endlessmodeGraphics.MAX_HEALTH=endlessmodeGraphics.INITIAL_HEALTH;
							GameObject.Find("graphics").GetComponent<endlessmodeGraphics>().staminaBar= Resources.Load("staminabr-Green_BG") as Texture2D;

						}
						else if (!heavyBike) {
							endlessmodeControl.staminaBarCounter=endlessmodeGraphics.INITIAL_HEALTH;
							endlessmodeGraphics.MAX_HEALTH=endlessmodeGraphics.INITIAL_HEALTH;
							GameObject.Find("graphics").GetComponent<endlessmodeGraphics>().staminaBar= Resources.Load("staminabr-Green_BG") as Texture2D;
						}

						audio.PlayOneShot(lapclear);

						// The text is set on the referenced popup before cloning, so the spawned
						// copy shows this count.
						scorePopup.GetComponent<TextMesh>().text="CheckPoint "+checkPoints+" Cleared!";
						Instantiate(scorePopup,transform.position + new Vector3(0,0.05f,12),Quaternion.identity);
						audio.loop=false;

					// Follows the same alternation as Update, with a step of 8 and a reset to 20;
					// if time has already run out, the game ends instead of gaining time.
					if (!firstTrigger){
						if(timer > 0) {
							if(timerValue >= 10) {
								timerValue -=8;
							}
							else {
								timerValue = 20;
							}
							timer = timer +timerValue;
							endPoint +=other;
							if(!tunnel) {
								Track[Random.Range(0,3)].transform.position = new Vector3(position.x, position.y, endPoint);
								tunnel=!tunnel;
							}
							else if(tunnel) {
								FirstTrack.transform.position = new Vector3(position.x, position.y, endPoint);
								tunnel = !tunnel;
							}
							previousTime.transform.position = new Vector3(position.x,-0.5876374f,endPoint +150 );
							instantiate=false;
							Invoke ("setting",3.5f );
						} else if (timer <= 0) {
							endlessmodeGraphics.gameMode="GameOver";
						}
					} else if (firstTrigger){
							if(timer > 0) {
								if(timerValue >=10 ) {
									timerValue-=15;
								}
								timer = timer + timerValue;
							} else if (timer <= 0) {
								endlessmodeGraphics.gameMode="GameOver";
							}

							previousTime.transform.position = new Vector3(position.x,-0.5876374f,endPoint + 95 );
							firstTrigger = false;
							instantiate=false;
							Invoke ("setting",3.5f );
						}
					}
			}
		}
	}
	/// <summary>
	/// Re-arms both checkpoint guards; Invoke calls it 2.5 or 3.5 seconds after a checkpoint.
	/// </summary>
	void setting() {
		instantiate=true;
		triggered=false;
	} 
}
