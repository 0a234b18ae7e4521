/*
 * Each left mouse click swaps which of the rain and snow objects is active, and the two flags
 * record which one is shown.
 */
using System;
using UnityEngine;

[Serializable]
public class PreviewScript : MonoBehaviour
{
	public GameObject rainPrefab;
	public GameObject snowPrefab;
	public bool rainActive = true;
	public bool snowActive;
	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (rainActive)
			{
				rainActive = false;
				rainPrefab.SetActive(false);
				snowActive = true;
				snowPrefab.SetActive(true);
			}
			else
			{
				snowActive = false;
				snowPrefab.SetActive(false);
				rainActive = true;
				rainPrefab.SetActive(true);
			}
		}
	}
}
