/*
 * Steers the player sideways within lane limits and leans its model toward the steering side, for
 * two scenes picked in Start by scene name. Start also reads the saved level to set the right
 * limit and takes a sideways speed from the chosen bike. Each physics tick, while
 * handleArrow.start and the scene's control script report a live run, keyboard or accelerometer
 * input becomes a clamped sideways step. The z angle is then eased toward 6 or 354 degrees, or
 * back to near zero.
 */
using UnityEngine;

public class turn : MonoBehaviour {
	private Vector3 dir;
	public Transform player;
	private int level;
	/// <summary>
	/// Raw input for this tick, not negated; beyond ±0.07 it picks the lean side.
	/// </summary>
	private float steer;
	/// <summary>
	/// Right x limit for levelID 1: 5.5, or 7.8 on level 5.
	/// </summary>
	private float rightRange;
	private float tiltSpeed;

	/// <summary>
	/// 0 for endlessMode and 1 for sceneNewEnv; any other scene keeps 0 and runs the endless
	/// branch.
	/// </summary>
	private int levelID;
	// Use this for initialization
	void Start () {
		level = PlayerPrefs.GetInt("KnockOutLevel");
		if(Application.loadedLevelName.Equals("endlessMode")){
			levelID = 0;
		}else if(Application.loadedLevelName.Equals("sceneNewEnv")){
			levelID = 1;
		}
		if(level != 5){
			rightRange = 5.5f;
		}else if(level == 5){
			rightRange = 7.8f;
		}
		
		
		// Bike numbers other than 1, 3, 5, 6, 7 and 8 leave tiltSpeed at 0, so the sideways step
		// is zero while the lean still follows input.
		if(bikeSelection.bikeCount == 1)
		tiltSpeed = 10.0f;
		else if(bikeSelection.bikeCount == 3)
			tiltSpeed = 10.0f;
		else if(bikeSelection.bikeCount == 5)
			tiltSpeed = 12.0f;
		else if(bikeSelection.bikeCount == 6 || bikeSelection.bikeCount == 7)
			tiltSpeed = 14.0f;
		else if(bikeSelection.bikeCount == 8)
			tiltSpeed = 11.0f;
	}
	
	void FixedUpdate () {
		if(levelID == 1){
			if(handleArrow.start && !PlayerControl.isdead && !transform.GetComponent<PlayerControl>().crash && !transform.GetComponent<PlayerControl>().lapCompletebool){
				if(Application.isEditor){
					steer = Input.GetAxis("Horizontal");
					dir = Vector3.zero;
					
					dir.x = -Input.GetAxis("Horizontal");
					
					if ( dir.sqrMagnitude > 1 )
						dir.Normalize();
					
					// Inside FixedUpdate, deltaTime is the fixed step; e.g. full input over 0.02 s
					// at tiltSpeed 12 moves 0.24 units.
					dir *= Time.deltaTime;
					// Between 0.3 and rightRange any input moves the player. At or left of 0.3
					// only negative dir.x moves it, and right of rightRange only positive dir.x;
					// e.g. at x 0.2 a positive axis gives a negative dir.x, which is allowed.
					if(player.transform.position.x <= rightRange && player.transform.position.x > 0.3f){
						player.transform.Translate(dir * tiltSpeed);
					}
					else if(player.transform.position.x <=0.3f){
						if(dir.x < 0){
							player.transform.Translate(dir * tiltSpeed);
						}
					}
					else if(player.transform.position.x > rightRange && dir.x > 0){
						player.transform.Translate(dir * tiltSpeed);
					}
				}
				else{
					dir = Vector3.zero;
					
					steer = Input.acceleration.x;
					dir.x = -Input.acceleration.x;
					
					if ( dir.sqrMagnitude > 1 )
						dir.Normalize();
					
					dir *= Time.deltaTime;
					if(player.transform.position.x <= rightRange && player.transform.position.x >0.3f){
						player.transform.Translate(dir * tiltSpeed);
					}
					else if(player.transform.position.x <=0.3f){
						if(dir.x < 0){
							player.transform.Translate(dir * tiltSpeed);
						}
					}
					else if(player.transform.position.x > rightRange && dir.x > 0){
						player.transform.Translate(dir * tiltSpeed);
					}
				}
				// Lean: steer above 0.07 eases z toward 6 degrees and steer below -0.07 toward 354
				// (-6), at rate 4; LerpAngle takes the short way across 0/360.
				if(steer > 0.07f){
					player.localEulerAngles = new Vector3(player.localEulerAngles.x, player.localEulerAngles.y, 
					                                                       Mathf.LerpAngle(player.localEulerAngles.z, 6, 4 * Time.deltaTime));
				}else if(steer < -0.07f){
					player.localEulerAngles = new Vector3(player.localEulerAngles.x, player.localEulerAngles.y, 
					                                                       Mathf.LerpAngle(player.localEulerAngles.z, 354, 4 * Time.deltaTime));
				}else{
					// Eases the model back toward upright from its own angle at 6 per second.
					player.localEulerAngles = new Vector3(player.localEulerAngles.x, player.localEulerAngles.y, 
					                                                       Mathf.LerpAngle(player.localEulerAngles.z, 0.006252823f, Time.deltaTime * 6));
				}
			}
		}
		else if(levelID == 0){
		if(handleArrow.start && !endlessmodeControl.isdead && !transform.GetComponent<endlessmodeControl>().crash && endlessmodeControl.startGame){
			if(Application.isEditor){
				steer = Input.GetAxis("Horizontal");
				dir = Vector3.zero;
				
				dir.x = -Input.GetAxis("Horizontal");
				
				if ( dir.sqrMagnitude > 1 )
					dir.Normalize();
				
				dir *= Time.deltaTime;
				// The endless branch ignores rightRange; its left limit is 0.4 in the editor but
				// 0.3 on a device.
				if(player.transform.position.x < 5.5f && player.transform.position.x > 0.4f){
					player.transform.Translate(dir * tiltSpeed);
				}
				else if(player.transform.position.x <=0.4f){
					if(dir.x < 0){
						player.transform.Translate(dir * tiltSpeed);
					}
				}
				else if(player.transform.position.x >= 5.5f && dir.x > 0){
					player.transform.Translate(dir * tiltSpeed);
				}
			}
			else{
				dir = Vector3.zero;
				
				steer = Input.acceleration.x;
				dir.x = -Input.acceleration.x;
				
				if ( dir.sqrMagnitude > 1 )
					dir.Normalize();
				
				dir *= Time.deltaTime;
				if(player.transform.position.x < 5.5f && player.transform.position.x >0.3f){
					player.transform.Translate(dir * tiltSpeed);
				}
				else if(player.transform.position.x <=0.3f){
					if(dir.x < 0){
						player.transform.Translate(dir * tiltSpeed);
					}
				}
				else if(player.transform.position.x >= 5.5f && dir.x > 0){
					player.transform.Translate(dir * tiltSpeed);
				}
			}
			if(steer > 0.07f){
					player.localEulerAngles = new Vector3(player.localEulerAngles.x, player.localEulerAngles.y, 
					                                                       Mathf.LerpAngle(player.localEulerAngles.z, 6, 4 * Time.deltaTime));
			}else if(steer < -0.07f){
					player.localEulerAngles = new Vector3(player.localEulerAngles.x, player.localEulerAngles.y, 
					                                                       Mathf.LerpAngle(player.localEulerAngles.z, 354, 4 * Time.deltaTime));
			}else{
					player.localEulerAngles = new Vector3(player.localEulerAngles.x, player.localEulerAngles.y, 
					                                                       Mathf.LerpAngle(player.localEulerAngles.z, 0.006252823f, Time.deltaTime * 6));
			}
			}
		}
	}
}
