// SceneLoadingChallenge: fades in to SceneSimulation. SceneSimulation: the truck level the challenges
// menu chose (PREFS_SEL_CHALLENGE is the truck's VehId): destinations along a road north of the
// start (a metre either side), a tunnel on the first leg, and the simulation manager with its panels.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only fades from PanelLoading to SceneSimulation.
/// </summary>
public static class SceneLoadingChallenge
{
	public static void Build()
	{
		B.Fade("PanelLoading", "SceneSimulation");
	}
}

public static class SceneSimulation
{
	/// <summary>Metres between destinations (one leg: Up held 3 s, Down held 1.5 s).</summary>
	public const float Leg = 45f;
	/// <summary>
	/// The tunnel triggers sit at z 12 and 36, both inside the first leg from 0 to 45.
	/// </summary>
	public const float TunnelEntry = 12f, TunnelExit = 36f;

	public static void Build()
	{
		// A missing pref reads 1, and out-of-range values clamp, so 0 gives 1 and any value above
		// Trucks.Count gives Trucks.Count.
		int vehId = Mathf.Clamp(PlayerPrefs.GetInt("PREFS_SEL_CHALLENGE", 1), 1, Trucks.Count);
		GameSimulationManager m = B.Obj<GameSimulationManager>("SimulM", null, "SimulM");
		m.VehId = vehId;
		// 180 seconds matches the 3 minutes in the first message and the 180.00 timer label.
		m.levelTimeInSecs = 180;
		m.msgs = new[] { "Find the destination and\nunload the truck within 3 mins.", "Well done!\nFollow the arrow to the next destination." };
		m.initPosRef = B.Obj("initPosRef");
		// One destination for the Trucks.SingleDestination truck, three for any other.
		m.destinations = new GameObject[vehId == Trucks.SingleDestination ? 1 : 3];
		for (int i = 0; i < m.destinations.Length; i++)
		{
			m.destinations[i] = B.Obj("destinations" + i, null, "destination");
			// Each leg moves 45 north and the side alternates: i 0 gives (1, 0, 45), i 1 gives
			// (-1, 0, 90), i 2 gives (1, 0, 135).
			m.destinations[i].transform.position = new Vector3(i % 2 == 0 ? 1 : -1, 0, Leg * (i + 1));
			m.destinations[i].AddComponent<DestinationInfo>().msg = "Destination " + (i + 1);
		}
		m.destiGlow = B.Obj("destiGlow");
		m.loadSandParticle = B.Obj("loadSandParticle");
		Trigger<TunnelEntryTrigger>(TunnelEntry);
		Trigger<TunnelExitTrigger>(TunnelExit);
		m.IntroCam = B.Obj("IntroCam");
		m.rccCamScript = B.Obj<RCC_Camera>("RCCCam");
		// RCCCam holds the object of the same RCC_Camera kept in rccCamScript.
		m.RCCCam = m.rccCamScript.gameObject;

		Transform canvas = B.Obj<Canvas>("Canvas").transform;
		m.PanelGame = B.Panel("PanelGame", canvas);
		Transform game = m.PanelGame.transform;
		m.labelTimer = B.Label("labelTimer", game, "180.00");
		m.labelOverspeed = B.Label("labelOverspeed", game, "Over speed!").gameObject;
		// The overspeed label starts hidden.
		m.labelOverspeed.SetActive(false);
		m.DRGearShaft = B.Button("DRGearShaft", game).gameObject;
		m.DriveGear = B.Label("DriveGear", game, "D").gameObject;
		m.RevGear = B.Label("RevGear", game, "R").gameObject;
		m.ShowLifeBar = true;
		m.LifeBars = new Image[3];
		m.LifeBarSprites = new[] { B.Sprite("LifeBarSprites0"), B.Sprite("LifeBarSprites1") };
		// All three life bars start on the first of the two sprites.
		for (int i = 0; i < 3; i++) (m.LifeBars[i] = B.Obj<Image>("LifeBars" + i, game)).sprite = m.LifeBarSprites[0];

		m.PanelPause = B.Panel("PanelPause", canvas);
		m.controlButtons = Buttons("controlButtons", m.PanelPause.transform);
		m.PanelResultSuccess = B.Panel("PanelResultSuccess", canvas);
		m.labelCoinsEarned = B.Label("labelCoinsEarned", m.PanelResultSuccess.transform, "0");
		m.Stars = new GameObject[3];
		// Three star labels, all hidden at first.
		for (int i = 0; i < 3; i++) (m.Stars[i] = B.Label("Stars" + i, m.PanelResultSuccess.transform, "*").gameObject).SetActive(false);
		m.PanelResultFailure = B.Panel("PanelResultFailure", canvas);
		m.labelFailureMsg = B.Label("labelFailureMsg", m.PanelResultFailure.transform);
		m.PanelBlack = B.Panel("PanelBlack", canvas, true);
		m.PanelBlack.AddComponent<CanvasGroup>();
		m.PanelControl = B.Panel("PanelControl", canvas);
		m.tutoControlButtons = Buttons("tutoControlButtons", m.PanelControl.transform);
		m.PanelMsg = B.Panel("PanelMsg", canvas);
		m.labelMessage = B.Label("labelMessage", m.PanelMsg.transform);
	}

	/// <summary>A trigger wall across the road at z.</summary>
	static void Trigger<T>(float z) where T : Component
	{
		// Named after the trigger type, such as TunnelEntryTrigger, and placed at x 0 on the road.
		T t = B.Obj<T>(typeof(T).Name);
		t.transform.position = new Vector3(0, 0, z);
		BoxCollider c = t.gameObject.AddComponent<BoxCollider>();
		// The wall is 12 across, 6 high and 1 deep.
		c.size = new Vector3(12, 6, 1);
		c.isTrigger = true;
	}

	/// <summary>
	/// Makes three buttons named field0 to field2, such as controlButtons1.
	/// </summary>
	static Button[] Buttons(string field, Transform parent)
	{
		Button[] a = new Button[3];
		for (int i = 0; i < 3; i++) a[i] = B.Button(field + i, parent);
		return a;
	}
}
