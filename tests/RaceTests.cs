// The race (SceneLoading, SceneHighway1) through the player, then the rules it rests on.
// The bike starts between the two middle lanes, out of the cars' way; tests steer it into a lane to
// crash, and re-seed Random for a run with the traffic they need (thieves, the van, the signal).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : PlayerTest
{
	/// <summary>
	/// The static ready flag survives between tests, so it is cleared before each race.
	/// </summary>
	public RaceTests() { PlatformChunk.isReady = false; }

	static InfRacer_GameManager Gm { get { return GameObject.Find("GameM").GetComponent<InfRacer_GameManager>(); } }
	static InfRacer_Car4W Bike { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<InfRacer_Car4W>(); } }
	/// <summary>
	/// Reads the first space-separated word of a label as a number, so a label such as "12 Xp"
	/// gives 12.
	/// </summary>
	static float Number(string name) { return float.Parse(Text(name).Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture); }
	/// <summary>
	/// Unlike the garage helper, this returns a bool: true when every named object matches, and
	/// "!name" means it must be inactive.
	/// </summary>
	static bool Shown(params string[] names) { return names.All(n => n.StartsWith("!") ? !Active(n.Substring(1)) : Active(n)); }

	/// <summary>Waits a tenth of a second at a time until the condition holds; defending, hits or kicks
	/// an attacking thief and shoots a van's thief close ahead, as a player does.</summary>
	static void WaitUntil(Func<bool> done, float seconds, bool defend = false)
	{
		// Checks every 0.1 s until done is true or the seconds have elapsed, then asserts done one
		// last time.
		for (float t = 0; t < seconds && !done(); t += 0.1f)
		{
			Do("wait 0.1");
			// Defending is skipped off the game panel and while the bike's body is hidden during
			// blinking.
			if (!defend || !Active("PanelGame") || !Bike.FullBody.activeSelf) continue;
			if (Bike.GetLeftAttacker() && !Bike.IsLeftAttackPointFree()) Do("click GameM OnHitButtonPressed");
			if (Bike.GetRightAttacker() && !Bike.IsRightAttackPointFree()) Do("click GameM OnKickButtonPressed");
			// Shoots only a van thief that is alive and between 5 and 22 units ahead on z.
			if (UnityEngine.Object.FindObjectsOfType<VanThief>().Any(v => !v.isDead && v.transform.position.z > 5 && v.transform.position.z < 22))
				Do("click GameM ChangeToDriverCam", "click GameM OnShootButtonPressed");
		}
		Assert.True(done(), "still waiting after " + seconds + " s");
	}

	static void SteerIntoLane()
	{
		// Starts at x = 0 between the two middle lanes. With touch control, 0.34 s of left
		// steering ends in the left middle lane, at x between −2.2 and −1.3.
		Do("wait 2.6", "click GameM SetPlayerControl 2", "press ButtonLeft", "wait 0.34", "release ButtonLeft");
		Assert.InRange(Bike.transform.position.x, -2.2f, -1.3f);
	}

	[Theory]
	[InlineData(1, 1, 1, 1, 1)]
	[InlineData(2, 2, 2, 2, 4)]
	[InlineData(3, 1, 3, 3, 2)]
	[InlineData(4, 1, 4, 1, 3)]
	public void RaceStartsFromTheGarageChoices(int challenge, int dir, int veh, int stage, int weather)
	{
		// The bike id, stage and weather follow the parameters. The challenge selects the HUD
		// elements.
		SeedGarage(challenge, dir, veh, stage, weather);
		Do("load SceneLoading", "wait 3");
		// Three seconds after the loading scene starts, the highway is up under a black cover
		// panel.
		Assert.True(Engine.sceneName == "SceneHighway1" && Active("PanelBlack"));
		Do("wait 3");
		Assert.False(Active("PanelBlack"));
		Assert.Equal(veh, GameObject.FindGameObjectWithTag("Player").GetComponent<MyVehicleProp>().vehId);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("envi").Length);
		// Weather 1 to 4 maps to the zero-based skybox material and to day, evening, night or
		// overcast. Only weather 4 adds rain.
		Assert.Equal("weatherMaterials" + (weather - 1), RenderSettings.skybox.name);
		Assert.Equal(weather == 4, Active("rainParticle"));
		Assert.True(Active(new[] { "daySkybox", "eveSkybox", "nightSkybox", "overcastSkybox" }[weather - 1]));
		Assert.Equal(challenge == 2, Active("labelGameTimer"));
		// Challenge 3 hides the score and close calls, challenge 2 adds a timer and challenge 4
		// adds the signal.
		Assert.Equal(challenge != 3, Shown("labelScore", "labelCloseCalls"));
		Assert.Equal(challenge == 4, Active("Signal"));
		Assert.True(Number("labelSpeed") > 0 && Number("labelDist") > 0);
		// In timer mode, a race of about six seconds leaves between 80 and 89.9 on the timer.
		if (challenge == 2) Assert.InRange(Number("labelGameTimer"), 80, 89.9f);
	}

	[Fact]
	public void Driving()
	{
		SeedGarage(1, 2);
		Do("load SceneHighway1", "wait 1.5", "click GameM SetPlayerControl 2");
		Assert.True(Shown("PanelTouch", "!PanelTilt") && Gm.controlButtons[1].image.color == Color.green);
		Assert.Equal("engineClip", Gm.PlayerVFXObj.GetComponents<AudioSource>().Single(a => a.isPlaying).clip.name);
		// The camera cycles from rear to top, then to driver, then back to rear.
		Do("click GameM ChangeCam");
		Assert.True(Shown("TopCam", "!DriverCam"));
		Do("click GameM ChangeCam");
		Assert.True(Shown("DriverCam", "!TopCam"));
		Do("click GameM ChangeCam", "click GameM OnHornApplied");
		Assert.True(Shown("RearCam", "!DriverCam"));
		Assert.Equal("hornClip0", Gm.PlayerVFXObj.GetComponents<AudioSource>()[1].lastOneShot.name);
		float speed = Number("labelSpeed"), score = Number("labelScore"), dist = Number("labelDist");
		Do("click GameM OnPauseClicked", "wait 1");
		// Pause sets timeScale to 0, so distance stops changing.
		Assert.True(Active("PanelPause") && Time.timeScale == 0 && Number("labelDist") == dist);
		Do("click GameM OnResumeClicked", "wait 1");
		Assert.True(!Active("PanelPause") && Number("labelDist") > dist && Number("labelScore") > score);
		// NOS, over to the oncoming side and back: faster, NOS used, hi-speed and wrong-way timers run
		Do("press ButtonNOS", "press ButtonRight", "wait 0.66", "release ButtonRight", "wait 0.6");
		Assert.True(Bike.transform.position.x > 2 && Number("labelSpeed") > speed && Number("labelNOSPercent") < 100);
		Assert.True(Number("labelHiSpeedTimer") > 0 && Number("labelOppLaneTimer") > 0);
		Do("press ButtonLeft", "wait 0.6", "release ButtonLeft", "release ButtonNOS");
		Assert.True(Bike.transform.position.x < 1);
		speed = Number("labelSpeed");
		// Two seconds on the brake drop the speed below half.
		Do("press ButtonBrake", "wait 2", "release ButtonBrake");
		Assert.True(Number("labelSpeed") < speed / 2);
		speed = Number("labelSpeed");
		// In tilt control, a 0.5 tilt for 0.3 s moves the bike right past x = 1.
		Do("press ButtonAccel", "wait 1", "release ButtonAccel", "tilt 0.5", "click GameM SetPlayerControl 1", "wait 0.3", "tilt 0");
		Assert.True(Number("labelSpeed") > speed && Bike.transform.position.x > 1);
	}

	[Theory]
	[InlineData("OnRestartClicked", "SceneLoading")]
	[InlineData("OnMenuButtonClicked", "SceneLoadingGarage")]
	[InlineData("OnHomeClicked", "SceneHome")]
	public void PauseMenuLeavesTheRace(string button, string scene)
	{
		SeedGarage(1);
		Do("load SceneHighway1", "wait 1", "click GameM OnPauseClicked", "click GameM " + button);
		// Every exit from the pause menu restores timeScale to 1 and sfx volume to 1.
		Assert.True(Engine.sceneName == scene && Time.timeScale == 1 && Find<AudioSource>("sfx").volume == 1);
	}

	[Fact]
	public void TrafficAndRoadEvents()
	{
		SeedGarage(1, 2);
		Do("load SceneHighway1", "press ButtonBrake", "wait 3");
		// Braking from the start keeps the bike below the speed at which traffic spawns.
		Assert.Empty(GameObject.FindGameObjectsWithTag("traffic_veh")); // too slow for traffic
		GameObject chunk = GameObject.FindGameObjectsWithTag("envi")[0];
		Transform obstacle = GameObject.Find("Obstacle").transform;
		float z = obstacle.position.z;
		Do("release ButtonBrake", "press ButtonAccel", "wait 2", "release ButtonAccel");
		// The road obstacle moves back along −z as the bike speeds up.
		Assert.True(obstacle.position.z < z - 20);
		// Picks the first traffic vehicle that carries a close calls detector.
		Func<Transform> car = () => GameObject.FindGameObjectsWithTag("traffic_veh").Select(t => t.transform).FirstOrDefault(t => t.GetComponentInChildren<CloseCallsDetector>());
		WaitUntil(() => car(), 3);
		Transform first = car();
		z = first.position.z;
		Do("wait 0.5");
		Assert.True(first.position.z < z);
		// Records the car's last z until it is destroyed. The car must vanish behind the bike,
		// below z = −15.
		WaitUntil(() => { if (first) z = first.position.z; return !first; }, 20, true);
		Assert.True(z < -15 && !obstacle); // removed behind the bike
		WaitUntil(() => Gm.labelCloseCalls.text != "", 20, true);
		Assert.True(Text("labelCloseCalls").EndsWith(" Xp") && Number("labelCloseCalls") > 0);
		Assert.Same(Gm.closeCallsClip, Gm.PlayerVFXObj.GetComponents<AudioSource>()[4].lastOneShot);
		WaitUntil(() => Active("EnableObjs0") && GameObject.Find("EnableObjs0").GetComponent<Animation>().playing == "run", 20, true);
		WaitUntil(() => GameObject.Find("EnemyVeh").GetComponent<Animation>().playing == "door_open", 20, true);
		WaitUntil(() => !chunk, 10, true);
		// Once the first chunk is removed, three chunks remain ahead of z = −436.
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("envi").Count(c => c.transform.position.z > -436));
	}

	[Theory]
	[InlineData(98, 0)]
	[InlineData(99, 1)]
	[InlineData(499, 2)]
	[InlineData(999, 3)]
	[InlineData(4999, 4)]
	public void CloseCallAchievements(int before, int achievement)
	{
		SeedGarage(1, 2);
		// One more close call reaches the threshold. For example, 99 becomes 100 for CC1, 499
		// becomes 500 for CC2 and 4999 becomes 5000 for CC4. For 98, 99 is reached and nothing
		// unlocks.
		PlayerPrefs.SetInt(GameData.PREFS_TOPCLOSECALLS_OVERALLRACE, before);
		// Lower achievements are marked as already earned, so only the new one is logged.
		for (int i = 1; i < achievement; i++) PlayerPrefs.SetInt("PREFS_ACH_CC" + i, 1);
		Do("load SceneHighway1");
		WaitUntil(() => Pref(GameData.PREFS_TOPCLOSECALLS_OVERALLRACE) == before + 1, 20, true);
		Assert.Equal(achievement > 0, Logged("Achievement unlocked: YOUR_ACHIEVEMENT_ID_CC" + achievement));
		for (int i = 1; i <= 4; i++) Assert.Equal(i <= achievement ? 1 : 0, Pref("PREFS_ACH_CC" + i));
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(2, true)]
	public void RedSignalCrossedInZombieAttackIsAViolation(int seed, bool red)
	{
		SeedGarage(4);
		// Seed 1 draws a green signal and seed 2 a red one.
		UnityEngine.Random.InitState(seed);
		Do("load SceneHighway1", "wait 1.5");
		Transform chunk = GameObject.Find("Signal").transform.parent;
		WaitUntil(() => Active("PopupInfoPanel"), 10, true);
		Assert.True(Active("UISignalRed") == red && Gm.PopupInfoPanel.sprite == (red ? Gm.spriteStop : Gm.spriteGo));
		// The chunk passing z = −205 means the bike has crossed the signal.
		WaitUntil(() => chunk.position.z < -205, 5, true);
		Do("wait 0.1");
		Assert.Equal(red, Gm.PopupInfoPanel.sprite == Gm.spriteTrafficViolated);
	}

	[Fact]
	public void CrashContinueAndResults()
	{
		UnityEngine.Random.InitState(2);
		// Uses a bike with more than one life, so a single crash does not end the race.
		MyVehicleProp bike = Resources.LoadAll<GameObject>("MyBikes").Select(b => b.GetComponent<MyVehicleProp>()).First(p => p.lives > 1);
		SeedGarage(1, 1, bike.vehId);
		PlayerPrefs.SetInt("PREFS_TOT_REWARDCOINS", 5);
		Do("load SceneHighway1");
		SteerIntoLane();
		float speed = Number("labelSpeed");
		WaitUntil(() => Bike.health < bike.lives, 20, true);
		WaitUntil(() => !Bike.FullBody.activeSelf, 0.3f); // blinks
		Assert.True(Active("PanelGame") && Number("labelSpeed") < speed / 2);
		Do("press ButtonAccel");
		WaitUntil(() => Active("PanelContinue"), 30, true);
		// The first continue costs 2 reward coins, and the player has 5.
		Assert.True(Text("neededRewardCoins") == "USE 2 COINS" && Shown("ButtonWatchVideo", "!PanelGame"));
		Do("click GameM ContinueGame");
		// 5 − 2 leaves 3, and the bike's health is back to its full lives.
		Assert.True(Pref("PREFS_TOT_REWARDCOINS") == 3 && Shown("!PanelContinue", "PanelGame") && Bike.health == bike.lives);
		WaitUntil(() => Active("PanelContinue"), 40, true);
		Assert.Equal("USE 4 COINS", Text("neededRewardCoins"));
		Do("click GameM ContinueGame");
		// The second continue costs 4, which is more than the 3 left, so it opens the in-app panel
		// and spends nothing.
		Assert.True(Active("PanelInApp") && Pref("PREFS_TOT_REWARDCOINS") == 3);
		Do("click GameM ClosePanelInApp", "click GameM WatchVideoToContinueClicked");
		Assert.True(Shown("!PanelContinue", "PanelGame") && Logged("[Ads] Video ad shown"));
		WaitUntil(() => Active("PanelResult"), 60, true);
		int score = (int)Number("labelResScore");
		WaitUntil(() => Text("labelResCoinsEarned") == Pref("PREFS_TOT_COINS").ToString(), 3);
		// The bonus is the bike's extra cash percent applied to the cash earned.
		int coins = Pref("PREFS_TOT_COINS"), extra = Mathf.RoundToInt(bike.extraCashPercent / 100 * int.Parse(Gm.labelCashEarned.text));
		Assert.True(extra > 0); // the bike's extra cash on the thieves' bounty
		// Apart from the bonus, coins earned are about 1.5 times the score, within 1.
		Assert.InRange(coins - extra, score * 1.5f - 1, score * 1.5f + 1);
		Assert.True(Text("labelResTotCoins") == coins.ToString() && Text("labelResHighScore") == "Hi-Score: " + score);
		Assert.True(Logged("Score " + score + " submitted to leaderboard YOUR_LEADERBOARD_ID_TOPSCORE_SINGLE"));
		Assert.True(Number("labelResDist") > 0 && Text("labelResCloseCalls") != "");
		Do("wait 0.2", "click GameM DoubleCash");
		// Double cash doubles both the coins earned and the saved total, and hides its button.
		Assert.True(Text("labelResCoinsEarned") == (2 * coins).ToString() && Pref("PREFS_TOT_COINS") == 2 * coins && !Active("buttonDoubleCash"));
		Do("wait 4"); // the expired continue timer ends the race once, and closes its panel
		Assert.True(Shown("PanelResult", "!PanelContinue") && Gm.pbContinueTimer.value <= 0);
	}

	[Theory]
	[InlineData(1, 100000, "ENDLESS")]
	[InlineData(2, 0, "TIMER")]
	public void CoinsAndHiScoreAtGameOver(int challenge, int hiScore, string board)
	{
		SeedGarage(challenge);
		// Coins start at 1000, so the gain is the total minus 1000.
		PlayerPrefs.SetInt("PREFS_TOT_COINS", 1000);
		PlayerPrefs.SetInt("PREFS_PLAYER_HISCORE_" + board, hiScore);
		Do("load SceneHighway1");
		SteerIntoLane();
		WaitUntil(() => Active("PanelResult"), 60, true);
		int score = (int)Number("labelResScore"), best = Math.Max(score, hiScore);
		Assert.InRange(Pref("PREFS_TOT_COINS") - 1000, score * 1.5f - 1, score * 1.5f + 1);
		// The saved hi-score becomes the larger of the score and the old hi-score. The badge shows
		// only for a new record.
		Assert.True(Pref("PREFS_PLAYER_HISCORE_" + board) == best && Text("labelResHighScore") == "Hi-Score: " + best);
		Assert.Equal(score > hiScore, Active("highScoreBatch"));
		Assert.True(Logged("submitted to leaderboard YOUR_LEADERBOARD_ID_" + board));
	}

	[Fact]
	public void TimerModeEndsWhenTimeRunsOut()
	{
		SeedGarage(2);
		// Braking avoids traffic, so only the timer can end the race.
		Do("load SceneHighway1", "press ButtonBrake", "wait 80");
		Assert.InRange(Number("labelGameTimer"), 5, 15);
		WaitUntil(() => Active("PanelResult"), 30);
		Assert.True(Bike.health == 1 && Pref("PREFS_PLAYER_HISCORE_TIMER") > 0);
		// The race ends with health 1 left, with no accident fade and no continue offer.
		Assert.True(Gm.PanelAccidentCanvasGrp.alpha == 0 && !Active("PanelContinue")); // no crash, no continue
	}

	[Fact]
	public void FreeRideRespawnsInsteadOfEnding()
	{
		SeedGarage(3);
		Do("load SceneHighway1");
		SteerIntoLane();
		float speed = Number("labelSpeed");
		// In free ride, losing all health respawns the bike after blinking instead of showing
		// results.
		WaitUntil(() => Bike.health <= 0, 40, true);
		WaitUntil(() => !Bike.FullBody.activeSelf, 0.3f);
		Do("wait 5");
		Assert.True(Shown("PanelGame", "!PanelContinue", "!PanelResult") && Number("labelSpeed") < speed / 2);
	}

	[Fact]
	public void VanThiefShotAndHelicopterHealth()
	{
		SeedGarage(1, 2);
		UnityEngine.Random.InitState(7);
		Do("load SceneHighway1", "wait 1");
		// Seed 7 brings a van to the bike's middle attack point.
		WaitUntil(() => !Bike.IsMiddleAttackPointFree(), 30);
		Transform van = Bike.GetMiddleAttacker().transform;
		// Waits until a barrel hit has halved the driver's health and the van is 12 units ahead.
		WaitUntil(() => Gm.pbDriverHealth.value <= 0.5f && Math.Abs(van.position.z - 12) < 0.5f, 8); // a barrel hit
		Do("click GameM ChangeToDriverCam");
		Assert.True(Shown("buttonShoot", "crossHair", "DriverCam", "!buttonHit") && GameObject.Find("esfx").GetComponent<AudioSource>().isPlaying);
		Do("click GameM OnShootButtonPressed");
		// Shooting the van's thief earns 500, frees the middle point and restores the hit button
		// and rear camera.
		Assert.True(Text("labelCashEarned") == "500" && Shown("buttonHit", "RearCam", "!buttonShoot") && Bike.IsMiddleAttackPointFree());
		WaitUntil(() => !van, 1);
		Do("press ButtonBrake"); // slow, so no more traffic while the police helicopter comes with health
		// With the bike slowed, the police helicopter raises driver health to 1 within 90 s.
		WaitUntil(() => Gm.pbDriverHealth.value == 1, 90);
	}

	[Fact]
	public void DriverBeatenToNoHealthCrashesOnce()
	{
		// Bike 5 on seed 7, with 2 reward coins to pay for one continue.
		SeedGarage(1, 2, 5);
		PlayerPrefs.SetInt("PREFS_TOT_REWARDCOINS", 2);
		UnityEngine.Random.InitState(7);
		Do("load SceneHighway1", "wait 1");
		WaitUntil(() => Active("PanelContinue"), 60);
		// The continue panel came from driver health reaching 0, not from a crash.
		Assert.True(Gm.pbDriverHealth.value <= 0);
		Do("click GameM ContinueGame", "wait 0.1");
		Assert.True(Shown("PanelGame", "!PanelContinue"));
	}

	[Theory]
	[InlineData(17, true)]
	[InlineData(2, false)]
	public void ThiefKilledByHitOrKick(int seed, bool left)
	{
		SeedGarage(1, 2);
		UnityEngine.Random.InitState(seed);
		Do("load SceneHighway1", "wait 1");
		WaitUntil(() => !Bike.IsLeftAttackPointFree() || !Bike.IsRightAttackPointFree(), 30);
		Assert.Equal(left, !Bike.IsLeftAttackPointFree());
		GameObject thief = left ? Bike.GetLeftAttacker() : Bike.GetRightAttacker();
		WaitUntil(() => Gm.pbDriverHealth.value < 1, 2);
		string blow = "click GameM " + (left ? "OnHitButtonPressed" : "OnKickButtonPressed");
		// Nine blows do not kill the thief.
		for (int i = 0; i < 9; i++) Do(blow);
		Assert.Equal("", Gm.labelCashEarned.text);
		Do(blow);
		// The tenth blow kills the thief: 100 cash, one thief and one saved arrest.
		Assert.True(Text("labelCashEarned") == "100" && Text("labelThievesKilled") == "1" && Pref("PREFS_TOTAL_ARRESTS_SO_FAR") == 1);
		Assert.True(Bike.IsLeftAttackPointFree() && Bike.IsRightAttackPointFree());
		WaitUntil(() => !thief, 2);
	}

	/// <summary>The garage's prefs for a race: a first garage entry fills them, then the choices its panels save.</summary>
	internal static void SeedGarage(int challenge, int dir = 1, int veh = 1, int stage = 1, int weather = 1)
	{
		// The first load creates the default direction and weather arrays that are edited below.
		Do("load SceneGarage");
		PlayerPrefs.SetInt("PREFS_CUR_VEHID", veh);
		PlayerPrefs.SetInt("PREFS_CUR_ENVIID", stage);
		PlayerPrefs.SetInt("PREFS_CUR_INF_CHALLENGETYPE", challenge);
		int[] weathers = PlayerPrefsX.GetIntArray(GameData.PREFS_ENVI_CUR_WEATHER), dirs = PlayerPrefsX.GetIntArray(GameData.PREFS_CHAL_CUR_DIR);
		// Both arrays are indexed from zero, while stages and challenges are numbered from 1.
		weathers[stage - 1] = weather;
		dirs[challenge - 1] = dir;
		PlayerPrefsX.SetIntArray(GameData.PREFS_ENVI_CUR_WEATHER, weathers);
		PlayerPrefsX.SetIntArray(GameData.PREFS_CHAL_CUR_DIR, dirs);
	}
}
