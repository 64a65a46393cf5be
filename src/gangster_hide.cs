using UnityEngine;

/// <summary>
/// Removes a thug once it falls far behind the player, or when video mode starts.
/// </summary>
public class gangster_hide : MonoBehaviour {
	
	
	private Transform player;

	void Start () 
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;//findind Gameobhect with tag Player
	}
	
	
	void Update ()
	{
		if(endlessmodeGraphics.gameMode == "videoMode")
			Destroy(transform.gameObject);
		
		
		// At 250 units or more behind the player, e.g. player at z 300 and thug at z 50.
		if(transform.position.z - player.position.z <= -250f)  // check of player distance and destroy some distance betwwen the player
		{
			Destroy(transform.gameObject);
		}
	}
}
