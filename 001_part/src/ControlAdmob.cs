/*
 * Requests an interstitial ad through AdsControler every 120 seconds of game time, timed from a
 * stamp set in Start and reset after each request; the remaining handlers and both ID fields are
 * not used by this code.
 */
using UnityEngine;

public class ControlAdmob : MonoBehaviour {
	private float currentTime;
	private float lastTime;
	public string AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";
	public string INTERSTIAL_ID = "ca-app-pub-0000000000000000/0000000000";
	public bool hidden  = true;

	public void Awake()
	{
	}

	// Use this for initialization
	public void Start () {
		lastTime = Time.time;
	}
	public void OnCallFirstInterstitial(){
		AdsControler.RequesInterstitial_Android();
	}
	public void OnEnable(){
	}

	public void OnDisable(){
	}

	public void HandleInterstitialLoaded(){
	}

	public void OnCallAdmobWhenPause(){
	}

	// Update is called once per frame
	void Update () {
		// A zero stamp means Start has not set one yet, so timing starts from now instead of
		// firing on the first frame.
		if(lastTime==0)
			lastTime = Time.time;
		currentTime = Time.time;
		if(currentTime-lastTime>=120){
			lastTime = currentTime;
			OnCallFirstInterstitial();
		}
	}
}
