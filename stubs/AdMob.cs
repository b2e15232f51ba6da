// Stand-in for the AdMob Android plug-in (AndroidAdMob, AndroidAdMobController,
// GoogleMobileAdBanner, GADBannerSize, GADInAppResolution, GoogleGender, AndroidMonth): nothing
// is downloaded; interstitials load and open at once, banners keep a visible state, and what a
// player would see is printed. The callbacks are public delegate fields, so a test can raise one.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize
{
	BANNER,
	SMART_BANNER
}

public enum GADInAppResolution
{
	SHOW
}

public enum GoogleGender
{
	Male
}

/// <summary>
/// Months as the ad request's birthday takes them; the scripts use both spellings.
/// </summary>
public enum AndroidMonth
{
	FEBRUARY = 2,
	February = FEBRUARY
}

public class GoogleMobileAdBanner
{
	public readonly int id;
	public readonly TextAnchor anchor;
	public readonly GADBannerSize size;

	bool visible;

	public GoogleMobileAdBanner (int id, TextAnchor anchor, GADBannerSize size)
	{
		this.id = id;
		this.anchor = anchor;
		this.size = size;
	}

	/// <summary>
	/// True while the banner is on the screen.
	/// </summary>
	public bool IsVisible {
		get { return visible; }
	}

	public void Show ()
	{
		visible = true;
		Debug.Log ("[AdMob] Banner " + id + " shown (" + anchor + ", " + size + ")");
	}

	public void Hide ()
	{
		visible = false;
		Debug.Log ("[AdMob] Banner " + id + " hidden");
	}

	public void Refresh ()
	{
		Debug.Log ("[AdMob] Banner " + id + " refreshed");
	}

	internal void Destroy ()
	{
		visible = false;
		Debug.Log ("[AdMob] Banner " + id + " destroyed");
	}
}

public static class AndroidAdMob
{
	/// <summary>
	/// The one ad client; the same object as AndroidAdMobController.Instance.
	/// </summary>
	public static AndroidAdMobController Client {
		get { return AndroidAdMobController.Instance; }
	}
}

public class AndroidAdMobController : SA.Common.Pattern.Singleton<AndroidAdMobController>
{
	public Action OnInterstitialLoaded;
	public Action OnInterstitialOpened;
	public Action<string> OnAdInAppRequest;
	public Action OnRewardedVideoLoaded;
	public Action OnRewardedVideoAdClosed;

	readonly List<GoogleMobileAdBanner> banners = new List<GoogleMobileAdBanner> ();
	int nextBannerId = 1;
	bool interstitialLoaded;

	public void Init (string bannersUnitId)
	{
		Debug.Log ("[AdMob] Initialised (banner unit " + bannersUnitId + ")");
	}

	public void SetInterstisialsUnitID (string interstisialsUnitId)
	{
	}

	public void SetGender (GoogleGender gender)
	{
	}

	public void AddKeyword (string keyword)
	{
	}

	public void SetBirthday (int year, AndroidMonth month, int day)
	{
	}

	public void TagForChildDirectedTreatment (bool tagForChildDirectedTreatment)
	{
	}

	/// <summary>
	/// Creates a banner, which shows as soon as it is created.
	/// </summary>
	public GoogleMobileAdBanner CreateAdBanner (TextAnchor anchor, GADBannerSize size)
	{
		GoogleMobileAdBanner banner = new GoogleMobileAdBanner (nextBannerId++, anchor, size);
		banners.Add (banner);
		banner.Show ();
		return banner;
	}

	public void DestroyBanner (int id)
	{
		GoogleMobileAdBanner banner = banners.Find (b => b.id == id);
		if (banner != null) {
			banners.Remove (banner);
			banner.Destroy ();
		}
	}

	public void LoadInterstitialAd ()
	{
		interstitialLoaded = true;
		Debug.Log ("[AdMob] Interstitial loaded");
		if (OnInterstitialLoaded != null) {
			OnInterstitialLoaded ();
		}
	}

	/// <summary>
	/// Shows the loaded interstitial; prints that there is none otherwise.
	/// </summary>
	public void ShowInterstitialAd ()
	{
		if (!interstitialLoaded) {
			Debug.Log ("[AdMob] No interstitial loaded to show");
			return;
		}
		interstitialLoaded = false;
		Debug.Log ("[AdMob] Interstitial shown");
		if (OnInterstitialOpened != null) {
			OnInterstitialOpened ();
		}
	}

	/// <summary>
	/// Loads an interstitial and shows it once loaded.
	/// </summary>
	public void StartInterstitialAd ()
	{
		LoadInterstitialAd ();
		ShowInterstitialAd ();
	}

	public void RecordInAppResolution (GADInAppResolution resolution)
	{
		Debug.Log ("[AdMob] In-app request resolution: " + resolution);
	}
}
