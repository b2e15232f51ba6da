// The truck simulation, through the player: SceneLoadingChallenge, SceneSimulation and the MyCarSim trucks.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the truck simulation through the player by clicking manager methods, holding keys and
/// waiting, then checks panels, labels, stars and stored coins. Begin brings every run to the point
/// where the clock is running, and Leg, repeated by DriveAllLegs, covers one destination at a time.
/// Stars and coins are read after the finish, and TimeLeft lets the coin check follow the timer.
/// Each test depends on exact waits, so changing the simulation's speeds or delays moves every
/// timed assertion.
/// </summary>
public class SimulationTests : PlayerTest
{
	const string FirstMsg = "Find the destination and\nunload the truck within 3 mins.";
	const string NextMsg = "Well done!\nFollow the arrow to the next destination.";
	/// <summary>One leg from rest: Up 3 s, Down 1.5 s, then parked 2.5 s (45 m on).</summary>
	static readonly string[] Leg = { "hold UpArrow", "wait 3", "unhold UpArrow", "hold DownArrow", "wait 1.5", "unhold DownArrow", "wait 2.5" };

	static GameObject Truck { get { return GameObject.FindGameObjectWithTag("Player"); } }
	/// <summary>
	/// Parses with the invariant culture so the timer label reads with a '.' decimal point whatever
	/// the machine's locale.
	/// </summary>
	static float TimeLeft { get { return float.Parse(Text("labelTimer"), CultureInfo.InvariantCulture); } }

	/// <summary>SceneSimulation past the tutorial and the intro, the first message closed: the clock runs.</summary>
	static void Begin()
	{
		Do("load SceneSimulation", "wait 3", "click SimulM OnCloseControlPanel", "wait 5", "click SimulM OnCloseMessagePanel");
	}

	/// <summary>The three legs to the last destination, closing each destination's message.</summary>
	static void DriveAllLegs()
	{
		// The third leg ends at the last destination, which shows the result panel instead of a
		// message, so only the first two messages are closed.
		for (int i = 0; i < 3; i++)
		{
			Do(Leg);
			if (i < 2) Do("click SimulM OnCloseMessagePanel");
		}
	}

	/// <summary>
	/// Counts the active objects among Stars0 to Stars2, giving 0 to 3.
	/// </summary>
	static int Stars() { int n = 0; for (int i = 0; i < 3; i++) if (Active("Stars" + i)) n++; return n; }

	/// <summary>Coins for a finish with one life and this time left (the label shows two decimals).</summary>
	static void AssertCoins(int coins, float timeLeft)
	{
		// Allows ±1 around 2000 + 125 per second left; for example, 20 s left gives 4500, accepted
		// from 4499 to 4501.
		Assert.InRange(coins, 2000 + timeLeft * 125 - 1, 2000 + timeLeft * 125 + 1);
	}

	[Fact]
	public void ChallengeLevelFromLoaderToSuccess()
	{
		// The loader hands over to SceneSimulation within 3.5 s. The control panel follows 3 s
		// later, and the intro camera runs until the chase camera and first message appear.
		Do("load SceneLoadingChallenge", "wait 3.5");
		Assert.Equal("SceneSimulation", Engine.sceneName);
		Do("wait 3");
		Assert.True(Active("PanelControl"));
		Do("click SimulM OnCloseControlPanel", "wait 4.2");
		Assert.True(Active("IntroCam"));
		Assert.False(Active("PanelGame"));
		Do("wait 0.5");
		Assert.True(Active("RCCCam") && Active("PanelMsg"));
		Assert.Equal(FirstMsg, Text("labelMessage"));
		Do("click SimulM OnCloseMessagePanel");
		DriveAllLegs();
		Do("wait 5");
		Assert.True(Active("PanelResultSuccess"));
		Assert.Equal(3, Stars());
		int coins = PlayerPrefs.GetInt("PREFS_TOT_COINS");
		AssertCoins(coins, TimeLeft);
		Assert.Equal(coins.ToString(), Text("labelCoinsEarned"));

		// On a second load the control panel is no longer shown.
		Do("load SceneSimulation", "wait 3");
		Assert.False(Active("PanelControl"));
	}

	[Fact]
	public void DestinationsInSequence_ParkingNearTheActiveOneMovesOn()
	{
		Begin();
		Assert.True(Active("ContainerGoods"));
		Do(Leg);
		Assert.True(Active("PanelMsg"));
		Assert.Equal(NextMsg, Text("labelMessage"));
		Assert.True(Active("destinations1") && !Active("destinations0"));
		Assert.False(Active("ContainerGoods"));
		Transform arrow = Find<Transform>("ArrowPointer");
		Vector3 to = GameObject.Find("destinations1").transform.position - arrow.position;
		// The target's height is dropped so only the horizontal bearing must match within 1
		// degree.
		Assert.True(Vector3.Angle(arrow.forward, new Vector3(to.x, 0, to.z)) < 1);
		// While the message panel is open, the timer does not move.
		float left = TimeLeft;
		Do("wait 1");
		Assert.Equal(left, TimeLeft);

		// rolling on short of the next one does nothing; R puts the truck back, held still, on the last one
		Do("click SimulM OnCloseMessagePanel", "hold UpArrow", "wait 2", "unhold UpArrow", "wait 2");
		Assert.False(Active("PanelMsg"));
		Assert.InRange(Truck.transform.position.z, 60, 85);
		Do("key R", "wait 2");
		// The truck is set back to (1, 0, 45), where the first leg ended.
		Assert.Equal(new Vector3(1, 0, 45), Truck.transform.position);
		Assert.True(Active("destinations1"));
	}

	[Fact]
	public void ShortStopsAtTheDestinationDontAddUp()
	{
		PlayerPrefs.SetInt("PREFS_SEL_CHALLENGE", 4); // the one-destination truck, with FindDestination
		Begin();
		Do("hold UpArrow", "wait 3", "unhold UpArrow", "hold DownArrow", "wait 1.5", "unhold DownArrow"); // stopped on it
		Do("hold UpArrow", "wait 1.5", "unhold UpArrow", "hold DownArrow", "wait 1", "unhold DownArrow"); // on past it
		Do("click SimulM ToggleGear", "hold UpArrow", "wait 1.5", "unhold UpArrow", "hold DownArrow", "wait 1", "unhold DownArrow", "wait 0.5");
		Assert.False(Active("PanelResultSuccess")); // back on it, 1.5 s
		// The extra second makes one uninterrupted stay long enough, which the earlier broken
		// stops never were together.
		Do("wait 1");
		Assert.True(Active("PanelResultSuccess"));
		Do("wait 4");
		Assert.Equal(Text("labelCoinsEarned"), Pref("PREFS_TOT_COINS").ToString()); // paid once
	}

	[Fact]
	public void StarsAndCoinsByTimeLeft_AndRestart()
	{
		Begin();
		// Three 7 s legs after 139 s leave about 20 s of 180, worth 2 stars and about 4500 coins.
		Do("wait 139");
		DriveAllLegs();
		Do("wait 5");
		int first = PlayerPrefs.GetInt("PREFS_TOT_COINS");
		Assert.Equal(2, Stars());
		AssertCoins(first, TimeLeft);

		Do("click SimulM OnRestartButtonClicked", "wait 4.5");
		Assert.Equal(FirstMsg, Text("labelMessage"));
		// Restart puts the full time back, the stars off, the first destination and its goods
		// back, and the truck at the origin.
		Assert.True(TimeLeft > 179.8f);
		Assert.Equal(0, Stars());
		Assert.True(Active("ContainerGoods") && Active("destinations0"));
		Assert.Equal(Vector3.zero, Truck.transform.position);
		// 157 s plus three legs leave about 2 s, worth 1 star.
		Do("click SimulM OnCloseMessagePanel", "wait 157");
		DriveAllLegs();
		Do("wait 5");
		Assert.Equal(1, Stars());
		// Coins add up across runs, so the second payout is the difference from the first.
		AssertCoins(PlayerPrefs.GetInt("PREFS_TOT_COINS") - first, TimeLeft);
	}

	[Fact]
	public void TimeOverAndLifeOver_ShowTheFailure()
	{
		Begin();
		Do("wait 180");
		Assert.Equal("00:00", Text("labelTimer"));
		// Past the end of time, holding UpArrow leaves the truck at the origin.
		Do("wait 1.1", "hold UpArrow", "wait 1");
		Assert.True(Active("PanelResultFailure"));
		Assert.StartsWith("Ah!!! Time Over", Text("labelFailureMsg"));
		Assert.Equal(Vector3.zero, Truck.transform.position);

		// Losing a life straight after restart ends the game, and no coins are stored.
		Do("unhold UpArrow", "click SimulM OnRestartButtonClicked", "wait 4.5", "click SimulM OnCloseMessagePanel", "click SimulM DeductLife", "wait 1.1");
		Assert.True(Active("PanelResultFailure"));
		Assert.StartsWith("Oh!!! Game Over", Text("labelFailureMsg"));
		Assert.Equal(0, PlayerPrefs.GetInt("PREFS_TOT_COINS"));
	}

	[Fact]
	public void GearsTunnelOverspeedControlsAndPause()
	{
		Begin();
		// In reverse, UpArrow moves the truck backwards past z = -1.
		Do("click SimulM ToggleGear", "hold UpArrow", "wait 1", "key LeftControl", "wait 0.1");
		Assert.True(Active("RevGear") && !Active("DriveGear"));
		Assert.True(Truck.transform.position.z < -1);
		Do("unhold UpArrow", "hold DownArrow", "wait 1", "unhold DownArrow", "key LeftControl", "wait 0.1");
		Assert.True(Active("DriveGear") && !Active("RevGear"));

		RCC_CarControllerV3 car = Truck.GetComponent<RCC_CarControllerV3>();
		// About 2.5 s of full throttle gives headlights, a camera height of 4 and the overspeed
		// label. One second later both lights and height revert, and braking clears the label.
		Do("hold UpArrow", "wait 2.5");
		Assert.True(car.headLightsOn);
		Assert.Equal(4f, Find<RCC_Camera>("RCCCam").height);
		Assert.True(Active("labelOverspeed"));
		Do("wait 1");
		Assert.False(car.headLightsOn);
		Assert.Equal(2.5f, Find<RCC_Camera>("RCCCam").height);
		Do("unhold UpArrow", "hold DownArrow", "wait 2", "unhold DownArrow");
		Assert.False(Active("labelOverspeed"));

		// Mode 2 turns off accelerometer and steering-wheel steering and highlights the second
		// control button.
		Do("click SimulM SetPlayerControl 2");
		Assert.False(RCC_Settings.Instance.useAccelerometerForSteering || RCC_Settings.Instance.useSteeringWheelForSteering);
		Assert.Equal(Color.green, Find<GameSimulationManager>("SimulM").tutoControlButtons[1].image.color);
		float left = TimeLeft;
		Do("click SimulM OnPauseButtonClicked");
		Assert.Equal(Color.green, Find<Image>("controlButtons1").color);
		Assert.Equal(Color.white, Find<Image>("controlButtons0").color);
		Assert.True(Active("PanelPause") && !Active("All Audio Sources"));
		Do("wait 1", "click SimulM OnResumeButtonClicked", "wait 1");
		Assert.True(Active("PanelGame") && Active("All Audio Sources"));
		// Pausing holds the clock, so one paused and one running second take off only about 1 s.
		Assert.InRange(TimeLeft, left - 1.05f, left - 0.95f);
		Do("click SimulM OnPauseButtonClicked", "click SimulM OnHomeButtonClicked");
		Assert.Equal("SceneHome", Engine.sceneName);
		// Going home leaves music and effects at full volume.
		Assert.True(Find<AudioSource>("bgm").volume == 1 && Find<AudioSource>("sfx").volume == 1);
	}
}
