/// <summary>
/// Plugin controller.
/// Plugin controller used to init all plugins and thair listners on game was started
/// </summary>
using UnityEngine;



/// <summary>
/// Start connects to Google Play, sets up the AdMob client, hooks ad callbacks and creates a top
/// banner; the public methods can then be called from other scripts or UI at any time after Start.
/// </summary>
public class PluginController : MonoBehaviour {

	private const string MY_BANNERS_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";
	private const string MY_INTERSTISIALS_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000001";

	/// <summary>
	/// Banner that BannerHide, BannerShow, BannerRefresh and BannerDestrouy act on; each Create
	/// method reassigns it, so those calls reach whichever banner was made last.
	/// </summary>
	private GoogleMobileAdBanner banner1;
	private GoogleMobileAdBanner banner2;
	/// <summary>
	/// Becomes true when an interstitial finishes loading and false once one opens.
	/// </summary>
	private bool IsInterstisialsAdReady;
	
	// Use this for initialization
	void Start () {
		
		SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();

		#region ANDROID INTISIALS
		
		// Init takes the banner unit ID and runs before every other Client call in this method.
		AndroidAdMob.Client.Init(MY_BANNERS_AD_UNIT_ID);
		AndroidAdMob.Client.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);
		AndroidAdMob.Client.SetGender(GoogleGender.Male);
		AndroidAdMob.Client.AddKeyword("game");
		AndroidAdMob.Client.SetBirthday(1989, AndroidMonth.FEBRUARY, 18);
		AndroidAdMob.Client.TagForChildDirectedTreatment (false);
		
		// These two hooks keep IsInterstisialsAdReady in step with the interstitial's load and
		// open events.
		AndroidAdMob.Client.OnInterstitialLoaded += OnInterstisialsLoaded;
		AndroidAdMob.Client.OnInterstitialOpened += OnInterstisialsOpen;
		
		// Rewarded video events are raised by the AndroidAdMobController singleton rather than by
		// Client; both handlers are empty.
		SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.OnRewardedVideoLoaded += HandleOnRewardedVideoLoaded;
		SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.OnRewardedVideoAdClosed += HandleOnRewardedVideoAdClosed;
		
		//handle in-app requests
		
		AndroidAdMob.Client.OnAdInAppRequest += OnInAppRequest;
		
		// Creating the banner here gives banner1 a value, so the Banner methods below have a
		// target once Start has run.
		CreateBannerUpperCneter();
		
		#endregion
		
		
	}
	
	#region Android Connect

	public void ShowLeaderboards(){
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
	}

	public void ShowAchievements(){
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
	}
	#endregion

	#region AD LISTENERS
	//rewarded video AD listener
	void HandleOnRewardedVideoAdClosed()
	{
	}
	
	//rewarded video AD load listener
	void HandleOnRewardedVideoLoaded()
	{
	}
	
	public void StartInterstitialAd () {
		AndroidAdMob.Client.StartInterstitialAd();
	}
	
	//Android interstisials load
	public void LoadInterstitialAd() {
		// Loading only requests the ad; OnInterstisialsLoaded marks it ready for
		// ShowInterstitialAd.
		AndroidAdMob.Client.LoadInterstitialAd();
	}
	
	//Android interstisials show
	public void ShowInterstitialAd() {
		AndroidAdMob.Client.ShowInterstitialAd();
	}
	
	
	public void CreateBannerUpperCneter() {
		banner1 = AndroidAdMob.Client.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER);
	}
	
	public void CreateBannerBottomCenter() {
		banner1 = AndroidAdMob.Client.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
	}

	public void BannerHide(){
		banner1.Hide ();
	}
	
	public void BannerShow(){
		banner1.Show ();
	}

	public void BannerRefresh() {
		banner1.Refresh ();
	}
	
	private void BannerDestrouy() {
		// The banner is destroyed by its id, then the reference is cleared, so a Create method
		// must run before the other Banner calls are used again.
		AndroidAdMob.Client.DestroyBanner (banner1.id);
		banner1 = null;
	}
	//Call back AD FUNCS
	private void OnInterstisialsLoaded() {
		IsInterstisialsAdReady = true;
	}
	
	private void OnInterstisialsOpen() {
		IsInterstisialsAdReady = false;
	}

	private void OnInAppRequest(string productId) {
		// Shows the requested product ID in a popup and then reports the SHOW resolution back to
		// the ad client.
		AN_PoupsProxy.showMessage ("In App Request", "In App Request for product Id: " + productId + " received");
		AndroidAdMob.Client.RecordInAppResolution(GADInAppResolution.SHOW);
	}
	
	public void ShowChartboostInterstitialAd () {

	}
	#endregion
}
