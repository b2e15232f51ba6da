// The race (SceneLoading, SceneHighway1): jobs J14-J18 through the player, then the rules they rest on.
// The bike starts between the two middle lanes, out of the traffic's way; tests steer it into a lane
// to crash. Some tests re-seed Random for a run with the traffic they need (thieves, the van).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : PlayerTest
{
	public RaceTests()
	{
		PlatformChunk.isReady = false;
	}

	static InfRacer_GameManager Gm { get { return GameObject.Find("GameM").GetComponent<InfRacer_GameManager>(); } }
	static InfRacer_Car4W Bike { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<InfRacer_Car4W>(); } }
	static string Text(string name) { return Find<Text>(name).text; }
	static float Number(string name) { return float.Parse(Text(name).Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture); }
	static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	static void Seed(int seed) { UnityEngine.Random.InitState(int.Parse(Environment.GetEnvironmentVariable("SEED") ?? seed.ToString())); }

	/// <summary>Waits a tenth of a second at a time until the condition holds; defending, hits or kicks
	/// an attacking thief and shoots a van's thief close ahead, as a player does.</summary>
	static void WaitUntil(Func<bool> done, float seconds, bool defend = false)
	{
		for (float t = 0; t < seconds && !done(); t += 0.1f)
		{
			Do("wait 0.1");
			if (!defend || !Active("PanelGame")) continue;
			if (Bike.GetLeftAttacker() && !Bike.IsLeftAttackPointFree()) Do("click GameM OnHitButtonPressed");
			if (Bike.GetRightAttacker() && !Bike.IsRightAttackPointFree()) Do("click GameM OnKickButtonPressed");
			if (UnityEngine.Object.FindObjectsOfType<VanThief>().Any(v => !v.isDead && v.transform.position.z > 5 && v.transform.position.z < 22))
				Do("click GameM ChangeToDriverCam", "click GameM OnShootButtonPressed");
		}
		Assert.True(done(), "still waiting after " + seconds + " s");
	}

	/// <summary>Touch controls, then into the lane on the left (where traffic runs into the bike).</summary>
	static void SteerIntoLane()
	{
		Do("wait 2.6", "click GameM SetPlayerControl 2", "press ButtonLeft", "wait 0.34", "release ButtonLeft");
		Assert.InRange(Bike.transform.position.x, -2.2f, -1.3f);
	}

	[Theory]
	[InlineData(1, 1, 1, 1, 1)]
	[InlineData(2, 2, 2, 2, 4)]
	[InlineData(3, 1, 3, 3, 2)]
	[InlineData(4, 1, 4, 1, 3)]
	public void J14_RaceStartsFromTheGarageChoices(int challenge, int dir, int veh, int stage, int weather)
	{
		SeedGarage(challenge, dir, veh, stage, weather);
		Do("load SceneLoading", "wait 3");
		Assert.Equal("SceneHighway1", Engine.sceneName);
		Assert.True(Active("PanelBlack"));
		Do("wait 3");
		Assert.False(Active("PanelBlack"));
		Assert.Equal(veh, GameObject.FindGameObjectWithTag("Player").GetComponent<MyVehicleProp>().vehId);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("envi").Length);
		Assert.Equal("weatherMaterials" + (weather - 1), RenderSettings.skybox.name);
		Assert.Equal(weather == 4, Active("rainParticle"));
		Assert.Equal(challenge == 2, Active("labelGameTimer"));
		Assert.Equal(challenge != 3, Active("labelScore") && Active("labelCloseCalls"));
		Assert.Equal(challenge == 4, Active("Signal"));
		Assert.True(Number("labelSpeed") > 0 && Number("labelDist") > 0);
		if (challenge == 2) Assert.InRange(Number("labelGameTimer"), 80, 89.9f);
	}

	[Fact]
	public void J15_Driving()
	{
		SeedGarage(1, 2);
		Do("load SceneHighway1", "wait 1.5", "click GameM SetPlayerControl 2");
		Assert.True(Active("PanelTouch") && !Active("PanelTilt"));
		Assert.Equal(Color.green, Gm.controlButtons[1].image.color);
		Do("click GameM ChangeCam");
		Assert.True(Active("TopCam") && !Active("DriverCam"));
		Do("click GameM ChangeCam");
		Assert.True(Active("DriverCam") && !Active("TopCam"));
		Do("click GameM ChangeCam");
		Assert.True(Active("RearCam") && !Active("DriverCam"));
		Do("click GameM OnHornApplied");
		Assert.Equal("hornClip0", Gm.PlayerVFXObj.GetComponents<AudioSource>()[1].lastOneShot.name);
		float speed = Number("labelSpeed"), score = Number("labelScore"), dist = Number("labelDist");
		Do("click GameM OnPauseClicked", "wait 1");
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
		Do("press ButtonBrake", "wait 2", "release ButtonBrake");
		Assert.True(Number("labelSpeed") < speed / 2);
		speed = Number("labelSpeed");
		Do("press ButtonAccel", "wait 1", "release ButtonAccel", "tilt 0.5", "click GameM SetPlayerControl 1", "wait 0.3", "tilt 0");
		Assert.True(Number("labelSpeed") > speed && Bike.transform.position.x > 1);
	}

	[Fact]
	public void J15_RoadChunksAreLaidAgainAhead()
	{
		SeedGarage(1);
		Do("load SceneHighway1", "wait 1.5");
		GameObject first = GameObject.FindGameObjectsWithTag("envi")[0];
		WaitUntil(() => !first, 15, true);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("envi").Length);
		Assert.Contains(GameObject.FindGameObjectsWithTag("envi"), c => c.transform.position.z > 436);
	}

	[Theory]
	[InlineData("OnRestartClicked", "SceneLoading")]
	[InlineData("OnMenuButtonClicked", "SceneLoadingGarage")]
	[InlineData("OnHomeClicked", "SceneHome")]
	public void J15_PauseMenuLeavesTheRace(string button, string scene)
	{
		// the home helper's SceneLoadingGarage may not be merged yet
		if (!Engine.HasScene(scene)) Engine.RegisterScene(scene, () => { });
		SeedGarage(1);
		Do("load SceneHighway1", "wait 1", "click GameM OnPauseClicked", "click GameM " + button);
		Assert.Equal(scene, Engine.sceneName);
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>The garage's prefs for a race: its own LoadVehData (on a bare GarageManager), then the choices its panels save.</summary>
	internal static void SeedGarage(int challenge, int dir = 1, int veh = 1, int stage = 1, int weather = 1)
	{
		GameObject g = new GameObject("GarageM");
		g.SetActive(false);
		GarageManager garage = g.AddComponent<GarageManager>();
		typeof(GarageManager).GetMethod("LoadVehData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(garage, null);
		UnityEngine.Object.DestroyImmediate(g);
		PlayerPrefs.SetInt("PREFS_CUR_VEHID", veh);
		PlayerPrefs.SetInt("PREFS_CUR_ENVIID", stage);
		PlayerPrefs.SetInt("PREFS_CUR_INF_CHALLENGETYPE", challenge);
		int[] weathers = PlayerPrefsX.GetIntArray(GameData.PREFS_ENVI_CUR_WEATHER);
		weathers[stage - 1] = weather;
		PlayerPrefsX.SetIntArray(GameData.PREFS_ENVI_CUR_WEATHER, weathers);
		int[] dirs = PlayerPrefsX.GetIntArray(GameData.PREFS_CHAL_CUR_DIR);
		// until the garage's GameData mend (an entry for each of the four challenges) lands
		if (dirs.Length < challenge) Array.Resize(ref dirs, challenge);
		dirs[challenge - 1] = dir;
		PlayerPrefsX.SetIntArray(GameData.PREFS_CHAL_CUR_DIR, dirs);
	}
}
