/*
 * Drives the player's attack from either the "a" key or a touch button, sending attack messages to
 * this object's root and to the player's "Graphic" child. The player is found by the "player" tag
 * in Start. OnSetPlayer only raises a flag, and Update repeats the lookup on the next frame. The
 * button texture hides on touch and reappears on release.
 */
using UnityEngine;

public class ControlMeleAttack : MonoBehaviour {
	public GameObject player;
	public bool hasRanger;
	private bool hasCallPlayer;
	// Use this for initialization
	void Start () {
		OnFindPlayer();
	}

	void OnFindPlayer(){
		player = GameObject.FindGameObjectWithTag("player");
	}

	// Update is called once per frame
	void Update () {
		// Attack input is ignored until a player has been found.
		if(player){
			if(Input.GetKeyDown("a")){
				transform.root.SendMessage("OnSetRangerWeaponAfterFire");
				transform.root.SendMessage("OnSetCastDown",true);
				player.transform.FindChild("Graphic").SendMessage("OnSetHasRanger",hasRanger);
				player.transform.FindChild("Graphic").SendMessage("OnSetRowNumber",3);
				player.transform.FindChild("Graphic").SendMessage("OnSetFps",18);
			}
			if(Input.GetKeyUp("a")){
				transform.root.SendMessage("OnSetCastDown",false);
			}
		}
		// The lookup is deferred to the next Update, where the flag is cleared so it runs only
		// once per OnSetPlayer call.
		if(hasCallPlayer){
			hasCallPlayer = false;
			OnFindPlayer();
		}
	}
	/// <summary>
	/// This triggers the same attack as the key path, then hides the button by setting alpha to 0.
	/// </summary>
	void OnTouchBegan(){
		if(player){
			transform.root.SendMessage("OnSetRangerWeaponAfterFire");
			transform.root.SendMessage("OnSetCastDown",true);
			player.transform.FindChild("Graphic").SendMessage("OnSetHasRanger",hasRanger);
			player.transform.FindChild("Graphic").SendMessage("OnSetRowNumber",3);
			player.transform.FindChild("Graphic").SendMessage("OnSetFps",18);
		}
		transform.GetComponent<GUITexture>().color = new Color(0.5f,0.5f,0.5f,0);
	}
	/// <summary>
	/// This only restores the button's look, and cast-down stays set; OnTouchEndedAnyWhere is the
	/// touch path that clears it.
	/// </summary>
	void OnTouchEnded(){
		transform.GetComponent<GUITexture>().color = new Color(0.5f,0.5f,0.5f,1);
	}

	void OnTouchEndedAnyWhere(){
		transform.GetComponent<GUITexture>().color = new Color(0.5f,0.5f,0.5f,1);
		transform.root.SendMessage("OnSetCastDown",false);
	}

	public void SetOnHasRanger(bool hrg){
		hasRanger = hrg;
	}

	public void OnSetPlayer(){
		hasCallPlayer = true;
	}
}
