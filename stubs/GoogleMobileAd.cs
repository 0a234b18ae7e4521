// Stand-in for the ad plugin (GoogleMobileAd and its types): no ad network. Loading succeeds once
// the plugin is inited, showing only logs, and the enums hold only the values used.
using System;
using UnityEngine;

public static class GoogleMobileAd
{
	public static bool IsInited;
	static int lastBannerId;

	public static event Action OnInterstitialLoaded, OnInterstitialFailedLoading, OnInterstitialClosed;

	public static void Init() => IsInited = true;

	public static void SetGender(GoogleGender gender) { }

	public static void AddKeyword(string keyword) { }

	public static void SetBirthday(int year, AndroidMonth month, int day) { }

	public static void TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { }

	public static void LoadInterstitialAd() => (IsInited ? OnInterstitialLoaded : OnInterstitialFailedLoading)?.Invoke();

	public static void ShowInterstitialAd()
	{
		Debug.Log("Interstitial ad shows");
		OnInterstitialClosed?.Invoke();
	}

	public static GoogleMobileAdBanner CreateAdBanner(int x, int y, GADBannerSize size) => new GoogleMobileAdBanner { id = ++lastBannerId, IsLoaded = true };

	public static void DestroyBanner(int id) => Debug.Log("Banner " + id + " destroyed");
}

public class GoogleMobileAdBanner
{
	public int id;
	public bool IsLoaded;

	public void Show() => Debug.Log("Banner " + id + " shows");

	public void Hide() => Debug.Log("Banner " + id + " hidden");
}

public enum GADBannerSize { SMART_BANNER }

public enum GoogleGender { Male }

public enum AndroidMonth { FEBRUARY }
