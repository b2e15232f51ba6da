// The garage and the challenges menu, played through the console player's scenes.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : PlayerTest
{
	/// <summary>
	/// Reads the running coin total from PREFS_TOT_COINS, the same key the tests overwrite directly
	/// to set up low or high balances.
	/// </summary>
	static int Coins { get { return PlayerPrefs.GetInt("PREFS_TOT_COINS"); } }
	static int[] Ints(string key) { return PlayerPrefsX.GetIntArray(key); }
	/// <summary>
	/// Takes a snapshot of every saved pref as "key=value" pairs joined by ";". Tests compare two
	/// snapshots to show that a refused or repeated purchase wrote nothing at all.
	/// </summary>
	static string Prefs() { return string.Join(";", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)); }
	/// <summary>The texts of the labels, joined by "|".</summary>
	static string Texts(params string[] names) { return string.Join("|", names.Select(n => Find<Text>(n).text)); }
	/// <summary>
	/// Joins mixed values with "|" so that several ints and strings can be checked in one
	/// assertion, e.g. Vals(10000, 2) gives "10000|2".
	/// </summary>
	static string Vals(params object[] values) { return string.Join("|", values); }
	/// <summary>
	/// Turns a saved bool array into a digit string, index 0 first. For example, {false, true,
	/// false, false, false} becomes "01000", which means only the second entry is set.
	/// </summary>
	static string Bits(string key) { return string.Concat(PlayerPrefsX.GetBoolArray(key).Select(b => b ? 1 : 0)); }
	/// <summary>Clicks GarageM's methods in order.</summary>
	static void G(params string[] calls) { Do(calls.Select(c => "click GarageM " + c).ToArray()); }
	/// <summary>Asserts the objects are active, or inactive when written "!name".</summary>
	static void Shown(params string[] names) { foreach (string n in names) Assert.True(Active(n.TrimStart('!')) == !n.StartsWith("!"), n); }

	/// <summary>Into the garage from the splash, the intro done (25000 coins), with extra coins.</summary>
	static void Garage(int extra = 0)
	{
		// The short wait lets the scene's start code run before the intro panel's OK handler is
		// called.
		Do("load SceneGarage", "wait 0.1", "click PanelTruckManager OnIntroOkClicked");
		// UpdateCoins adds to the total rather than replacing it, so Garage(100000) leaves 125000
		// coins.
		if (extra > 0) G("UpdateCoins " + extra);
	}

	[Fact]
	public void FirstEntryIntroCoinsScoresAndName()
	{
		// The timer hi-score is saved before the first load so that the store panel can later show
		// it as "BEST:321".
		PlayerPrefs.SetInt("PREFS_PLAYER_HISCORE_TIMER", 321);
		Do("load SceneGarage");
		Shown("PanelTruckManager");
		// The first load fills the default vehicle power array and the challenge unlock flags.
		// These checks run before the intro is dismissed.
		Assert.Equal(new float[] { 8, 8, 9, 10, 11 }, PlayerPrefsX.GetFloatArray("PREFS_VEH_POWER"));
		Assert.Equal("1110", Bits("PREFS_CHALLENGES_UNLOCKEDSTATUS"));
		// Typing in the name field saves the name to PREFS_PLAYER_NAME straight away, with no
		// confirm step.
		Do("type inpName Ann");
		Assert.Equal("Ann", PlayerPrefs.GetString("PREFS_PLAYER_NAME"));
		// the intro shows until its OK is clicked, which works right after the load
		Do("load SceneGarage", "click PanelTruckManager OnIntroOkClicked");
		Shown("!PanelTruckManager");
		Assert.Equal("25000|10|Ann", Texts("labelTotCoins0", "labelTotGoldCoins", "labelPlayerName"));
		// On a third load the intro panel stays hidden, and the coins and name persist.
		Do("load SceneGarage", "wait 0.1");
		Shown("!PanelTruckManager");
		Assert.Equal("25000|Ann", Texts("labelTotCoins0", "labelPlayerName"));
		G("OnGarageNextClicked", "OnStoreButtonClicked");
		Assert.Equal("BEST:321|25000", Texts("labelHiScoreTimer", "labelTotCoins"));
	}

	[Fact]
	public void BrowseBikesAndUnlockOne()
	{
		Garage();
		// The bike shown on entry is locked: its unlock button is visible and the garage's Next
		// button is hidden.
		Shown("VehUnlockButton", "!NextButton");
		Do("release NextVehicleButton");
		Assert.Equal("SPORT 250|15000|45|5% EXTRA CASH", Texts("vehName", "vehPrice", "curSpeed", "labelExtraCashPercent"));
		// The second Prev wraps backwards past the entry bike to the last one, HYPER 1300.
		Do("release PrevVehicleButton", "release PrevVehicleButton");
		Assert.Equal("HYPER 1300|65|+2", Texts("vehName", "curHandling", "labelExtraLives"));
		// The two Next presses step back through the entry bike to SPORT 250, the bike that the
		// unlock then buys.
		Do("release NextVehicleButton", "release NextVehicleButton", "click GarageM ShowUnlockVehiclePopup");
		Assert.Contains("15000 coins", Texts("labelUnlockAmt"));
		Do("release UnlockVehYesButton");
		// 25000 − 15000 for SPORT 250 leaves 10000 coins, and that bike (id 2) becomes the current
		// one.
		Assert.Equal("10000|2", Vals(Coins, Pref("PREFS_CUR_VEHID")));
		// Only index 1 (bike id 2) is unlocked. The entry bike stays locked.
		Assert.Equal("01000", Bits("PREFS_VEH_UNLOCKEDSTATUS"));
		Shown("NextButton", "PanelOptions", "!VehUnlockButton", "!PanelUnlockPopup");
		Assert.True(Logged("Achievement unlocked: YOUR_ACHIEVEMENT_ID_2"));
	}

	[Fact]
	public void UpgradesAndItemsUpToTheMaximumAndOnce()
	{
		Garage();
		// On the locked entry bike, the item unlock popup does not open at all.
		G("ShowUnlockUpgradableItemPopup 6");
		Shown("!PanelUnlockPopup");
		Do("release NextVehicleButton");
		G("ShowUnlockVehiclePopup", "OnUnlockYesClicked", "UpgradeBrake");
		// The first brake upgrade raises braking to 50. The label now shows 1000 as the price of
		// the next upgrade.
		Assert.Equal("50|1000", Texts("curBraking", "brakeUpgradePrice"));
		Shown("!brakeTick");
		G("UpgradeBrake");
		// After the second upgrade, braking is at its maximum: the tick appears and the increase
		// button hides.
		Shown("brakeTick", "!incBrakeButton");
		Do("release PrevVehicleButton");
		Shown("!brakeTick", "incBrakeButton"); // each bike's own brake state
		Do("release NextVehicleButton");
		// The bike cost 15000 and two brake upgrades cost 1500 in total, which leaves 8500.
		Assert.Equal(8500, Coins);
		G("ShowUnlockUpgradableItemPopup 6");
		// Item 6 is offered for 2500 coins.
		Assert.Contains("2500 coins", Texts("labelUnlockAmt"));
		G("OnUnlockYesClicked", "RefreshUpgradesPurchaseStatus");
		// 8500 − 2500 leaves 6000.
		Assert.Equal(6000, Coins);
		// The item's ownership is kept per bike: index 1 is bike id 2.
		Assert.Equal("01000", Bits("PREFS_ARB_STATUS"));
		Assert.Equal(11f, PlayerPrefsX.GetFloatArray("PREFS_VEH_HANDLING")[1], 4);
		// Item 6 maps to the zero-based objects with suffix 5. Item 1 (suffix 0) is still locked.
		Shown("UpgradeItemSelectedImgs5", "!UpgradeItemsLockImgs5", "UpgradeItemsLockImgs0");
		G("ShowUnlockUpgradableItemPopup 4", "OnUnlockYesClicked"); // ABS takes the maximum brake past it
		Do("release PrevVehicleButton", "release NextVehicleButton");
		Shown("brakeTick", "!incBrakeButton");
		// Snapshot taken with braking at maximum and item 6 already owned. Neither action below
		// should change any pref.
		string before = Prefs();
		G("UpgradeBrake", "ShowUnlockUpgradableItemPopup 6");
		Shown("!PanelUnlockPopup");
		Assert.Equal(before, Prefs());
	}

	[Fact]
	public void DecalPreviewedThenBoughtColoursAndHorns()
	{
		Garage();
		// Bike 1 (the entry bike) is bought before the paint panel opens. Selecting decal 3
		// previews it on the player's material before it is paid for.
		G("ShowUnlockVehiclePopup", "OnUnlockYesClicked", "OnPaintClicked", "RefreshDecalStatus", "OnDecalSelected 3");
		Material paint = Find<MyVehicleProp>("Player").vehMaterial;
		Assert.Equal("MyBike1Decal3|5000", Vals(paint.mainTexture.name, Texts("DecalPrice")));
		Shown("ButtonBuyDecal", "!PanelOptions");
		// Cancelling restores the bike's saved decal texture on the material.
		G("ButtonCancelClicked");
		Assert.Equal("MyBike1Decal1", paint.mainTexture.name);
		G("OnDecalSelected 3", "ShowUnlockDecalPopup", "OnUnlockYesClicked");
		// 25000 − 5000 for bike 1 − 5000 for the decal leaves 15000. Decal 3's unlock flag sits at
		// index 2.
		Assert.Equal("15000|3|1", Vals(Coins, Ints("PREFS_VEH_CURDECAL")[0], Ints("PREFS_VEH_DECAL_UNLOCKSTATUS")[2]));
		// The bought decal's select button (suffix 2) shows, its lock hides, and the options panel
		// returns.
		Shown("DecalSelButtons2", "!DecalLocks2", "PanelOptions");
		G("ApplyNextColor", "ApplyPrevColor", "ApplyPrevColor");
		Assert.Equal("MyBike1Decal5|5", Vals(paint.mainTexture.name, Ints("PREFS_VEH_CURDECAL")[0]));
		// Adds 15000 more, so bike 2 (15000) can be bought next.
		G("UpdateCoins 15000");
		Do("release NextVehicleButton");
		G("ShowUnlockVehiclePopup", "OnUnlockYesClicked", "ApplyNextColor");
		// Decals are stored per bike in PREFS_VEH_CURDECAL, indexed by bike id − 1.
		Assert.Equal("5|2", Vals(Ints("PREFS_VEH_CURDECAL")[0], Ints("PREFS_VEH_CURDECAL")[1])); // bike 1 keeps its decal
		Do("release PrevVehicleButton");

		// Back on bike 1, selecting horn 2 previews it: the zero-based horn object 1 and clip
		// hornClips1 are used, and the buy button appears.
		G("OnHandlingClicked", "RefreshHornStatus", "OnHornSelected 2");
		Shown("hornObjs1", "!hornObjs0", "ButtonBuyHorn");
		Assert.Equal("hornClips1", Find<AudioSource>("sfx").clip.name);
		G("ShowUnlockHornPopup", "OnUnlockYesClicked");
		// 30000 − 15000 for bike 2 leaves 15000, and the horn costs 1500, giving 13500.
		Assert.Equal("13500|2", Vals(Coins, Ints("PREFS_VEH_CURHORN")[0]));
		Shown("HornSelButtons1", "!HornLocks1", "!ButtonBuyHorn");
	}

	[Fact]
	public void RaceSetUpPanelsAndStart()
	{
		// 100000 extra on top of the intro's 25000 gives 125000, enough for every unlock below.
		Garage(100000);
		Do("release NextVehicleButton");
		G("OnGarageNextClicked");
		// Leaving the garage saves the bike being shown as the current vehicle, here id 2.
		Assert.Equal(2, Pref("PREFS_CUR_VEHID"));
		Shown("PanelGameMode", "!PanelGarage");
		// The challenge type is saved directly. Direction 2 of challenge 2 is stored at index 1 of
		// the direction array once unlocked.
		G("OnChallengeTypeSelected 2", "OnDirectionTypeSelected 2", "OnUnlockYesClicked");
		Assert.Equal("TIMER", Texts("textChallengeName"));
		Assert.Equal("2|2", Vals(Pref("PREFS_CUR_INF_CHALLENGETYPE"), Ints("PREFS_CHAL_CUR_DIR")[1]));
		Shown("DirSelButtons1", "!DirLocks1");
		G("OnChallengesNextClicked", "OnEnviSelected 2", "OnUnlockYesClicked", "OnWeatherSelected 4", "OnUnlockYesClicked");
		Shown("EnviSelButtons1", "!EnviLocks1", "WeatherSelButtons3", "!WeatherLocks3");
		Assert.Equal("2|4", Vals(Pref("PREFS_CUR_ENVIID"), Ints("PREFS_ENVI_CUR_WEATHER")[1]));
		// Three unlocks (direction, stage and weather) together take 40000 of the 125000 coins.
		Assert.Equal(125000 - 5000 - 25000 - 10000, Coins);
		G("OnEnviSelected 3", "CloseUnlockPopup", "OnWeatherSelected 1"); // stage 3 not bought: the weather is stage 2's
		// Stage 2's weather, at index 1, changes from 4 to 1. Stage 3's weather, at index 2, stays
		// at 1.
		Assert.Equal("1|1", Vals(Ints("PREFS_ENVI_CUR_WEATHER")[1], Ints("PREFS_ENVI_CUR_WEATHER")[2]));
		// Escape from the stage panel goes back to the garage.
		Do("key Escape");
		Shown("PanelGarage", "!PanelEnviSel");
		G("OnGarageNextClicked");
		// Escape from the game mode panel goes to the stage panel.
		Do("key Escape");
		Shown("PanelEnviSel", "!PanelGameMode");
		G("OnEnviNextClicked");
		// The next button on the stage panel starts the race through SceneLoading.
		Assert.True(Logged("[scene] SceneLoading"));
	}

	[Fact]
	public void ZombieAttackSelectedAfterUnlockAndOnNextEntry()
	{
		Garage();
		G("OnGarageNextClicked", "OnChallengeTypeSelected 4", "OnUnlockYesClicked");
		// Zombie attack costs 1000: 25000 − 1000 = 24000.
		Assert.Equal("24000|4", Vals(Coins, Pref("PREFS_CUR_INF_CHALLENGETYPE")));
		Assert.Equal("ZOMBIE ATTACK", Texts("textChallengeName"));
		// Challenge 4 uses zero-based objects with suffix 3. Only its first direction is offered.
		Shown("ChallengeSelButtons3", "!ChallengeLocks3", "!DirButtons1", "DirSelButtons0");
		// After a reload the saved choice is shown again, without a second purchase.
		Do("load SceneGarage", "wait 0.1");
		G("OnGarageNextClicked");
		Shown("ChallengeSelButtons3", "DirSelButtons0");
		Assert.Equal("ZOMBIE ATTACK", Texts("textChallengeName"));
		// From bike 1, LoadPrevVeh wraps to the last bike, id 5, before the level loads.
		G("OnChallengesBackClicked", "LoadPrevVeh", "LoadGameLevel");
		Assert.Equal(5, Pref("PREFS_CUR_VEHID"));
		Assert.True(Logged("[scene] SceneLoading"));
	}

	[Fact]
	public void NotEnoughCoinsChangesNothing()
	{
		Garage();
		G("ShowUnlockVehiclePopup", "OnUnlockYesClicked");
		// Bike 1 is owned, so each item below is affordable in principle. 400 coins is below the
		// price of every item.
		PlayerPrefs.SetInt("PREFS_TOT_COINS", 400);
		string before = Prefs();
		// Entries with a comma run their calls in sequence. Each one must open the not-enough
		// popup instead of the unlock popup.
		foreach (string buy in new[] { "ShowUnlockUpgradableItemPopup 1", "UpgradePower", "OnDecalSelected 2,ShowUnlockDecalPopup",
			"OnHornSelected 2,ShowUnlockHornPopup", "OnEnviSelected 2", "OnWeatherSelected 2", "OnChallengeTypeSelected 4",
			"OnDirectionTypeSelected 2", "LoadNextVeh,ShowUnlockVehiclePopup" })
		{
			G(buy.Split(','));
			Shown("PanelNotEnoughPopup", "!PanelUnlockPopup");
			// Escape and the two close handlers clear whatever panel is open, so the next purchase
			// attempt starts clean.
			Do("key Escape");
			G("CloseNotEnoughPopup", "ButtonCancelClicked");
		}
		Assert.Equal(before, Prefs());
		// None of the Escape presses inside the loop leaves the garage. With no popup open, Escape
		// goes to the home scene.
		Assert.Equal("SceneGarage", Engine.sceneName);
		Do("key Escape");
		Assert.Equal("SceneHome", Engine.sceneName);
	}

	/// <summary>The store answers that the item was paid for (only a test may).</summary>
	static void Paid(string sku)
	{
		GooglePurchaseTemplate purchase = new GooglePurchaseTemplate { SKU = sku };
		// Hands the plug-in manager a successful billing result for the SKU, as if the store had
		// completed the payment.
		AndroidInAppPurchaseManager.ActionProductPurchased(new BillingResult(BillingResult.RESPONSE_OK, "Paid by the test.", purchase));
		// The short wait lets the game handle the purchase callback before the test asserts.
		Do("wait 0.02");
	}

	[Fact]
	public void FreeCashStoreUnpaidStarterPackAndPaidByTheTest()
	{
		Garage();
		// The free cash actions open their links in the log. Together they take the total from
		// 25000 to 30000.
		G("OnFreeCashButtonClicked", "OnFacebookLikeClicked", "OnFacebookLikeClicked", "OnTwitterFollowClicked", "OnInstallNowClicked 3", "OnWatchVideoClicked");
		Assert.True(Logged("[url] " + GameData.fbURL) && Logged("[url] " + GameData.twitterURL));
		Assert.True(Logged("[url] https://play.google.com/store/apps/details?id=" + GameData.appBundleIds[2]));
		Assert.Equal("30000", Texts("labelTotCoins3"));
		Shown("AppButtons2");
		// All four paid purchases are refused while no payment service is available.
		G("OnStoreButtonClicked", "Purchase500KCash", "Purchase50Coins", "PurchaseUnlockAllVehs", "PurchaseStarterPack");
		Assert.Equal(4, Engine.log.Count(l => l.Contains("not completed: payments are not available")));
		// The refused purchases change neither coins, reward coins nor the remove-ads flag.
		Assert.Equal("30000|10|0", Vals(Coins, Pref("PREFS_TOT_REWARDCOINS"), Pref("PREFS_IAP_REMADS")));
		Shown("ButtonUnlockAll", "!Image_AP");
		for (int entry = 2; entry <= 4; entry++)
		{
			Do("load SceneGarage", "wait 0.1");
			Assert.Equal(entry > 3, Active("PanelStarterPack")); // entry 4: Random (seeded 1) draws below 4
		}
		Do("load SceneSplash", "load SceneGarage", "wait 0.1"); // the kept managers' scene again: still paid once
		Paid("iap_smr_starterpack");
		// The starter pack unlocks bike id 3 only.
		Assert.Equal("00100", Bits("PREFS_VEH_UNLOCKEDSTATUS"));
		// It adds 300000 coins (30000 becomes 330000) and 250 gold coins (10 becomes 260).
		Assert.Equal("330000|260", Texts("labelTotCoins0", "labelTotGoldCoins"));
		// The pack is marked as bought, and it also turns ads off.
		Assert.Equal("1|1", Vals(Pref("PREFS_IAP_STARTERPACK"), Pref("PREFS_IAP_REMADS")));
		Shown("!PanelStarterPack");
		Paid("iap_smr_unlockall_vehs");
		Assert.Equal("11111", Bits("PREFS_VEH_UNLOCKEDSTATUS"));
		Shown("NextButton", "!VehUnlockButton", "!ButtonUnlockAll");
	}

	[Fact]
	public void ChallengesMenu()
	{
		// Loading the garage first fills the default prefs. The intro is not dismissed, so no
		// coins are granted.
		Do("load SceneGarage", "wait 0.1", "load SceneChallenges", "wait 0.1");
		// Challenge 4 is locked at zero-based index 3. The first challenge is open.
		Shown("EnviLocks3", "!EnviLocks0");
		Assert.Equal("1000", Texts("enviPrice3"));
		string before = Prefs();
		// With no coins, choosing the locked challenge opens only the not-enough popup, and the
		// prefs are unchanged.
		Do("click ChallengesManager LoadChallenge 4");
		Shown("PanelNotEnoughPopup", "!PanelUnlockPopup");
		Assert.Equal(before, Prefs());
		PlayerPrefs.SetInt("PREFS_TOT_COINS", 1500);
		Do("load SceneChallenges", "wait 0.1", "click ChallengesManager LoadChallenge 4");
		Assert.Equal("1500", Texts("labelTotCoins0"));
		Assert.Contains("1000 coins", Texts("labelUnlockAmt"));
		Do("click ChallengesManager OnUnlockYesClicked");
		// 1500 − 1000 leaves 500, and the lock image disappears.
		Assert.Equal("500", Texts("labelTotCoins0"));
		Shown("!EnviLocks3", "!PanelUnlockPopup");
		// Now that it is unlocked, the same click saves the choice and loads its scene.
		Do("click ChallengesManager LoadChallenge 4");
		Assert.Equal(4, Pref("PREFS_SEL_CHALLENGE"));
		Assert.True(Logged("[scene] SceneLoadingChallenge"));
	}
}
