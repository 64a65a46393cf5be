/*
 * A tutorial-only pickup: Start destroys it once the saved "show" flag is 1. When a Player-tagged
 * collider touches it, it plays a sound, spawns a score popup and flags a stamina hit on the
 * scene's control script. While showTutorial is 0 it also sets translate's stage to 21 and hides
 * itself.
 */
using UnityEngine;

public class tutorialPowerScript : MonoBehaviour {
	
	public Transform player;
	
	public Transform scorePopup;
	
	private int level;
	
	public AudioClip stuntCollect;


	private int showTutorial;
	
	
	public static bool position;
	
	
	private bool moveOnce;
	
	private float distance ;
	
	private float[] xAxisLanes = new float[4];
	
	
	void Start () {
		
		print (PlayerPrefs.GetInt("show"));
		
		if(PlayerPrefs.GetInt("show") == 1){
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider col) {
		if(col.gameObject.tag.Equals("Player")){
			
			
			player.audio.PlayOneShot(stuntCollect);
			// The text and colour are set on the prefab before Instantiate, so the copy spawned at
			// offset (0,2,4) takes them on.
			scorePopup.GetComponent<TextMesh>().text = "+";
			scorePopup.GetComponent<TextMesh>().color = new Color(204, 0, 0, 255);
			
			Instantiate(scorePopup, player.transform.position+new Vector3(0,2,4),Quaternion.identity);
			
			
			
			if(Application.loadedLevelName.Equals("endlessMode")){
				
				player.GetComponent<endlessmodeControl>().staminaBarCollision = true;
				
			}else if(Application.loadedLevelName.Equals("heavybikeGame")){
				
				
				player.GetComponent<endlessTallguyControl>().staminaBarCollision = true;
				
			}
			
			
			if(showTutorial == 0){
				
				player.root.GetComponent<translate>().tilt = 21;
				
				gameObject.SetActive(false);
				
			}
			
			// Collecting it marks the tutorial as seen.
			PlayerPrefs.SetInt("show", 1);
		}
	}
}
