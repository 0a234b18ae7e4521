using UnityEngine;

/// <summary>
/// Fades a button's alpha up and down in 0.1 steps, one step every cd seconds, unless OnSetStopO
/// hides it.
/// </summary>
public class AffectionPlayButton : MonoBehaviour {
	public float cd;
	private float currentTime;
	private float lastTime;
	private float alpha;
	private bool fadingOut;
	private bool stopO;

	// Use this for initialization
	void Start () {
		lastTime = Time.time;
		alpha = 0.4f;
		fadingOut = true;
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
			if(alpha<=0.35f){
				fadingOut = false;
			}else if(alpha>=0.85f){
				fadingOut = true;
			}

			if(!fadingOut){
				alpha+=0.1f;
			}else{
				alpha-=0.1f;
			}

			// While stopO is set, the shown alpha is 0 even though alpha keeps cycling.
			if(!stopO)
				this.GetComponent<GUITexture>().color = new Color(1,1,1,alpha);
			else
				this.GetComponent<GUITexture>().color = new Color(1,1,1,0);
		}
	}
}
