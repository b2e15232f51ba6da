/*
 * Connects the game to Android AdMob, Unity Ads, Google Play billing, native package checks, local
 * notifications and Google Play games services through one object that persists across scenes.
 * Awake keeps a single instance and loads the remove-ads flags from PlayerPrefs. Start then
 * connects the services, subscribes callbacks and creates a banner only when neither flag is set.
 * Ad methods reread those flags before acting, so a purchase made during play stops ads at once.
 * Billing callbacks restore earlier purchases or apply new ones by writing PlayerPrefs flags and
 * totals, and they reach game scenes only through objects found by the "GarageM" and "GameM" tags.
 */
using UnityEngine;
using System;
using SA.Common.Models;
using UnityEngine.Advertisements;

/// <summary>
/// Other scripts reach this component through the static instance. Reward and purchase results are
/// pushed into GarageManager or InfRacer_GameManager rather than returned to the caller.
/// </summary>
public class MyPluginManager : MonoBehaviour {

    //Change real banner unit ads here
    private const string MY_BANNERS_AD_UNIT_ID = "YOUR_BANNER_AD_UNIT_ID";

    //Change real interstisial unit ads here
    private const string MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    

    /// <summary>
    /// Set by the first Awake to run and null until then, so callers need a scene with this
    /// component to have loaded first.
    /// </summary>
    public static MyPluginManager instance;

    /// <summary>
    /// Only banner1 is assigned in this class. Each Create call overwrites it, so Hide, Show,
    /// Refresh and BannerDestrouy act on the most recently created banner only.
    /// </summary>
    private GoogleMobileAdBanner banner1, banner2;

    /// <summary>
    /// True between an interstitial load event and the next open event.
    /// </summary>
    private bool IsInterstisialsAdReady;

    /// <summary>
    /// Values come from PlayerPrefs. Banners and interstitials are shown only while both are 0.
    /// </summary>
    private int isRemAdsPurchased = 0, isOldPkgPurchased = 0;

    #region Unity Ads
    /// <summary>
    /// Passed to Advertisement.Initialize in Awake, and only on platforms where Unity Ads reports
    /// support.
    /// </summary>
    private string gameId = "YOUR_UNITY_ADS_GAME_ID";
    #endregion

    #region Native Ads Init
    /// <summary>
    /// One-based index into GameData.appBundleIds for the package check in progress. A value of -1
    /// means no check has been started.
    /// </summary>
    private int currentAppId = -1;
    #endregion

    void Awake()
    {
        // The first instance claims the static slot. A later copy destroys its own GameObject and
        // returns, so it never initializes Unity Ads or reads the flags a second time.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        
        // Keeps the surviving instance, and the event subscriptions made in Start, alive across
        // scene loads.
        DontDestroyOnLoad(this);

        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(gameId);
        }
        
        //reset app id
        currentAppId = -1;

        //Remove ads check
        isRemAdsPurchased = PlayerPrefs.GetInt(GameData.PREFS_IAP_REMADS, 0);
        // Cached here so Start can decide whether to create the first banner. Most ad methods read
        // them again before use.
        isOldPkgPurchased = PlayerPrefs.GetInt(GameData.PREFS_IS_PURCHASEDONEONCE, 0);
    }

    void Start () {

        GooglePlayConnection.Instance.Connect();

        //ad mob init
        AndroidAdMob.Client.Init(MY_BANNERS_AD_UNIT_ID);

        // Unit IDs and targeting are set right after Init, before any interstitial load is
        // requested through LoadInterstitialAd.
        AndroidAdMob.Client.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);
        AndroidAdMob.Client.SetGender(GoogleGender.Male);
        AndroidAdMob.Client.AddKeyword("game");
        AndroidAdMob.Client.SetBirthday(1989, AndroidMonth.February, 18);
        AndroidAdMob.Client.TagForChildDirectedTreatment(false);

        AndroidAdMob.Client.OnInterstitialLoaded += OnInterstisialsLoaded;
        AndroidAdMob.Client.OnInterstitialOpened += OnInterstisialsOpen;     
        
        AndroidAdMobController.Instance.OnRewardedVideoLoaded += HandleOnRewardedVideoLoaded;
        AndroidAdMobController.Instance.OnRewardedVideoAdClosed += HandleOnRewardedVideoAdClosed;

        //IAP Init

        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        // Both billing handlers are attached before Client.Connect, so the setup result and any
        // purchase result have a listener when they are raised.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
        
        AndroidInAppPurchaseManager.Client.Connect();

        //create banner;
        if (isRemAdsPurchased == 0 && isOldPkgPurchased == 0)
        {
            // Uses the flags cached in Awake. With either flag set, no banner is created and
            // banner1 stays null, which BannerHide and BannerShow check for.
            CreateBannerUpperCneter();
        }

        //schedule local notifications
        AndroidNotificationManager.Instance.ScheduleLocalNotification("Let's Race!", "Come on Bravo! Your Machine is waiting...", 60 * 60 * 4);
        // Both notifications are scheduled on every Start, with delays computed as 60*60*4 = 14400
        // and 60*60*24 = 86400.
        AndroidNotificationManager.Instance.ScheduleLocalNotification("Daily Bonus!", "Did you collect your daily bonus?", 60 * 60 * 24);
        
    }
    #region AdMob Interstitial

    //Interstitial Ads
    public void StartInterstitialAd()
    {
        // Rereading PlayerPrefs here, and in the load, show and BannerShow methods, lets a
        // purchase that set PREFS_IAP_REMADS earlier in the session suppress ads without a
        // restart.
        isRemAdsPurchased = PlayerPrefs.GetInt(GameData.PREFS_IAP_REMADS, 0);
        isOldPkgPurchased = PlayerPrefs.GetInt(GameData.PREFS_IS_PURCHASEDONEONCE, 0);

        if (isRemAdsPurchased == 0 && isOldPkgPurchased == 0)
        {
            AndroidAdMob.Client.StartInterstitialAd();
        }            

    }
    public void LoadInterstitialAd()
    {
        isRemAdsPurchased = PlayerPrefs.GetInt(GameData.PREFS_IAP_REMADS, 0);
        isOldPkgPurchased = PlayerPrefs.GetInt(GameData.PREFS_IS_PURCHASEDONEONCE, 0);

        if (isRemAdsPurchased == 0 && isOldPkgPurchased == 0)
        {
            AndroidAdMob.Client.LoadInterstitialAd();
        }
    }
    public void ShowInterstitialAd()
    {
        isRemAdsPurchased = PlayerPrefs.GetInt(GameData.PREFS_IAP_REMADS, 0);
        isOldPkgPurchased = PlayerPrefs.GetInt(GameData.PREFS_IS_PURCHASEDONEONCE, 0);

        if (isRemAdsPurchased == 0 && isOldPkgPurchased == 0)
        {
            AndroidAdMob.Client.ShowInterstitialAd();
        }
    }
    #endregion
    #region AdMob Banner
    //Create/Load banner
    public void CreateBannerUpperCneter()
    {
        // Reassigns banner1, so a banner created earlier is no longer referenced here and
        // BannerDestrouy can only remove the newest one.
        banner1 = AndroidAdMob.Client.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.BANNER);
    }
    public void CreateBannerBottomCenter()
    {
        banner1 = AndroidAdMob.Client.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);
    }

    //Hide banner
    public void BannerHide()
    {
        // Uses the cached flags rather than rereading PlayerPrefs. They are refreshed by Awake,
        // the three interstitial methods and BannerShow.
        if (banner1 != null && isRemAdsPurchased == 0 && isOldPkgPurchased == 0)
        {
            banner1.Hide();
        }
    }

    public void BannerShow()
    {
        //Remove ads check
        isRemAdsPurchased = PlayerPrefs.GetInt(GameData.PREFS_IAP_REMADS, 0);
        isOldPkgPurchased = PlayerPrefs.GetInt(GameData.PREFS_IS_PURCHASEDONEONCE, 0);

        // Needs both flags at 0 and an existing banner. After a remove-ads purchase, the banner is
        // left in whatever state it already had.
        if (banner1 != null && isRemAdsPurchased == 0 && isOldPkgPurchased == 0)
        {
            banner1.Show();
        }
    }
    public void BannerRefresh()
    {
        // Requires banner1 to have been created by one of the Create methods.
        banner1.Refresh();
    }
    void BannerDestrouy()
    {
        AndroidAdMob.Client.DestroyBanner(banner1.id);
        // Nulling the field makes BannerHide and BannerShow skip the removed banner.
        banner1 = null;
    }
    /// <summary>
    /// Raised by the AdMob client when an interstitial finishes loading. Paired with
    /// OnInterstisialsOpen to track readiness.
    /// </summary>
    void OnInterstisialsLoaded()
    {
        IsInterstisialsAdReady = true;
    }

    void OnInterstisialsOpen()
    {
        IsInterstisialsAdReady = false;
    }
    #endregion

    #region AdMob RewardedVideoAds

    void HandleOnRewardedVideoAdClosed()
    {
    }

    void HandleOnRewardedVideoLoaded()
    {
    }

    #endregion

    #region Unity SDK Interstitial Ads
    
    public void ShowChartboostInterstitialAd()
    {

    }
    #endregion

    #region Video ad
    /// <summary>
    /// Starts a Unity Ads video whose outcome goes to HandleShowResultToContinue. ShowUnityVideoAd
    /// and ShowUnityRewardAd follow the same pattern with different callbacks.
    /// </summary>
    public void ToContinueVideoAd()
    {
        Advertisement.Show(new ShowOptions { resultCallback = HandleShowResultToContinue });
    }
    private void HandleShowResultToContinue(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // Only a finished view grants the continue; skipped and failed views just log.
                // This needs an object tagged "GameM" with InfRacer_GameManager loaded when the
                // callback runs.
                GameObject.FindGameObjectWithTag("GameM").GetComponent<InfRacer_GameManager>().OnWatchVideoSuccessful();
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                break;
        }
    }
    public void ShowUnityVideoAd()
    {
        Advertisement.Show(new ShowOptions { resultCallback = HandleShowResult });
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // A finished view calls DoubleCoinsEarned. Like the continue reward, it depends on
                // the "GameM" tagged object being present.
                GameObject.FindGameObjectWithTag("GameM").GetComponent<InfRacer_GameManager>().DoubleCoinsEarned();
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                break;
        }
    }

    public void ShowUnityRewardAd()
    {
        Advertisement.Show(new ShowOptions { resultCallback = HandleRewardShowResult });
    }

    private void HandleRewardShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // Grants 1000 through the garage manager, so an object tagged "GarageM" must be
                // loaded when the view finishes.
                GameObject.FindGameObjectWithTag("GarageM").GetComponent<GarageManager>().UpdateCoins(1000);
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                break;
        }
    }

    /// <summary>
    /// Returns exactly what Advertisement.IsReady() reports. Callers can check it before the Show
    /// methods above.
    /// </summary>
    public bool IsUnityAdReady()
    {
        if (Advertisement.IsReady() == true)
        {           
            return true;            
        }
        return false;
    }

    #endregion    
    #region Native Android Code Determination
    /// <summary>
    /// appId is one-based: appId 1 checks GameData.appBundleIds[0] and appId 3 checks index 2, so
    /// it must lie between 1 and the array length.
    /// </summary>
    public void CheckAppInstalation(int appId)
    {
        // Stored because the result callback does not carry the id. If a second check starts
        // before the first result arrives, that result is attributed to the later id.
        currentAppId = appId;
        // Removing before adding leaves exactly one subscription, even when this is called
        // repeatedly or an earlier result never arrived.
        AndroidNativeUtility.OnPackageCheckResult -= OnPackageCheckResult;
        AndroidNativeUtility.OnPackageCheckResult += OnPackageCheckResult;
        SA.Common.Pattern.Singleton<AndroidNativeUtility>.Instance.CheckIsPackageInstalled(GameData.appBundleIds[currentAppId-1]);
    }

    /// <summary>
    /// A succeeded result grants 10000 coins and disables that app's button. Otherwise the Play
    /// Store page for the same bundle id is opened.
    /// </summary>
    void OnPackageCheckResult(AN_PackageCheckResult res)
    {
        if (res.IsSucceeded)
        {            
            GameObject.FindGameObjectWithTag("GarageM").GetComponent<GarageManager>().UpdateCoins(10000);
            //Update current app button
            GameObject.FindGameObjectWithTag("GarageM").GetComponent<GarageManager>().DisableAppButton(currentAppId);
          
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + GameData.appBundleIds[currentAppId - 1]);
        }

        // Unsubscribes after each result, so one result is handled per CheckAppInstalation call.
        AndroidNativeUtility.OnPackageCheckResult -= OnPackageCheckResult;

    }
    
    #endregion

    #region IAP Version of 1.1
    // IAB/IAP

    private static void OnBillingConnected(BillingResult result)
    {
        // Removes itself first, so a later setup result is not handled again by this method.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        
        if (result.IsSuccess) {
            // Product details are requested only after a successful setup. The response is logged
            // whether or not setup succeeded.
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
        }

        Debug.Log("Connection Responce: " + result.Response.ToString() + " " + result.Message);
    }



    private static void OnRetrieveProductsFinised(BillingResult result)
    {
        // Like OnBillingConnected, this handler unsubscribes on its first result.
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;


        // Restores purchases already owned. For each SKU, a grant is made only when its
        // PlayerPrefs flag is still 0 and the inventory shows it purchased; the flag is then set
        // to 1, so a relaunch never grants the same item twice.
        if (result.IsSuccess) {
            // Here we don't want to update any UI component because of the restore button,
            // we will use this function to populate old player's inventory.

            //500000 cash
            if (PlayerPrefs.GetInt(GameData.PREFS_IAP_500k_CASH, 0) == 0)
            {
                // Each restored item also sets PREFS_IAP_REMADS to 1, so any one of them removes
                // ads from the next ad call on.
                if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("iap_smr_5lcash"))
                {
                    PlayerPrefs.SetInt(GameData.PREFS_IAP_500k_CASH, 1);
                    PlayerPrefs.SetInt(GameData.PREFS_IAP_REMADS, 1);

                    //+500k credits
                    UpdateCash(500000);
                }
            }

            if (PlayerPrefs.GetInt(GameData.PREFS_IAP_50_COINS, 0) == 0)
            {
                if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("iap_smr_50coins"))
                {
                    PlayerPrefs.SetInt(GameData.PREFS_IAP_50_COINS, 1);
                    PlayerPrefs.SetInt(GameData.PREFS_IAP_REMADS, 1);

                    //+50 coin rewards
                    UpdateRewardCoins(50);
                }
            }

            if (PlayerPrefs.GetInt(GameData.PREFS_IAP_200_COINS, 0) == 0)
            {
                if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("iap_smr_200coins"))
                {
                    PlayerPrefs.SetInt(GameData.PREFS_IAP_200_COINS, 1);
                    PlayerPrefs.SetInt(GameData.PREFS_IAP_REMADS, 1);

                    //+200 coin rewards
                    UpdateRewardCoins(200);
                }
            }

            if (PlayerPrefs.GetInt(GameData.PREFS_IAP_500_COINS, 0) == 0)
            {
                if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("iap_smr_500coins"))
                {
                    PlayerPrefs.SetInt(GameData.PREFS_IAP_500_COINS, 1);
                    PlayerPrefs.SetInt(GameData.PREFS_IAP_REMADS, 1);

                    //+500 coin rewards
                    UpdateRewardCoins(500);
                }
            }

            if (PlayerPrefs.GetInt(GameData.PREFS_IAP_UNLOCKALLVEHS, 0) == 0)
            {
                // No totals change for this item; only its own flag and the remove-ads flag are
                // written.
                if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("iap_smr_unlockall_vehs"))
                {
                    PlayerPrefs.SetInt(GameData.PREFS_IAP_UNLOCKALLVEHS, 1);
                    PlayerPrefs.SetInt(GameData.PREFS_IAP_REMADS, 1);
                }
            }

            if (PlayerPrefs.GetInt(GameData.PREFS_IAP_STARTERPACK, 0) == 0)
            {
                if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("iap_smr_starterpack"))
                {
                    PlayerPrefs.SetInt(GameData.PREFS_IAP_STARTERPACK, 1);
                    PlayerPrefs.SetInt(GameData.PREFS_IAP_REMADS, 1);

                    //+250+300000
                    UpdateRewardCoins(250);
                    // The starter pack adds to both totals: with 40 reward coins and 1000 cash
                    // stored, they become 290 and 301000.
                    UpdateCash(300000);
                }
            }

            // Logs each product the inventory returned; the loop changes no state.
            foreach (GoogleProductTemplate template in AndroidInAppPurchaseManager.Client.Inventory.Products) {
                Debug.Log(template.Title);
                Debug.Log(template.OriginalJson);
                Debug.Log(template.LocalizedPrice);
                Debug.Log(template.PriceCurrencyCode);
                Debug.Log(template.IsOpen);
            }
        }

        Debug.Log("Connection Response: " + result.Response.ToString() + " " + result.Message);
    }


    /// <summary>
    /// Only successful purchases are applied, while every result is logged.
    /// </summary>
    private static void OnProductPurchased(BillingResult result)
    {
        if (result.IsSuccess) {
            
            OnProcessingPurchasedProduct(result.Purchase);
            

        }

        Debug.Log("Purchased Responce: " + result.Response.ToString() + " " + result.Message);
    }


    //--------------------------------------
    // Private Methods
    //--------------------------------------

    private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
    {
        // Each lookup returns null when no object with that tag is loaded. The garage manager is
        // preferred when present, and if neither exists only the PlayerPrefs flags are written.
        GameObject garageM = GameObject.FindGameObjectWithTag("GarageM");
        GameObject gameM = GameObject.FindGameObjectWithTag("GameM");

        // SKU comparisons are exact and case-sensitive. An SKU that matches no branch is ignored
        // and leaves PlayerPrefs unchanged.
        if (purchase.SKU.Equals("iap_smr_5lcash"))
        {
            PlayerPrefs.SetInt(GameData.PREFS_IAP_500k_CASH, 1);
            PlayerPrefs.SetInt(GameData.PREFS_IAP_REMADS, 1);
            // This SKU has no "GameM" branch, so the 500000 credit reaches the player only through
            // the garage manager; elsewhere just the flags are set.
            if (garageM)
            {
                garageM.GetComponent<GarageManager>().HideBannerAds();
                garageM.GetComponent<GarageManager>().CheckPurchasedItems();
                //+500k credits
                garageM.GetComponent<GarageManager>().UpdateCoins(500000);
            }
        }
        else if (purchase.SKU.Equals("iap_smr_50coins"))
        {
            PlayerPrefs.SetInt(GameData.PREFS_IAP_50_COINS, 1);
            PlayerPrefs.SetInt(GameData.PREFS_IAP_REMADS, 1);
            if (garageM)
            {
                garageM.GetComponent<GarageManager>().HideBannerAds();
                garageM.GetComponent<GarageManager>().CheckPurchasedItems();           
                garageM.GetComponent<GarageManager>().UpdateRewardCoins(50);
            }
            else if(gameM) {
                gameM.GetComponent<InfRacer_GameManager>().HideBannerAds();
                gameM.GetComponent<InfRacer_GameManager>().CheckPurchasedItems();
                gameM.GetComponent<InfRacer_GameManager>().UpdateRewardCoins(50);
            }
        }
        else if (purchase.SKU.Equals("iap_smr_200coins"))
        {
            PlayerPrefs.SetInt(GameData.PREFS_IAP_200_COINS, 1);
            PlayerPrefs.SetInt(GameData.PREFS_IAP_REMADS, 1);
            if (garageM)
            {
                garageM.GetComponent<GarageManager>().HideBannerAds();
                garageM.GetComponent<GarageManager>().CheckPurchasedItems();
                garageM.GetComponent<GarageManager>().UpdateRewardCoins(200);
            }
            else if (gameM)
            {
                gameM.GetComponent<InfRacer_GameManager>().HideBannerAds();
                gameM.GetComponent<InfRacer_GameManager>().CheckPurchasedItems();
                gameM.GetComponent<InfRacer_GameManager>().UpdateRewardCoins(200);
            }
        }
        else if (purchase.SKU.Equals("iap_smr_500coins"))
        {
            PlayerPrefs.SetInt(GameData.PREFS_IAP_500_COINS, 1);
            PlayerPrefs.SetInt(GameData.PREFS_IAP_REMADS, 1);
            if (garageM)
            {
                garageM.GetComponent<GarageManager>().HideBannerAds();
                garageM.GetComponent<GarageManager>().CheckPurchasedItems();
                garageM.GetComponent<GarageManager>().UpdateRewardCoins(500);
            }
            else if (gameM)
            {
                gameM.GetComponent<InfRacer_GameManager>().HideBannerAds();
                gameM.GetComponent<InfRacer_GameManager>().CheckPurchasedItems();
                gameM.GetComponent<InfRacer_GameManager>().UpdateRewardCoins(500);
            }
        }
        else if (purchase.SKU.Equals("iap_smr_unlockall_vehs"))
        {
            PlayerPrefs.SetInt(GameData.PREFS_IAP_UNLOCKALLVEHS, 1);
            PlayerPrefs.SetInt(GameData.PREFS_IAP_REMADS, 1);
            if (garageM)
            {
                garageM.GetComponent<GarageManager>().HideBannerAds();
                garageM.GetComponent<GarageManager>().CheckPurchasedItems();
                // The unlock and starter pack grants go through GarageManager methods. In the game
                // scene, only the banner and purchased-item checks run.
                garageM.GetComponent<GarageManager>().UnlockAllVehs();
            }
            else if (gameM)
            {
                gameM.GetComponent<InfRacer_GameManager>().HideBannerAds();
                gameM.GetComponent<InfRacer_GameManager>().CheckPurchasedItems();               
            }
        }
        else if (purchase.SKU.Equals("iap_smr_starterpack"))
        {
            PlayerPrefs.SetInt(GameData.PREFS_IAP_STARTERPACK, 1);
            PlayerPrefs.SetInt(GameData.PREFS_IAP_REMADS, 1);
            if (garageM)
            {
                garageM.GetComponent<GarageManager>().HideBannerAds();
                garageM.GetComponent<GarageManager>().CheckPurchasedItems();
                garageM.GetComponent<GarageManager>().UnlockStarterPack();
            }
            else if (gameM)
            {
                gameM.GetComponent<InfRacer_GameManager>().HideBannerAds();
                gameM.GetComponent<InfRacer_GameManager>().CheckPurchasedItems();                
            }
        }
    }

    //Update purchase bought items
    //for in app purchase...
    public void InAppPurchaseItem(string sku) {
        // Starts the billing flow. The result arrives later through OnProductPurchased, not as a
        // return value.
        AndroidInAppPurchaseManager.Client.Purchase(sku);
    }
    // Update cash amount
    public static void UpdateCash(int cash)
    {
        // Reads a missing key as 0 and writes back the sum: with 1200 stored, UpdateCash(500000)
        // stores 501200. A negative amount lowers the total.
        int _totalCoins = PlayerPrefs.GetInt("PREFS_TOT_COINS", 0);

        _totalCoins = _totalCoins + cash;

        PlayerPrefs.SetInt("PREFS_TOT_COINS", _totalCoins);
    }

    /// <summary>
    /// Same read-add-write as UpdateCash, but on "PREFS_TOT_REWARDCOINS". With 0 stored, restoring
    /// the 50, 200 and 500 packs leaves 750.
    /// </summary>
    public static void UpdateRewardCoins(int coins)
    {
        int _totalCoins = 0;

        _totalCoins = PlayerPrefs.GetInt("PREFS_TOT_REWARDCOINS", 0);

        _totalCoins = _totalCoins + coins;

        PlayerPrefs.SetInt("PREFS_TOT_REWARDCOINS", _totalCoins);
    }
    #endregion

    #region Game Leaderboard/Achievement

    // Leaderboard and achievements methods
    public void ShowLeaderboards() {
        // Each Google Play games call below runs only while the connection started in Start
        // reports STATE_CONNECTED; otherwise it returns without acting or reporting an error.
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
            GooglePlayManager.Instance.ShowLeaderBoardsUI();
        }
    }

    public void ShowAchievements() {
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
            GooglePlayManager.Instance.ShowAchievementsUI();
        }
    }

    /// <summary>
    /// lbId and achId are passed unchanged to GooglePlayManager, so they must be IDs that service
    /// recognizes.
    /// </summary>
    public void SubmitLeaderboardScore(string lbId, long score) {
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
            GooglePlayManager.Instance.SubmitScoreById(lbId, score);
        }
    }

    public void SubmitAchievement(string achId) {
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
            GooglePlayManager.Instance.UnlockAchievementById(achId);
        }
    }
    #endregion
}
