/*
 * Keeps a health-bar GUITexture above its target rider and shows one of four images for the
 * target's hit count. Each frame the point above the target becomes a viewport position, and the
 * count is read from whichever damage component fits the target name or scene. OnGUI then maps
 * that count to a texture.
 */
using UnityEngine;

public class healthBar : MonoBehaviour {

		public Texture[] healthbar=new Texture[4];
		public Transform target;
		private int counter;
		private Vector3 wantedPos;

	// Use this for initialization 
	void Start () {

	}
	// Update is called once per frame
	void Update () {
		if(Application.loadedLevelName.Equals("heavyBikeEnvoirment"))
		wantedPos=Camera.main.WorldToViewportPoint(target.position+new Vector3(0,3.5f,-1));
		else if(Application.loadedLevelName.Equals("heavybikeGame")
				||Application.loadedLevelName.Equals("endlessMode")
				||Application.loadedLevelName.Equals("sceneNewEnv"))
			wantedPos=Camera.main.WorldToViewportPoint(target.position+new Vector3(0,4,0));
		
		// Points behind the camera or more than 30 units ahead are moved far off screen, which
		// hides the bar.
		if(wantedPos.z>30)
			wantedPos=new Vector3(700,700,700);
		if(wantedPos.z<-1)
			wantedPos=new Vector3(700,700,700);
		
		transform.position=wantedPos;
		
		if(target.name.Equals("opponentTallguys"))
			counter=target.transform.GetComponent<endlessAttack>().count;
		else if(target.name.Equals("opponentFatguy"))
			counter=target.transform.GetComponent<endlessAttack>().count;
		else if(Application.loadedLevelName.Equals("sceneNewEnv"))
			counter=target.transform.GetComponent<attackedScript>().count;
		else if(Application.loadedLevelName.Equals("heavyBikeEnvoirment"))
			counter=target.transform.GetComponent<attacked>().count;

	}

	void OnGUI(){
			
			// Counts above 3 leave the last texture in place.
			if(counter<=0)
				guiTexture.texture=healthbar[0];
			else if(counter==1)
				guiTexture.texture=healthbar[1];
			else if(counter==2)
				guiTexture.texture=healthbar[2];
			else if(counter==3)
				guiTexture.texture=healthbar[3];
		
		}
	}
