// SceneGarage: the bike on show with its specs, upgrades, paint and horns; the race set-up panels
// (game mode, stage and weather); the intro, unlock popups, free cash, store, settings and starter pack.
using UnityEngine;
using UnityEngine.UI;

public static class SceneGarage
{
	public static void Build()
	{
		GarageManager gm = B.Obj<GarageManager>("GarageM", null, "GarageM");
		gm.PlayerVehicles = Resources.LoadAll<GameObject>("MyBikes");
		gm.playerVehRef = B.Obj("playerVehRef");
		gm.cameraVehRef = B.Obj("cameraVehRef");
		gm.orbitCam = B.Obj("orbitCam");
		gm.orbitCam.AddComponent<Camera>();
		gm.orbitCam.AddComponent<bl_CameraOrbit>();
		Transform canvas = B.Obj<Canvas>("Canvas").transform;
		gm.labelTotCoins = new Text[5];

		// The bike on show: name, price, browse and unlock buttons, the options of an owned bike, its specs.
		Transform garage = (gm.PanelGarage = B.Panel("PanelGarage", canvas, true)).transform;
		gm.labelTotCoins[0] = B.Label("labelTotCoins0", garage);
		gm.labelTotGoldCoins = B.Label("labelTotGoldCoins", garage);
		gm.labelPlayerName = B.Label("labelPlayerName", garage);
		gm.vehName = B.Label("vehName", garage);
		gm.vehPrice = B.Label("vehPrice", garage);
		gm.NextButton = B.Button("NextButton", garage).gameObject;
		gm.VehUnlockButton = B.Button("VehUnlockButton", garage, false).gameObject;
		ClickObj<NextVehicleButton>(garage);
		ClickObj<PrevVehicleButton>(garage);
		gm.ButtonBuyDecal = B.Button("ButtonBuyDecal", garage, false).gameObject;
		gm.DecalPrice = B.Label("DecalPrice", gm.ButtonBuyDecal.transform);
		gm.ButtonBuyHorn = B.Button("ButtonBuyHorn", garage, false).gameObject;
		gm.HornPrice = B.Label("HornPrice", gm.ButtonBuyHorn.transform);
		gm.ButtonCancel = B.Button("ButtonCancel", garage, false).gameObject;

		Transform options = (gm.PanelOptions = B.Panel("PanelOptions", garage, true)).transform;
		gm.SelectorPaint = B.Obj("SelectorPaint", options, null, false);
		gm.SelectorHorn = B.Obj("SelectorHorn", options, null, false);
		gm.SelectorSpeed = B.Obj("SelectorSpeed", options);
		Transform paint = (gm.PanelPaint = B.Panel("PanelPaint", options)).transform;
		gm.DecalLocks = B.Objs("DecalLocks", GameData.DECAL_PRICE.Length, paint);
		gm.DecalSelButtons = B.Objs("DecalSelButtons", GameData.DECAL_PRICE.Length, paint, false);
		Transform horn = (gm.PanelHorn = B.Panel("PanelHorn", options)).transform;
		gm.HornLocks = B.Objs("HornLocks", GameData.HORN_PRICE.Length, horn);
		gm.HornSelButtons = B.Objs("HornSelButtons", GameData.HORN_PRICE.Length, horn, false);
		Transform speed = (gm.PanelSpeed = B.Panel("PanelSpeed", options, true)).transform;
		gm.UpgradeItemsLockImgs = B.Objs("UpgradeItemsLockImgs", MyUpgradableItems.itemCodes.Length, speed);
		gm.UpgradeItemSelectedImgs = B.Objs("UpgradeItemSelectedImgs", MyUpgradableItems.itemCodes.Length, speed, false);

		Transform spec = (gm.PanelSpec = B.Panel("PanelSpec", garage, true)).transform;
		string[] bar = { "Speed", "Power", "Braking", "Handling" }, stat = { "speed", "power", "brake", "handling" };
		for (int i = 0; i < 4; i++)
		{
			string cap = char.ToUpper(stat[i][0]) + stat[i].Substring(1);
			B.Set(gm, "pb" + bar[i], B.Slider("pb" + bar[i], spec, 0));
			B.Set(gm, "cur" + bar[i], B.Label("cur" + bar[i], spec));
			B.Set(gm, "max" + bar[i], B.Label("max" + bar[i], spec));
			B.Set(gm, stat[i] + "Tick", B.Obj(stat[i] + "Tick", spec, null, false));
			B.Set(gm, "inc" + cap + "Button", B.Button("inc" + cap + "Button", spec).gameObject);
			B.Set(gm, stat[i] + "UpgradePrice", B.Label(stat[i] + "UpgradePrice", spec));
		}
		gm.InfoExtraCash = B.Obj("InfoExtraCash", spec, null, false);
		gm.labelExtraCashPercent = B.Label("labelExtraCashPercent", gm.InfoExtraCash.transform);
		gm.InfoExtraLives = B.Obj("InfoExtraLives", spec, null, false);
		gm.labelExtraLives = B.Label("labelExtraLives", gm.InfoExtraLives.transform);

		// Race set-up: challenge type and direction, then stage and weather.
		Transform mode = (gm.PanelGameMode = B.Panel("PanelGameMode", canvas)).transform;
		gm.labelTotCoins[1] = B.Label("labelTotCoins1", mode);
		gm.textChallengeName = B.Label("textChallengeName", mode);
		gm.labelHiScoreOneWay = B.Label("labelHiScoreOneWay", mode);
		gm.labelHiScoreTimer = B.Label("labelHiScoreTimer", mode);
		gm.labelHiScoreZombie = B.Label("labelHiScoreZombie", mode);
		gm.ChallengeLocks = B.Objs("ChallengeLocks", GameData.CHALLENGES_NAMES.Length, mode);
		gm.ChallengeSelButtons = B.Objs("ChallengeSelButtons", GameData.CHALLENGES_NAMES.Length, mode, false);
		gm.DirButtons = B.Objs("DirButtons", 2, mode);
		gm.DirLocks = new GameObject[2];
		for (int i = 0; i < 2; i++) gm.DirLocks[i] = B.Obj("DirLocks" + i, gm.DirButtons[i].transform);
		gm.DirSelButtons = B.Objs("DirSelButtons", 2, mode, false);

		Transform envi = (gm.PanelEnviSel = B.Panel("PanelEnviSel", canvas)).transform;
		gm.labelTotCoins[2] = B.Label("labelTotCoins2", envi);
		gm.EnviLocks = B.Objs("EnviLocks", GameData.ENVI_PRICE.Length, envi);
		gm.EnviSelButtons = B.Objs("EnviSelButtons", GameData.ENVI_PRICE.Length, envi, false);
		gm.WeatherLocks = B.Objs("WeatherLocks", 4, envi);
		gm.WeatherSelButtons = B.Objs("WeatherSelButtons", 4, envi, false);

		// The first entry's intro (VehManager), the popups.
		GameObject truck = gm.PanelTruckManager = B.Panel("PanelTruckManager", canvas);
		VehManager intro = truck.AddComponent<VehManager>();
		intro.PanelTruckManager = truck;
		intro.IntroSeq = B.Objs("IntroSeq", 1, truck.transform);
		intro.inpName = B.Obj<InputField>("inpName", intro.IntroSeq[0].transform);
		intro.inpName.onEndEdit.AddListener(gm.UpdatePlayerName);

		Transform unlock = (gm.PanelUnlockPopup = B.Panel("PanelUnlockPopup", canvas)).transform;
		gm.labelUnlockAmt = B.Label("labelUnlockAmt", unlock);
		ClickObj<UnlockVehYesButton>(unlock);
		gm.PanelNotEnoughPopup = B.Panel("PanelNotEnoughPopup", canvas);
		gm.labelTotCoins[4] = B.Label("labelTotCoins4", gm.PanelNotEnoughPopup.transform);

		// Free cash, store, settings, starter pack.
		Transform cash = (gm.PanelFreeCash = B.Panel("PanelFreeCash", canvas)).transform;
		gm.labelTotCoins[3] = B.Label("labelTotCoins3", cash);
		gm.fbButton = B.Button("fbButton", cash);
		gm.twitterButton = B.Button("twitterButton", cash);
		gm.AppButtons = B.Objs("AppButtons", GameData.appBundleIds.Length, cash);

		Transform store = (gm.PanelStore = B.Panel("PanelStore", canvas)).transform;
		Text storeCoins = B.Label("labelTotCoins", store);
		storeCoins.gameObject.AddComponent<OnLoadGetPrefs>().labelTotCoins = storeCoins;
		foreach (string b in new[] { "Button500K", "Button50C", "Button200C", "Button500C" })
		{
			GameObject button = B.Button(b, store).gameObject;
			B.Obj("Image_AP", button.transform, null, false);
			B.Set(gm, b, button);
		}
		gm.ButtonUnlockAll = B.Button("ButtonUnlockAll", store).gameObject;

		Transform settings = (gm.PanelSettings = B.Panel("PanelSettings", canvas)).transform;
		gm.sfxVolumeSlider = B.Slider("sfxVolumeSlider", settings);
		gm.bgmVolumeSlider = B.Slider("bgmVolumeSlider", settings);
		gm.controlButtons = new[] { B.Button("controlButtons0", settings), B.Button("controlButtons1", settings) };
		gm.PanelStarterPack = B.Panel("PanelStarterPack", canvas);
	}

	/// <summary>An object clicked as a 3D button: SimpleButton turns the mouse-up into OnClick for T.</summary>
	static void ClickObj<T>(Transform parent) where T : Component
	{
		GameObject g = B.Obj(typeof(T).Name, parent);
		g.AddComponent<I2.Loc.SimpleButton>();
		g.AddComponent<T>();
	}
}
