// Splash and loading, home menu, promo codes, rate-me and ads popups, music and sound, plug-in
// services, then the rules they rest on.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : PlayerTest, IDisposable
{
	/// <summary>
	/// Temporary prefs file written by Restart. It stays null in tests that do not restart.
	/// </summary>
	string prefsFile;

	/// <summary>Starts the game again with these saved prefs (key, int or float value pairs).</summary>
	void Restart(params object[] kv)
	{
		// Each pair becomes a tab-separated line: "i" for int values, "f" for any other value. An
		// odd last argument is ignored because of kv.Length / 2.
		prefsFile = Path.GetTempFileName();
		File.WriteAllLines(prefsFile, Enumerable.Range(0, kv.Length / 2).Select(i => (kv[2 * i + 1] is int ? "i\t" : "f\t")
			+ kv[2 * i] + "\t" + Convert.ToString(kv[2 * i + 1], CultureInfo.InvariantCulture)));
		// Restarts the player on the file, so prefs set earlier in the test are replaced.
		Player.Start(prefsFile);
	}

	/// <summary>
	/// HomeTests implements IDisposable again, so xUnit calls this method. It deletes the file and
	/// then runs the base class's error check.
	/// </summary>
	void IDisposable.Dispose()
	{
		if (prefsFile != null) File.Delete(prefsFile);
		Dispose();
	}

	static int Count(string text) { return Engine.log.Count(l => l.Contains(text)); }
	static AudioSource Audio(string name) { return Find<AudioSource>(name); }
	static void OpenRedeem() { Find<HomeManager>("HomeManager").PanelRedeem.SetActive(true); }
	/// <summary>
	/// The log text for the top banner being shown. Tests count it to see how often the banner was
	/// requested.
	/// </summary>
	const string TopBanner = "shown (UpperCenter, BANNER)";

	[Fact]
	public void SplashFadesToHomeAndRaceGoesThroughLoading()
	{
		Do("wait 1");
		Assert.Equal("SceneSplash", Engine.sceneName);
		// One second in, the splash is still fading, with alpha between 0.1 and 1.5.
		Assert.InRange(Find<CanvasGroup>("PanelSplash").alpha, 0.1f, 1.5f);
		Do("wait 2");
		Assert.Equal("SceneHome", Engine.sceneName);
		Do("click HomeManager LoadTrafficRace");
		Assert.Equal("SceneLoadingGameMode", Engine.sceneName);
		Assert.Equal(GameData.MODE_TRAFFIC_RACE, Pref(GameData.PREFS_GAME_MODE));
		// One banner is shown at start and one more when the race is chosen.
		Assert.Equal(2, Count(TopBanner));
		Do("wait 0.02");
		Assert.True(Audio("bgm").isPlaying && Audio("bgm").loop && Audio("bgm").clip.name == "GameintroLoopClip");
		Assert.Equal("SceneGarage", Engine.sceneName);
	}

	[Fact]
	public void HomeMenuSettingsControlsExitCreditsAndUrl()
	{
		Do("wait 3");
		Assert.True(Active("buttonRemAds"));
		Do("click HomeManager ShowSettingsPanel", "slide sfxVolumeSlider 0.5", "click HomeManager SFXVolumeChange",
			"slide bgmVolumeSlider 0.25", "click HomeManager BGMVolumeChange", "click HomeManager SetPlayerControl 2");
		// Both slider values are saved and also applied to the sfx and bgm sources.
		Assert.Equal(new[] { 0.5f, 0.25f, 0.5f, 0.25f }, new[] { PlayerPrefs.GetFloat("PREFS_SFX_VOL"),
			PlayerPrefs.GetFloat("PREFS_BGM_VOL"), Audio("sfx").volume, Audio("bgm").volume });
		Assert.Equal(2, Pref(GameData.PREFS_PLAYER_CONTROL_INF));
		// Control 2 highlights the zero-based button 1 in green and resets button 0 to white.
		Assert.Equal(Color.green, Find<Image>("controlButtons1").color);
		Assert.Equal(Color.white, Find<Image>("controlButtons0").color);
		// Escape on the home panel opens the exit panel.
		Do("click HomeManager CloseSettingsPanel", "key Escape");
		Assert.False(Active("PanelSettings"));
		Assert.True(Active("PanelExit"));
		Do("click HomeManager CancelExit", "click HomeManager OnCreditsButtonClicked");
		Assert.False(Active("PanelExit"));
		float y = Player.Target("CreditsLoop").transform.localPosition.y;
		Do("wait 1");
		// The credits scroll 150 units in one second, checked to one decimal place.
		Assert.Equal(y + 150, Player.Target("CreditsLoop").transform.localPosition.y, 1);
		Do("click HomeManager OnCreditsBackClicked", "click HomeManager OpenGameUrl https://example.com/game");
		Assert.False(Active("PanelCredits"));
		Assert.True(Logged("[url] https://example.com/game"));
		Do("click HomeManager OnExitButtonClicked", "click HomeManager ExitGame");
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void ChallengesOpenOnlyAfterTheFirstRace()
	{
		// Without the first race flag, challenges stay on the home scene.
		Do("wait 3", "click HomeManager LoadChallenges");
		Assert.Equal("SceneHome", Engine.sceneName);
		PlayerPrefs.SetInt("PREFS_FIRST_TIME", 1);
		Do("load SceneHome", "wait 0.02", "click HomeManager LoadChallenges");
		Assert.Equal("SceneLoadingGameMode", Engine.sceneName);
		Assert.Equal(GameData.MODE_CHALLENGES, Pref(GameData.PREFS_GAME_MODE));
	}

	[Fact]
	public void WrongLoginThenPromoCodeAddsCoins()
	{
		Do("wait 3", "click HomeManager OnSplUserClicked", "type ipUserId racer", "type ipPassword 1234", "click HomeManager OnLoginClicked");
		// A wrong login shows the error and does not open the redeem panel.
		Assert.Equal("Invalid UserId/Password!", Find<Text>("textLoginMsg").text);
		Assert.False(Active("PanelRedeem"));
		Do("click HomeManager OnCloseSplUser");
		Assert.False(Active("PanelLogin"));
		OpenRedeem();
		// In slot 2, this code adds 10000 coins and plays the coins clip.
		Do("click PromoManager OpenRedeemPopup 2", "type ipPromoCode BBBBPR201", "click PromoManager RedeemCode");
		Assert.Equal(10000, Pref("PREFS_TOT_COINS"));
		Assert.False(Active("PanelRedeemPopup"));
		Assert.Equal("coinsClip", Audio("sfx").lastOneShot.name);
		Do("click HomeManager OnCloseRedeem", "load SceneHome", "wait 0.02");
		// The total is saved, so a fresh home scene shows 10000.
		Assert.Equal("10000", Find<Text>("labelTotCoins").text);
	}

	[Fact]
	public void PromoCodeCountsOnceAndOnlyInItsSlot()
	{
		Do("wait 3");
		OpenRedeem();
		Do("click PromoManager OpenRedeemPopup 1", "type ipPromoCode BBAAPR101", "click PromoManager RedeemCode",
			"click PromoManager OpenRedeemPopup 1", "click PromoManager RedeemCode");
		Assert.Equal("Invalid PROMOCODE!", Find<Text>("textError").text);
		Do("type ipPromoCode BBBBPR201", "click PromoManager RedeemCode");
		// The total is 5000 after the slot 1 code. The slot 2 code entered here adds nothing.
		Assert.Equal(5000, Pref("PREFS_TOT_COINS"));
		Do("type ipPromoCode BBSAQP102", "click PromoManager RedeemCode");
		Assert.Equal(10000, Pref("PREFS_TOT_COINS"));
		Do("load SceneHome"); // claims are kept on the next visit
		OpenRedeem();
		Do("click PromoManager OpenRedeemPopup 1", "type ipPromoCode BBAAPR101", "click PromoManager RedeemCode");
		// The claim is remembered after the reload, so the code adds nothing a second time.
		Assert.Equal(10000, Pref("PREFS_TOT_COINS"));
	}

	[Fact]
	public void RatePanelOpensOnThirdVisitAndRateNowRates()
	{
		Do("wait 3");
		// With two visits saved, this load counts as the third, and seed 0 sets which popup is
		// drawn.
		PlayerPrefs.SetInt(GameData.PREFS_PLAYED_CNT, 2);
		UnityEngine.Random.InitState(0);
		Do("load SceneHome", "wait 1.4");
		// The prompt appears only after 1.4 s and before 1.6 s of the visit.
		Assert.False(Active("PanelRate"));
		// While the rate panel is open, Escape does not open the exit panel.
		Do("wait 0.2", "key Escape");
		Assert.True(Active("PanelRate"));
		Assert.False(Active("PanelAds") || Active("PanelExit"));
		Do("click RateMeManager RateNowButtonClicked");
		Assert.True(Logged("[url] " + GameData.androidRatingURL));
		Assert.Equal(1, Pref(GameData.PREFS_IS_RATED));
		Assert.False(Active("PanelRate"));
	}

	[Theory]
	// visits before, rated, seed (its first Range(0, 10) in brackets), daily bonus open; then rate and ads shown
	[InlineData(1, 0, 0, false, false, false)] // [7] second visit: nothing
	[InlineData(2, 1, 0, false, false, false)] // rated: nothing
	[InlineData(2, 0, 4, false, false, true)]  // [8] third visit: ads instead of the prompt
	[InlineData(3, 0, 1, false, true, true)]   // [2] fourth visit: both
	[InlineData(3, 0, 0, false, true, false)]  // [7] fourth visit: prompt only
	[InlineData(2, 0, 0, true, false, false)]  // the daily bonus panel holds the prompt back
	public void RateMeBranches(int played, int rated, int seed, bool dailyBonus, bool rate, bool ads)
	{
		Do("wait 3");
		PlayerPrefs.SetInt(GameData.PREFS_PLAYED_CNT, played);
		PlayerPrefs.SetInt(GameData.PREFS_IS_RATED, rated);
		UnityEngine.Random.InitState(seed);
		Do("load SceneHome");
		// The daily bonus panel's state is set straight after the load, before the prompt's delay
		// ends.
		Find<RateMeManager>("RateMeManager").PanelDailyBonus.SetActive(dailyBonus);
		Do("wait 1.6");
		Assert.Equal(rate, Active("PanelRate"));
		Assert.Equal(ads, Active("PanelAds"));
		if (!rate) return;
		// Later is used when ads are also shown, and Feedback otherwise. Neither marks the game as
		// rated.
		Do("click RateMeManager " + (ads ? "LaterButtonClicked" : "FeedbackButtonClicked"));
		Assert.False(Active("PanelRate"));
		Assert.Equal(0, Pref(GameData.PREFS_IS_RATED));
	}

	[Fact]
	public void IntroOnceThenLoopAndEffectsAtSavedVolume()
	{
		Restart("PREFS_BGM_VOL", 0.6f, "PREFS_SFX_VOL", 0.4f);
		AudioSource bgm = Audio("bgm");
		// With saved volumes, the first clip plays once at the saved bgm volume.
		Assert.True(bgm.isPlaying && !bgm.loop && bgm.clip.name == "GameintroClip" && bgm.volume == 0.6f);
		// The intro clip lasts between 14.9 and 15.1 s, after which the looping clip replaces it.
		Do("wait 14.9");
		Assert.Equal("GameintroClip", bgm.clip.name);
		Do("wait 0.2");
		Assert.True(bgm.isPlaying && bgm.loop && bgm.clip.name == "GameintroLoopClip");
		Do("click HomeManager ShowSettingsPanel", "click vfx PlayGenPowerup");
		// Both effect sources use the saved sfx volume of 0.4.
		Assert.True(Audio("sfx").isPlaying && Audio("sfx").clip.name == "buttonClip" && Audio("sfx").volume == 0.4f);
		Assert.True(Audio("vfx").isPlaying && Audio("vfx").clip.name == "genPowerUpClip" && Audio("vfx").volume == 0.4f);
	}

	[Fact]
	public void MusicAndSoundOffPlayNothing()
	{
		Restart(GameData.PREFS_MUSIC_STATE, 0, GameData.PREFS_SOUND_STATE, 0);
		// Sixteen seconds covers the intro's end, so even the loop clip must stay silent.
		Do("wait 16", "click HomeManager ShowSettingsPanel", "click vfx PlayButton", "click sfx PlayCoinsSound", "click vfx PlayCoinsSound");
		Assert.Equal("SceneHome", Engine.sceneName);
		foreach (string a in new[] { "bgm", "sfx", "vfx" })
			Assert.False(Audio(a).isPlaying || Audio(a).lastOneShot != null, a);
	}

	[Fact]
	public void PluginStartServicesAndUnpaidPurchase()
	{
		Do("wait 0.02");
		Assert.True(Logged("[AdMob] Initialised (banner unit YOUR_BANNER_AD_UNIT_ID)"));
		Assert.Equal(1, Count(TopBanner));
		// The two notifications are scheduled 4 hours and 1 day ahead.
		Assert.True(Logged("scheduled in 14400 s: Let's Race!") && Logged("scheduled in 86400 s: Daily Bonus!"));
		Do("wait 3");
		Assert.True(Logged("Inventory refresh done") && Logged("hidden"));
		// No in-app purchase keys are saved until something is bought.
		Assert.DoesNotContain(PlayerPrefs.All, p => p.Key.StartsWith("PREFS_IAP"));
		Do("click plug BannerShow", "click plug StartInterstitialAd", "click HomeManager ShowLeaderboardButtonClicked",
			"click HomeManager ShowAchievementsButtonClicked", "click plug SubmitAchievement ach_first_race");
		Assert.Equal(2, Count(TopBanner));
		Assert.True(Logged("[AdMob] Interstitial shown") && Logged("Leaderboards shown") && Logged("Achievements shown"));
		Assert.Contains("ach_first_race", GooglePlayManager.Instance.UnlockedAchievements);
		MyPluginManager.instance.SubmitLeaderboardScore("lb_top", 1234);
		// The plug-in stores the submitted score by board id.
		Assert.Equal(1234, GooglePlayManager.Instance.SubmittedScores["lb_top"]);
		Do("click HomeManager PurchaseItem iap_smr_50coins");
		Assert.True(Logged("Purchase of iap_smr_50coins not completed"));
		Assert.Equal(0, Pref("PREFS_TOT_REWARDCOINS") + Pref(GameData.PREFS_IAP_REMADS));
		// PluginController on the home screen: its own banner, and the in-app request popup.
		Assert.True(Logged("unit ca-app-pub-0000000000000000/0000000000") && Logged("SMART_BANNER"));
		// Simulates the ad network asking for an in-app purchase.
		AndroidAdMob.Client.OnAdInAppRequest("iap_smr_200coins");
		Assert.True(Logged("Id: iap_smr_200coins received") && Logged("resolution: SHOW"));
	}

	[Fact]
	public void RemovedAdsShowNoBannerNoInterstitialNoButton()
	{
		// With the remove-ads flag saved, no banner is shown and the remove-ads button is hidden.
		Restart(GameData.PREFS_IAP_REMADS, 1);
		Do("wait 3", "click plug BannerShow", "click plug StartInterstitialAd");
		Assert.Equal(0, Count(TopBanner));
		Assert.False(Logged("Interstitial shown"));
		Assert.True(Active("PanelHome") && !Active("buttonRemAds"));
	}
}
