// SceneHighway1: the race. InfRacer_GameManager (GameM) with its HUD, controls, pause, continue,
// in-app and result panels, cameras, weather, player sounds and traffic prefabs; PlatformManager
// laying the road chunks, ExtraSFXManager (esfx), the police helicopter with its health drop, the
// stage badge (SetUIBasedOnMode), the level intro animation and GameData (static settings only).
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;

public static partial class SceneHighway1
{
	/// <summary>
	/// Creates GameM and the 1280 by 720 canvas first, then the helpers fill gm's fields in turn:
	/// HUD and panels on the canvas, world objects at the scene root, and the traffic prefab array
	/// last.
	/// </summary>
	public static void Build()
	{
		InfRacer_GameManager gm = B.Obj<InfRacer_GameManager>("GameM", null, "GameM");
		RectTransform canvas = B.Obj<Canvas>("CanvasRect").gameObject.AddComponent<RectTransform>();
		canvas.sizeDelta = new Vector2(1280, 720);
		gm.CanvasRect = canvas;
		Hud(gm, canvas);
		Panels(gm, canvas);
		World(gm);
		gm.TrafficVehs = Traffic();
	}

	/// <summary>Labels named after the manager's fields, set into them.</summary>
	static void Labels(InfRacer_GameManager gm, Transform parent, params string[] fields)
	{
		// Each string is both the label's name and the name of the gm field it is set into, so it
		// must be spelled exactly as that field.
		foreach (string f in fields) B.Set(gm, f, B.Label(f, parent));
	}

	/// <summary>
	/// Adds an InputControlButton to a new button and sets which input it reports; callers keep the
	/// result only where gm needs it.
	/// </summary>
	static InputControlButton Control(string name, Transform parent, InputControlButton.InputType type)
	{
		GameObject g = B.Button(name, parent).gameObject;
		InputControlButton b = g.AddComponent<InputControlButton>();
		b.inputT = type;
		return b;
	}

	static void Hud(InfRacer_GameManager gm, Transform canvas)
	{
		// Every HUD element below hangs under PanelGame.
		gm.PanelGame = B.Panel("PanelGame", canvas, true);
		Transform game = gm.PanelGame.transform;
		gm.ScorePanel = B.Obj("ScorePanel", game);
		Labels(gm, gm.ScorePanel.transform, "labelScore");
		gm.CloseCallsPanel = B.Obj("CloseCallsPanel", game);
		Labels(gm, gm.CloseCallsPanel.transform, "labelCloseCalls");
		gm.GameTimerPanel = B.Obj("GameTimerPanel", game);
		Labels(gm, gm.GameTimerPanel.transform, "labelGameTimer");
		// The two timer panels are created with an Animator, while the score, close-call and game
		// timer panels are plain objects, each holding just its own label.
		gm.HiSpeedTimerPanel = B.Obj<Animator>("HiSpeedTimerPanel", game).gameObject;
		Labels(gm, gm.HiSpeedTimerPanel.transform, "labelHiSpeedTimer");
		gm.OppLaneTimerPanel = B.Obj<Animator>("OppLaneTimerPanel", game).gameObject;
		Labels(gm, gm.OppLaneTimerPanel.transform, "labelOppLaneTimer");
		Labels(gm, game, "labelDist", "labelSpeed", "labelCashEarned", "labelThievesKilled", "labelNOSPercent");
		gm.pbNOSPercent = B.Slider("pbNOSPercent", game);
		gm.pbDriverHealth = B.Slider("pbDriverHealth", game);
		// The two progress bars get an extra 0 argument and are hidden straight after creation.
		gm.pbPlayerProgress = B.Slider("pbPlayerProgress", game, 0);
		gm.pbEnemyProgress = B.Slider("pbEnemyProgress", game, 0);
		gm.pbPlayerProgress.gameObject.SetActive(false);
		gm.pbEnemyProgress.gameObject.SetActive(false);
		gm.UISignal = B.Obj<Animator>("UISignal", game).gameObject;
		gm.UISignalRed = B.Obj("UISignalRed", gm.UISignal.transform, null, false);
		gm.UISignalGreen = B.Obj("UISignalGreen", gm.UISignal.transform);
		gm.PopupInfoPanel = B.Obj<Image>("PopupInfoPanel", game, null, false);
		gm.PopupInfoPanel.gameObject.AddComponent<Animator>();
		gm.spriteStop = B.Sprite("spriteStop");
		gm.spriteGo = B.Sprite("spriteGo");
		gm.spriteTrafficViolated = B.Sprite("spriteTrafficViolated");
		gm.TextCloseCalls = B.Label("TextCloseCalls", game, "CLOSE CALL");
		gm.debugText = B.Label("debugText", game);
		gm.debugText.gameObject.SetActive(false);
		gm.nosTexture = B.Obj<CanvasGroup>("nosTexture", game);
		// Alpha 0 keeps the NOS overlay invisible until something raises it.
		gm.nosTexture.alpha = 0;
		gm.buttonShoot = B.Button("buttonShoot", game).gameObject;
		gm.buttonKick = B.Button("buttonKick", game).gameObject;
		gm.buttonHit = B.Button("buttonHit", game).gameObject;
		gm.crossHair = B.Obj<Image>("crossHair", game).gameObject;
		gm.NOSInstructions = B.Obj("NOSInstructions", game, null, false);

		// Accel is the only drive control whose button is not stored on gm; brake and NOS are.
		Control("ButtonAccel", game, InputControlButton.InputType.Accel);
		gm.ipCtrlBrakeButton = Control("ButtonBrake", game, InputControlButton.InputType.Brake);
		gm.ipCtrlNOSButton = Control("ButtonNOS", game, InputControlButton.InputType.NOS);
		gm.PanelTilt = B.Panel("PanelTilt", game);
		gm.PanelTouch = B.Panel("PanelTouch", game);
		// Left and right sit under PanelTouch, not directly under PanelGame.
		Control("ButtonLeft", gm.PanelTouch.transform, InputControlButton.InputType.Left);
		Control("ButtonRight", gm.PanelTouch.transform, InputControlButton.InputType.Right);

		SetUIBasedOnMode badge = B.Obj<SetUIBasedOnMode>("SetUIBasedOnMode", game);
		badge.gameModeImg = badge.gameObject.AddComponent<Image>();
		// Three mode sprites feed the single gameModeImg added just above.
		badge.gameModes = new[] { B.Sprite("gameModes0"), B.Sprite("gameModes1"), B.Sprite("gameModes2") };
	}

	static void Panels(InfRacer_GameManager gm, Transform canvas)
	{
		gm.PanelBlack = B.Panel("PanelBlack", canvas, true);
		gm.PanelBlack.AddComponent<CanvasGroup>();
		// AddComponent returns the CanvasGroup, so the field holds it rather than the panel, and
		// alpha 0 starts the accident panel transparent.
		gm.PanelAccidentCanvasGrp = B.Panel("PanelAccidentCanvasGrp", canvas, true).AddComponent<CanvasGroup>();
		gm.PanelAccidentCanvasGrp.alpha = 0;
		gm.PanelPause = B.Panel("PanelPause", canvas);
		// The pause panel and the control panel each get two buttons, stored as separate arrays on
		// gm.
		gm.controlButtons = new[] { B.Button("controlButtons0", gm.PanelPause.transform), B.Button("controlButtons1", gm.PanelPause.transform) };
		gm.PanelControl = B.Panel("PanelControl", canvas);
		gm.tutoControlButtons = new[] { B.Button("tutoControlButtons0", gm.PanelControl.transform), B.Button("tutoControlButtons1", gm.PanelControl.transform) };

		gm.PanelContinue = B.Panel("PanelContinue", canvas);
		Transform cont = gm.PanelContinue.transform;
		Labels(gm, cont, "totalRewardCoins", "neededRewardCoins");
		gm.pbContinueTimer = B.Slider("pbContinueTimer", cont);
		gm.ButtonWatchVideo = B.Button("ButtonWatchVideo", cont).gameObject;

		gm.PanelInApp = B.Panel("PanelInApp", canvas);
		Labels(gm, gm.PanelInApp.transform, "totalRewardCoinsInAppPanel");
		// Each string is both the button's name and its gm field, and every button also gets its
		// own Image_AP child.
		foreach (string f in new[] { "Button50C", "Button200C", "Button500C" })
		{
			GameObject b = B.Button(f, gm.PanelInApp.transform).gameObject;
			B.Obj("Image_AP", b.transform, null, false);
			B.Set(gm, f, b);
		}

		gm.PanelResult = B.Panel("PanelResult", canvas);
		Transform res = gm.PanelResult.transform;
		// Ten result labels, each string also naming the gm field it fills.
		Labels(gm, res, "labelResScore", "labelResCloseCalls", "labelResDist", "labelResDistPts", "labelResHiSpeed", "labelResHiSpeedPts",
			"labelResCoinsEarned", "labelResTotCoins", "labelResHighScore", "labelResultThievesKilled");
		gm.highScoreBatch = B.Obj("highScoreBatch", res, null, false);
		gm.MissionSuccess = B.Obj("MissionSuccess", res, null, false);
		gm.MissionFailure = B.Obj("MissionFailure", res, null, false);
		gm.buttonDoubleCash = B.Button("buttonDoubleCash", res).gameObject;
	}

	static void World(InfRacer_GameManager gm)
	{
		// Four lanes 3.5 apart and centred on x 0: -5.25 + 3.5 = -1.75, and so on up to 5.25.
		gm.LanePoints = new[] { -5.25f, -1.75f, 1.75f, 5.25f };
		gm.initRot = Quaternion.identity;
		gm.RearCam = B.Obj<Camera>("RearCam").gameObject;
		gm.RearCam.AddComponent<SmoothFollow>();
		// Placed 3 up and 7 behind the origin.
		gm.RearCam.transform.position = new Vector3(0, 3, -7);
		gm.TopCam = B.Obj<Camera>("TopCam").gameObject;
		gm.TopCam.AddComponent<SmoothFollowSide>();
		gm.TopCam.transform.position = new Vector3(0, 15, 0);
		// 15 up and pitched 90 degrees, so it looks straight down.
		gm.TopCam.transform.rotation = Quaternion.Euler(90, 0, 0);
		gm.weatherMaterials = new Material[4];
		// Four weather materials, weatherMaterials0 to weatherMaterials3.
		for (int i = 0; i < 4; i++) gm.weatherMaterials[i] = B.Material("weatherMaterials" + i);
		gm.daySkybox = B.Obj("daySkybox");
		gm.eveSkybox = B.Obj("eveSkybox");
		gm.nightSkybox = B.Obj("nightSkybox");
		gm.overcastSkybox = B.Obj("overcastSkybox");
		gm.dirLight = B.Obj<Light>("dirLight");
		gm.rainParticle = B.Obj<ParticleSystem>("rainParticle").gameObject;

		// the player's sources: engine (plays on awake), horn, death, (unused), close call, (unused), NOS
		gm.PlayerVFXObj = B.Obj("PlayerVFXObj");
		// loop is true only for engineClip and nosClip; the null entries keep the seven slots in
		// the order given above.
		foreach (string clip in new[] { "engineClip", null, "deathClip", null, null, null, "nosClip" })
			B.Audio(gm.PlayerVFXObj, clip).loop = clip == "engineClip" || clip == "nosClip";
		// GetComponent returns a single AudioSource, so only that one gets playOnAwake.
		gm.PlayerVFXObj.GetComponent<AudioSource>().playOnAwake = true;
		gm.hornClip = new[] { B.Clip("hornClip0"), B.Clip("hornClip1") };
		gm.closeCallsClip = B.Clip("closeCallsClip");

		PlatformManager road = B.Obj<PlatformManager>("PlatformManager");
		road.gameObject.AddComponent<CurvedWorld_Controller>();
		// minNoOfPlatform 3 is the one setting given to the road manager.
		road.minNoOfPlatform = 3;
		ExtraSFXManager esfx = B.Obj<ExtraSFXManager>("esfx", null, "esfx");
		B.Audio(esfx.gameObject);
		esfx.sirenClip = B.Clip("sirenClip");

		PoliceHelicopter heli = B.Obj<PoliceHelicopter>("PoliceHelicopter");
		B.Audio(heli.gameObject, "heliClip");
		heli.prefabHealth = Engine.Template(() =>
		{
			InfRcaer_Powerup health = B.Obj<InfRcaer_Powerup>("prefabHealth");
			// Centre y 1 is half the height 2, so the 4 by 2 by 2 box's bottom is at local y 0.
			B.Box(health.gameObject, new Vector3(0, 1, 0), new Vector3(4, 2, 2), true);
			health.powerupParticles = Engine.Template(() => B.Obj("powerupParticles"));
			return health.gameObject;
		});
		// GameData is created with no fields set.
		B.Obj<GameData>("GameData");
		PlayLevelIntroAnim intro = B.Obj<PlayLevelIntroAnim>("PlayLevelIntroAnim");
		intro.gameObject.AddComponent<Animation>();
		// animName is set to LevelIntro, alongside the Animation added above.
		intro.animName = "LevelIntro";
	}
}
