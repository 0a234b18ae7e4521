/*
 * Controls the player's weapons, skill casts, gravity and health. Health and audio requests go to
 * the "GameManagement" object. A skill is started by OnSetActiveEffectCast, which stores the skill
 * number and shows its cast effect. OnSetInactiveEffectCast then fires that skill and clears it,
 * so calling them out of order fires nothing. While hasController is false, the melee weapon is
 * forced off and single shots, the sword and the ranger weapon are blocked.
 */
using UnityEngine;

public class ControlPlayer : MonoBehaviour {
	public GameObject meleWeapon;
	public GameObject rangerWeapon;
	public GameObject powerDark;
	public GameObject powerSword;
	public GameObject[] gunner;
	public GameObject[] skillCasts;
	public float speedDark;
	public float hp =  500;
	private bool onPos;
	private bool hasController;
	public GameObject audioG;
	private int storedSkill;
	// Use this for initialization
	void Start () {
		hasController = true;
		meleWeapon.SetActive(false);
		skillCasts[0].SetActive(false);
		skillCasts[1].SetActive(false);
		// GameManagement gets the starting hp, 500 by default, before any hit.
		OnSetupHP();
		if(!audioG){
			GameObject.Find("GameManagement").SendMessage("INeedAudio",1);
		}
	}

	public void OnSetActiveController(bool c){
		hasController = c;
		transform.FindChild("Graphic").SendMessage("OnSetController",c);
	}

	public void OnFirePowerSword(){
		if(hasController)
			if(powerSword){
				// The sword projectile leaves from the middle gunner and is pushed with
				// speedDark+150. It is destroyed 3 seconds later.
				GameObject d = Instantiate(powerSword, gunner[1].transform.position, powerDark.transform.rotation) as GameObject;
				d.GetComponent<Rigidbody>().AddForce(gunner[1].transform.right * (speedDark+150));
				Destroy(d.gameObject,3);
			}
	}
	public void OnFirePowerDark(bool triple){
		if(powerDark){
			// A triple shot fires from gunners 0 to 2 even without control, while a single shot
			// needs control and gets a stronger push of speedDark+125.
			if(triple){
				GameObject a = Instantiate(powerDark, gunner[0].transform.position, powerDark.transform.rotation) as GameObject;
				GameObject b = Instantiate(powerDark, gunner[1].transform.position, powerDark.transform.rotation) as GameObject;
				GameObject c = Instantiate(powerDark, gunner[2].transform.position, powerDark.transform.rotation) as GameObject;
				a.GetComponent<Rigidbody>().AddForce(gunner[0].transform.right * speedDark);
				b.GetComponent<Rigidbody>().AddForce(gunner[1].transform.right * speedDark);
				c.GetComponent<Rigidbody>().AddForce(gunner[2].transform.right * speedDark);

				Destroy(a.gameObject,3);
				Destroy(b.gameObject,3);
				Destroy(c.gameObject,3);
			}else{
				if(hasController){
					GameObject a = Instantiate(powerDark, gunner[1].transform.position, powerDark.transform.rotation) as GameObject;
					a.GetComponent<Rigidbody>().AddForce(gunner[1].transform.right * (speedDark+125));
					Destroy(a.gameObject,3);
				}
			}
			}
	}

	private void OnSetupHP(){
		GameObject.Find("GameManagement").SendMessage("OnSetHP",hp);		
	}
	// Update is called once per frame
	void Update () {
		// Melee is forced off on every frame while control is off, even if something re-enabled
		// it.
		if(!hasController){
			if(meleWeapon.activeSelf)
				meleWeapon.SetActive(false);
		}
		// Holding "p" turns gravity off and pins the player at a fixed point, and releasing it
		// restores gravity 25.
		if(Input.GetKeyDown("p")){
			gameObject.SendMessage("OnSetGravityCurrent",0f);
			onPos = true;
		}
		if(Input.GetKeyUp("p")){
			gameObject.SendMessage("OnSetGravityCurrent",25f);
			onPos = false;
		}
		if(onPos){
			if(transform.position.y!=1.5){
				transform.position = new Vector3(-5.4f,1.5f,-1);
			}
		}
	}
	public void OnSetGravityPlayer(bool gvt){
		if(gvt)
		{gameObject.SendMessage("OnSetGravityCurrent",25f);}
		else 
		{gameObject.SendMessage("OnSetGravityCurrent",0f);}
	}
	/// <summary>
	/// Each hit costs 100 hp, floored at 0. For example, from 150 one hit leaves 50, and the next
	/// gives -50, which becomes 0 and destroys the player. From 500, the fifth hit destroys it.
	/// </summary>
	public void OnGetEnemy(){
		hp-=100;
		if(hp<0)
			hp = 0;
		GameObject.Find("GameManagement").SendMessage("OnHurtPlayer");
		OnSetupHP();
		if(hp==0){
			OnDestroySelf();
		}
	}
	public void SetAudioGIfYouNeed(GameObject g){
		audioG = g;
	}
	/// <summary>
	/// Clip 1 plays for melee and clip 2 for ranger, and both go to the same audio object.
	/// </summary>
	private void CallMeleAudio(){
		if(!audioG){
			GameObject.Find("GameManagement").SendMessage("INeedAudio",1);
		}
		audioG.SendMessage("OnSetClip",1);
		audioG.SendMessage("OnSetHasPlay");
	}
	private void CallRangerAudio(){
		if(!audioG){
			GameObject.Find("GameManagement").SendMessage("INeedAudio",1);
		}
		audioG.SendMessage("OnSetClip",2);
		audioG.SendMessage("OnSetHasPlay");
	}
	void OnSetActiveMele(bool atv){
		if(hasController){
			meleWeapon.SetActive(atv);
		}else{
			meleWeapon.SetActive(false);
		}
	}
	/// <summary>
	/// A value of 1 shows cast 0. Any other value is stored as given and swaps to cast 1, although
	/// only stored values 1 and 2 fire anything.
	/// </summary>
	public void OnSetActiveEffectCast(int c){
		if(c==1){
			storedSkill = c;
			skillCasts[0].SetActive(true);
		}else{
			storedSkill = c;
			skillCasts[0].SetActive(false);
			skillCasts[1].SetActive(true);}
	}

	public void OnSetInactiveEffectCast(){
		if(storedSkill==1){
			OnFirePowerDark(false);
		}else if(storedSkill==2){
			OnFirePowerSword();
		}else{
			storedSkill = 0;
		}
		// Every cast effect is hidden afterwards, whichever skill was stored.
		foreach(GameObject c in skillCasts){
			if(c.activeSelf)
				c.SetActive(false);
		}
		storedSkill = 0;
	}
	public void OnCallRangerWeapon(){
		if(hasController)
			if(rangerWeapon){
				// The ranger weapon spawns at the player's position and is destroyed after 5
				// seconds.
				GameObject a = Instantiate(rangerWeapon, transform.position,rangerWeapon.transform.rotation) as GameObject;
				Destroy(a.gameObject,5);
			}
	}

	private void OnDestroySelf(){
		// Unity delays the actual destruction to the end of the frame, so the notice below still
		// runs.
		Destroy(this.gameObject);
		GameObject.Find("GameManagement").SendMessage("OnGetDestroyMe");
	}
}
