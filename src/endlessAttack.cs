/*
 * Counts hits on a rival bike: a PlayerAttack collision while the player's controller reports
 * attacking adds one hit, plays a wobble and swaps the health bar texture. The third hit starts a
 * timed crash. Invoke callbacks then toggle the shadow, flag the Opponentendless as crashed and
 * pull the steering targets level with the player. At the end the count resets, so the rival
 * rejoins the race with its health bar restored.
 */
using UnityEngine;

public class endlessAttack : MonoBehaviour {
	public Transform shadow;
	public Transform healthBar; 
	public Texture new9,new1,new0,new13;

	public AnimationClip survive;
	public int count;
	public Transform leftTarget,rightTarget;
	public AnimationClip race,unstable;
	bool playOnce;
	public AudioClip crashSound;
	public Transform itself;
	public Transform Player ;
	bool attacking,countonce;
	void Start () {
		count=0;
		countonce=true;
		playOnce = true;
		Player = GameObject.FindGameObjectWithTag ("Player").transform;
		healthBar.transform.renderer.material.mainTexture = new13;
	}
		void Update () {

	}

	void OnCollisionEnter(Collision col){
		Opponentendless opponent=itself.GetComponent<Opponentendless>();
		// In any other scene attacking keeps its previous value.
		if(Application.loadedLevelName.Equals("endlessMode")){
			attacking =Player.GetComponent<endlessmodeControl>().isAttacking;}
		if(Application.loadedLevelName.Equals("heavybikeGame")){
			attacking =Player.GetComponent<endlessTallguyControl>().isAttacking;}
		if (col.gameObject.tag.Equals ("PlayerAttack") && attacking) {
			// countonce blocks further hits until unstableBike runs at the end of the wobble clip,
			// so each wobble counts only one hit.
			if(opponent.crashed==false && countonce==true){
				count=count+1; 
				itself.GetComponent<Opponentendless>().unstability=true;
				itself.animation.Play(unstable.name, PlayMode.StopAll);
				Invoke("unstableBike",unstable.length);
				countonce=false;}
			if(count==1)
			{
				healthBar.transform.renderer.material.mainTexture = new9;
			}
			else if(count==2)
			{
				healthBar.transform.renderer.material.mainTexture = new1;
			}
			else if(count==3)
			{
				healthBar.transform.renderer.material.mainTexture=new0;
			}
			// playOnce stops later collisions from restarting the crash until attackedOn clears it
			// after the survive clip; the shadow shows from 1 to 4.2 seconds.
			if(count>=3 && playOnce)
			{
				if(PlayerPrefs.GetInt("SoundOff")==0){
					audio.PlayOneShot(crashSound);}
				opponent.crashed=true;
				Invoke("shadowsOn",1f);
				Invoke("shadowsOff",4.2f);
				itself.animation.Play(survive.name,PlayMode.StopAll);
				Invoke("settingcrash",1.5f);
				Invoke("attackedOn",survive.length);
				playOnce = false;
			}
		}
	}
	void unstableBike(){
		itself.GetComponent<Opponentendless>().unstability=false;
		countonce=true;	
	}
	void shadowsOn()
	{
		shadow.gameObject.SetActive (true);
	}
	void shadowsOff()
	{
		shadow.gameObject.SetActive (false);
	}
	void settingcrash()
	{
		itself.GetComponent<Opponentendless>().bikeCrashed=true;
		// Only z changes: both targets move to the player's current z.
		leftTarget.position = new Vector3(leftTarget.position.x,leftTarget.position.y,Player.position.z);
		rightTarget.position = new Vector3(rightTarget.position.x,rightTarget.position.y,Player.position.z);
	}
	void attackedOn(){
		count=0; countonce=true;
		shadow.gameObject.SetActive (false);
		itself.GetComponent<Opponentendless>().crashed=false;
		itself.GetComponent<Opponentendless> ().bikeCrashed = false;

		playOnce = true;
		itself.animation.Play(race.name,PlayMode.StopAll);
		healthBar.transform.renderer.material.mainTexture = new13;
	}
}
