/*
 * Quits the application whenever Escape, the Android back key, is pressed.
 */
using UnityEngine;

public class KeyBackButton : MonoBehaviour {

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}

}
