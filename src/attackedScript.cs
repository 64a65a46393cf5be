using UnityEngine;

/// <summary>
/// Counts the rider's blows on a knockout rival (sceneNewEnv), as endlessAttack does in the endless
/// scenes: a collision with the rider's PlayerAttack collider while the rider attacks adds one hit
/// per wobble; the third crashes the rival, sets bikeCrashed 1.5 s later and pulls the targets level
/// with the rider, and everything resets after the survive clip. healthBar shows count.
/// </summary>
public class attackedScript : MonoBehaviour {
	public Transform shadow;
	public AnimationClip survive;
	public AnimationClip race,unstable;
	public AudioClip crashSound;
	public int count;
	public Transform leftTarget,rightTarget;
	public Transform itself;
	protected Transform Player;
	bool countonce,playOnce;

	void Start () {
		count=0;
		countonce=true;
		playOnce=true;
		Player=GameObject.FindGameObjectWithTag("Player").transform;
	}

	// The rider's attack state and the rival's flags; attacked reads the heavy-bike scripts instead.
	protected virtual bool playerAttacking { get { return Player.GetComponent<PlayerControl>().isAttacking; } }
	protected virtual bool crashed { get { return itself.GetComponent<opponentControls>().crashed; } set { itself.GetComponent<opponentControls>().crashed=value; } }
	protected virtual bool unstability { set { itself.GetComponent<opponentControls>().unstability=value; } }
	protected virtual bool bikeCrashed { set { itself.GetComponent<opponentControls>().bikeCrashed=value; } }

	void OnCollisionEnter(Collision col){
		if(col.gameObject.tag.Equals("PlayerAttack") && playerAttacking){
			if(!crashed && countonce){
				count=count+1;
				unstability=true;
				itself.animation.Play(unstable.name,PlayMode.StopAll);
				Invoke("unstableBike",unstable.length);
				countonce=false;
			}
			if(count>=3 && playOnce){
				if(PlayerPrefs.GetInt("SoundOff")==0){
					audio.PlayOneShot(crashSound);}
				crashed=true;
				Invoke("shadowsOn",1f);
				Invoke("shadowsOff",4.2f);
				itself.animation.Play(survive.name,PlayMode.StopAll);
				Invoke("settingcrash",1.5f);
				Invoke("attackedOn",survive.length);
				playOnce=false;
			}
		}
	}
	void unstableBike(){
		unstability=false;
		countonce=true;
	}
	void shadowsOn(){
		shadow.gameObject.SetActive(true);
	}
	void shadowsOff(){
		shadow.gameObject.SetActive(false);
	}
	void settingcrash(){
		bikeCrashed=true;
		leftTarget.position=new Vector3(leftTarget.position.x,leftTarget.position.y,Player.position.z);
		rightTarget.position=new Vector3(rightTarget.position.x,rightTarget.position.y,Player.position.z);
	}
	void attackedOn(){
		count=0; countonce=true; playOnce=true;
		shadow.gameObject.SetActive(false);
		crashed=false;
		bikeCrashed=false;
		itself.animation.Play(race.name,PlayMode.StopAll);
	}
}
