/*
 * Keeps one ad object alive across scene loads, sets up the ad plugin's targeting on Start, and
 * wraps one shared banner and an interstitial flow behind static methods. The static flags show
 * and requesAds hold the interstitial state. RequesInterstitial_Android starts a load only when
 * show is true and no load is pending. The loaded callback sets show false, which marks an ad as
 * ready, and showing the ad sets it true again. The event handlers are added in OnEnable and
 * removed in OnDisable, so callbacks arrive only while the component is enabled.
 */
using UnityEngine;

public class AdsControler : MonoBehaviour 
{
	/// <summary>
	/// True means no interstitial is held ready and a new one may be requested; false means one has
	/// loaded and is waiting to be shown.
	/// </summary>
	public static bool show = true;
	
	public string m_IsShowing = string.Empty;
	private string log=string.Empty;
	
	static GoogleMobileAdBanner banner1;
	
	static bool requesAds;
	
	void  Awake (){
		// Keeps this object, and the event subscriptions it holds, across scene changes.
		Object.DontDestroyOnLoad (this);
	}
	
	void Start ()
	{
		GoogleMobileAd.Init ();
		GoogleMobileAd.SetGender(GoogleGender.Male);
		GoogleMobileAd.AddKeyword("game");
		GoogleMobileAd.SetBirthday(1990,AndroidMonth.FEBRUARY,27);
		GoogleMobileAd.TagForChildDirectedTreatment(false);
	}
	
	void OnInterstitialAdsLoaded ()
	{
	   show = false;
	   requesAds = false;
	}

	void OnInterstitialAdsFailedLoading ()
	{
	   // Leaving show true lets the next RequesInterstitial_Android call try again.
	   show = true;
	   requesAds = false;
	  m_IsShowing="Ads are not available right now. Please try again later!";
	}
	
	void OnEnable()
	{
		GoogleMobileAd.OnInterstitialLoaded += OnInterstitialAdsLoaded;
		GoogleMobileAd.OnInterstitialFailedLoading += OnInterstitialAdsFailedLoading;
		GoogleMobileAd.OnInterstitialClosed += GoogleMobileAd_OnInterstitialClosed;
	}
	
	void GoogleMobileAd_OnInterstitialClosed ()
	{
		
	}

	void OnDisable()
	{
		GoogleMobileAd.OnInterstitialLoaded -= OnInterstitialAdsLoaded;
		GoogleMobileAd.OnInterstitialFailedLoading -= OnInterstitialAdsFailedLoading;
		GoogleMobileAd.OnInterstitialClosed -= GoogleMobileAd_OnInterstitialClosed;
	}
	
	void OnAlertFinish(string clickedBtn)
	{
	   if(clickedBtn == "Ok")
	   {
		   Debug.Log("Color changed");
	   }
	   else if(clickedBtn=="No")
	   {
		 Debug.Log("Color not changed");
	   }
    }
	
	void OnAlertCancel()
	{
		  log += "\n Cancelled";
	}
	
	public void sentNotify(string  title, string str)
	{
		
	}

#region banner
	public static void InitBanner()
	{
		// The banner is created once and reused until DestroyBanner clears the field.
		if(banner1==null)
		{
			banner1 = GoogleMobileAd.CreateAdBanner (10, 10, GADBannerSize.SMART_BANNER);
		}
	}
	
	public static void ShowBaner()
	{
		if(banner1!=null )
		{
			// If the banner has not loaded yet, nothing is shown, and the caller must call again
			// later.
			if(banner1.IsLoaded)
			{
				banner1.Show ();
			}
		}
	}
	
	
	public static void DestroyBanner()
	{
		if(banner1!=null)
		{
			GoogleMobileAd.DestroyBanner (banner1.id);
			banner1=null;
		}
	}
	
	
	
	public static void HideBanner()
	{
		if(banner1!=null)
		{
			banner1.Hide();
		}
	}
#endregion
	
#region interstitial

	public static void RequesInterstitial_Android()
	{
		// requesAds is set before the load starts and stays set until its result comes back, so this
		// method starts one load at a time.
		if (show == true && requesAds == false)
		{
			requesAds=true;
			GoogleMobileAd.LoadInterstitialAd();
		}
	}
	
	
	public static bool IsInterstitialReady_Android ()
	{
		return show == false;
	}
	
	public static void ShowInterstitialOverGame_Android()
	{
		if(show==false)
		{
			// Resetting show before the ad is shown stops a second call from showing the same ad
			// and allows a new request.
			show = true;
		    GoogleMobileAd.ShowInterstitialAd();
		}
	}
#endregion
}
