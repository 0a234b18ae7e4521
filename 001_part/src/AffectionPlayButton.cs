using UnityEngine;

/// <summary>
/// Fades a button's alpha up and down in 0.1 steps, one step every cd seconds, unless OnSetStopO
/// hides it.
/// </summary>
public class AffectionPlayButton : MonoBehaviour {
	public float cd;
	private float currentTime;
	private float lastTime;
	private float speed;
	private bool chanceOpacity;
	private bool stopO;

	// Use this for initialization
	void Start () {
		lastTime = Time.time;
		speed = 0.4f;
		chanceOpacity = true;
	}

	void OnSetStopO(bool stopOx){
		stopO = stopOx;
	}
	// Update is called once per frame
	void Update () {
		currentTime = Time.time;
		if(currentTime-lastTime>=cd){
			lastTime = currentTime;
			// The direction flips one step past each bound, so alpha swings between about 0.3 and
			// 0.9.
			if(speed<=0.35f){
				chanceOpacity = false;
			}else if(speed>=0.85f){
				chanceOpacity = true;
			}

			if(!chanceOpacity){
				speed+=0.1f;
			}else{
				speed-=0.1f;
			}

			// While stopO is set, alpha stays 0 even though speed keeps cycling.
			if(!stopO)
				this.GetComponent<GUITexture>().color = new Color(1,1,1,speed);
			else
				this.GetComponent<GUITexture>().color = new Color(1,1,1,0);
		}
	}
}
