// The race (SceneLoading, SceneHighway1): jobs J14-J18 through the player, then the rules they rest on.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RaceTests : PlayerTest
{
	public RaceTests()
	{
		PlatformChunk.isReady = false;
	}

	/// <summary>The garage's prefs for a race: its own LoadVehData (on a bare GarageManager), then the choices its panels save.</summary>
	public static void SeedGarage(int challenge, int dir = 1, int veh = 1, int stage = 1, int weather = 1)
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
