/*
 * Start reads the last distance and the stored high score from PlayerPrefs, raises and saves the
 * high score if the distance beats it, and shows an interstitial. OnGUI then writes both numbers
 * into their GUIText objects on each GUI pass.
 */
using UnityEngine;

public class ControlTotalScoreEnd : MonoBehaviour {
	public GameObject current;
	public GameObject high;
	private int highS;
	private int curS;
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey("distance")){
			print("co distance");
			curS = PlayerPrefs.GetInt("distance");
		}
		if(PlayerPrefs.HasKey("high")){
			print("co high");
			highS = PlayerPrefs.GetInt("high");
		}else{
			// With no stored high score, it is seeded from the current distance, which is 0 if no
			// distance is stored either.
			highS = curS;
			PlayerPrefs.SetInt("high",highS);
			PlayerPrefs.Save();
		}
		if(highS<curS){
			highS = curS;
			PlayerPrefs.SetInt("high", highS);
			PlayerPrefs.Save();
		}
		AdsControler.ShowInterstitialOverGame_Android();
	}
	void OnGUI(){
		if(current)
			current.GetComponent<GUIText>().text = curS.ToString();
		if(high)
			high.GetComponent<GUIText>().text = highS.ToString();
	}
}
