/*
 * Runs the garage scene. It shows one vehicle prefab at a time at a fixed display point and lets
 * the player cycle vehicles and change paint (decals), horns and stat upgrades. It also drives the
 * menus from garage to game mode to environment selection before a level loads. All lasting state
 * is kept in PlayerPrefs values and PlayerPrefsX arrays indexed by a 1-based id minus one;
 * handlers read a whole array, change one slot and write it back, and the UI is redrawn from those
 * arrays. Purchases take two steps: a Show...Popup method checks the balance and records a code in
 * curItemCode, then OnUnlockYesClicked dispatches that code to an Unlock method, which checks
 * again and deducts the coins. Plugin, music and sound calls run only when their tagged scene
 * objects were found in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageManager : MonoBehaviour {
	/// <summary>
	/// Only its Length is read here, as the upper bound when cycling vehicle ids. LoadVehData
	/// refills it with every prefab in the MyBikes resources folder, and that load order sets which
	/// stored slot belongs to which prefab.
	/// </summary>
	public GameObject[] PlayerVehicles;
	/// <summary>
	/// 1-based id of the vehicle on show. Every per-vehicle array is read at currentVehId - 1, and
	/// the spawned prefab is MyBike plus this id.
	/// </summary>
	private int currentVehId;
	/// <summary>
	/// 1-based index into the shown vehicle's vehTextures. The color arrows wrap it, and
	/// LoadCurrentVehSpecs resets it from the saved decal for color-changeable vehicles.
	/// </summary>
	private int currentColorId = 1;

	/// <summary>
	/// Every coin update writes the same balance into elements 0 to 4, so the array must hold at
	/// least five labels.
	/// </summary>
	public Text[] labelTotCoins; 
	public Text labelTotGoldCoins; 
	public GameObject NextButton;
	public Text vehName;

	public Slider pbSpeed;
	public Text curSpeed;
	public Text maxSpeed;
	public GameObject speedTick;
	public GameObject incSpeedButton;
	public Text speedUpgradePrice;

	public Slider pbPower;
	public Text curPower;
	public Text maxPower;
	public GameObject powerTick;
	public GameObject incPowerButton;
	public Text powerUpgradePrice;

	public Slider pbBraking;
	public Text curBraking;
	public Text maxBraking;
	public GameObject brakeTick;
	public GameObject incBrakeButton;
	public Text brakeUpgradePrice;

	public Slider pbHandling;
	public Text curHandling;
	public Text maxHandling;
	public GameObject handlingTick;
	public GameObject incHandlingButton;
	public Text handlingUpgradePrice;

	public Text vehPrice;
	public GameObject VehUnlockButton; 

	private bool isPC;
	private GameObject playerVeh;
	/// <summary>
	/// MyVehicleProp of the vehicle on show, fetched by LoadCurrentVehSpecs. The color, horn and
	/// cancel handlers dereference it, so a vehicle must already be loaded when they run.
	/// </summary>
	private MyVehicleProp curVehProp;
	/// <summary>
	/// Spawned vehicles copy this object's position and rotation. The orbit camera targets
	/// cameraVehRef rather than the vehicle itself.
	/// </summary>
	public GameObject playerVehRef;
	public GameObject cameraVehRef;

	/// <summary>
	/// Found by tag in Start. When one is null, the matching manager singleton is never called.
	/// </summary>
	private GameObject bgmObj;
	private GameObject sfxObj;

	public GameObject orbitCam;

	public GameObject PanelPaint;
	public GameObject PanelHorn;
	public GameObject PanelSpeed;
	public GameObject PanelSpec;
	public GameObject SelectorPaint;
	public GameObject SelectorHorn;
	public GameObject SelectorSpeed;
	public GameObject PanelGarage;
	public GameObject PanelGameMode;
	public GameObject PanelEnviSel;
	public GameObject PanelTruckManager;
	public GameObject PanelUnlockPopup;
	public GameObject PanelNotEnoughPopup;
	public GameObject PanelFreeCash;
	public GameObject PanelStore;
	public GameObject PanelSettings;
	public GameObject PanelOptions;

	public GameObject ButtonBuyDecal;
	public Text DecalPrice;
	public GameObject ButtonBuyHorn;
	public Text HornPrice;
	public GameObject ButtonCancel;

	/// <summary>
	/// Purchase waiting for confirmation. Codes 1 to 6 are upgrade items, 99 a vehicle, 101 a
	/// stage, 102 a challenge, 103 a direction, 104 a weather, 801 a decal and 802 a horn. It
	/// starts at -1 until a popup sets it.
	/// </summary>
	private int curItemCode = -1;
	public Text labelUnlockAmt;
	public Text labelHiScoreOneWay;
	public Text labelHiScoreZombie;
	public Text labelHiScoreTimer;
	public Text labelPlayerName;

	/// <summary>
	/// Decal or horn last previewed while still locked. The decal and horn popups and unlock
	/// methods price and unlock these ids, not the saved ones.
	/// </summary>
	private int tempDecalId;
	private int tempHornId;

	public Text textChallengeName;

	public GameObject[] UpgradeItemsLockImgs;
	public GameObject[] UpgradeItemSelectedImgs;

	public GameObject[] ChallengeLocks;
	public GameObject[] ChallengeSelButtons;
	/// <summary>
	/// 1-based selections. The stage and challenge popups overwrite these two with the item on
	/// offer, and CloseUnlockPopup or Escape restore them from PlayerPrefs.
	/// </summary>
	private int curEnviId = 1;
	private int curChallengeId = 1;

	public GameObject[] DirButtons;
	public GameObject[] DirLocks;
	public GameObject[] DirSelButtons;
	/// <summary>
	/// -1 until LoadLastSelectedPreferences reads the stored choice. The weather, decal and horn
	/// ids below follow the same rule.
	/// </summary>
	private int curDirId = -1;

	public GameObject[] EnviSelButtons;
	public GameObject[] EnviLocks;

	public GameObject[] WeatherLocks;
	public GameObject[] WeatherSelButtons;
	private int curWeatherId = -1;

	public GameObject[] DecalLocks;
	public GameObject[] DecalSelButtons;
	private int curDecalId = -1;

	public GameObject[] HornLocks;
	public GameObject[] HornSelButtons;
	private int curHornId = -1;

	public Slider sfxVolumeSlider;
	public Slider bgmVolumeSlider;

	public Button[] controlButtons;

	public GameObject InfoExtraCash;
	public Text labelExtraCashPercent;
	public GameObject InfoExtraLives;
	public Text labelExtraLives;

	private GameObject plugObj;

	public Button fbButton;
	public Button twitterButton;
	public GameObject[] AppButtons;

	public GameObject Button500K;
	public GameObject Button50C;
	public GameObject Button200C;
	public GameObject Button500C;
	public GameObject ButtonUnlockAll;
	public GameObject PanelStarterPack;
	/// <summary>
	/// Garage visits including the current one, saved in Start. CheckPurchasedItems uses it to hold
	/// back the starter pack offer during the first three visits.
	/// </summary>
	private int garageEntryCount;

	void Start() 
	{
		// A tag lookup returns null when the scene lacks that object; later checks of these fields
		// then skip the manager calls.
		bgmObj = GameObject.FindGameObjectWithTag ("bgm");
		sfxObj = GameObject.FindGameObjectWithTag ("sfx");
		plugObj = GameObject.FindGameObjectWithTag ("plug");

		// Both volumes default to 1.0 when nothing has been stored yet.
		sfxVolumeSlider.value=PlayerPrefs.GetFloat("PREFS_SFX_VOL",1.0f);
		bgmVolumeSlider.value=PlayerPrefs.GetFloat("PREFS_BGM_VOL",1.0f);

		// The same balance goes to all five coin labels so every panel shows it.
		int coins = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		labelTotCoins [0].text = coins.ToString ();
		labelTotCoins [1].text = coins.ToString ();
		labelTotCoins [2].text = coins.ToString ();
		labelTotCoins [3].text = coins.ToString ();
		labelTotCoins [4].text = coins.ToString ();

		int goldCoins = PlayerPrefs.GetInt ("PREFS_TOT_REWARDCOINS", 0);
		labelTotGoldCoins.text = goldCoins.ToString ();

		// Two counters grow on each Start, a general entry count and the garage count. With
		// nothing stored, the first visit saves 1.
		int tentry = PlayerPrefs.GetInt ("PREFS_ENTRY_COUNT", 0);
		tentry++;
		PlayerPrefs.SetInt ("PREFS_ENTRY_COUNT", tentry);

		garageEntryCount = PlayerPrefs.GetInt (GameData.PREFS_GARAGE_ENTRYCOUNT, 0);
		garageEntryCount++;
		PlayerPrefs.SetInt (GameData.PREFS_GARAGE_ENTRYCOUNT, garageEntryCount);

		// When the plugin object exists, the banner is hidden and an interstitial ad is requested
		// on every garage entry.
		if (plugObj) {
			MyPluginManager.instance.BannerHide ();
			MyPluginManager.instance.ShowChartboostInterstitialAd ();
		}
		if (bgmObj && !BGMManager.instance.isPlaying ()) {
			//Start Game Intro Loop
			BGMManager.instance.PlayGameIntroLoop();
		}
		// A stored 0 means the default arrays have not been built, so LoadVehData must run here
		// before anything reads them. The truck manager panel is shown in that case too. This
		// method never sets the flag itself.
		int cur_garage_set=PlayerPrefs.GetInt (GameData.PREFS_IS_GARAGE_DONE, 0);
		if (cur_garage_set == 0) {
			PanelTruckManager.SetActive (true);
			LoadVehData ();
		}

		// Order matters here. LoadLastSelectedVeh sets currentVehId, which
		// LoadLastSelectedPreferences needs for decal and horn. The preferences then set curEnviId
		// and curChallengeId before the two refresh calls index by them.
		DiableInstalledApps ();
		LoadLastSelectedVeh ();
		LoadLastSelectedPreferences ();

		RefreshEnviStatus ();
		RefreshChallengesAndDirStatus ();

		// CHALLENGES_NAMES is 0-based while curChallengeId is 1-based, so challenge 1 shows entry
		// 0.
		textChallengeName.text = GameData.CHALLENGES_NAMES [curChallengeId - 1];

		HighLightCurrentControl (controlButtons);
		labelPlayerName.text = PlayerPrefs.GetString ("PREFS_PLAYER_NAME", string.Empty);

		// Both selection panels start hidden, so the garage panel is the one the player sees.
		PanelGameMode.SetActive (false);
		PanelEnviSel.SetActive (false);

		ShowAllHiScores ();
		CheckPurchasedItems ();
	}
		
	/// <summary>
	/// Destroys any object tagged Player and spawns the saved vehicle from the MyBikes resources.
	/// The saved id defaults to 1, and id 3 loads MyBike3. It places the vehicle at playerVehRef,
	/// points the orbit camera at cameraVehRef and fills the spec panel through
	/// LoadCurrentVehSpecs.
	/// </summary>
	public void LoadLastSelectedVeh()
	{
		GameObject tPlayerObj = GameObject.FindGameObjectWithTag ("Player");
		if (tPlayerObj != null) {
			Destroy (tPlayerObj);
		}

		int lastVehId = PlayerPrefs.GetInt ("PREFS_CUR_VEHID", 1);
		playerVeh = Instantiate (Resources.Load ("MyBikes/MyBike" + lastVehId)) as GameObject;
		playerVeh.transform.position = playerVehRef.transform.position;
		playerVeh.transform.localRotation = playerVehRef.transform.rotation;
		currentVehId = lastVehId;

		orbitCam.GetComponent<bl_CameraOrbit> ().enabled = true;
		orbitCam.GetComponent<bl_CameraOrbit> ().Target = cameraVehRef.transform;
		LoadCurrentVehSpecs (currentVehId);
	}

	/// <summary>
	/// Saves the shown vehicle as the one to race with. LoadGameLevel and OnGarageNextClicked write
	/// the same key.
	/// </summary>
	public void SelectCurrentVehicle()
	{
		PlayerPrefs.SetInt ("PREFS_CUR_VEHID", currentVehId);
	}
		

	/// <summary>
	/// Steps to the next vehicle id, wrapping from PlayerVehicles.Length back to 1: with 5
	/// vehicles, 4 goes to 5 and 5 goes to 1. It then swaps the shown instance and reloads its
	/// specs.
	/// </summary>
	public void LoadNextVeh()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		// Called before the switch so any decal or horn preview is closed and the saved look
		// restored on the outgoing vehicle.
		ButtonCancelClicked ();
		if (currentVehId < PlayerVehicles.Length) {
			currentVehId++;
		} else {
			currentVehId = 1;
		}

		// The old instance is destroyed before the new one spawns, so only one vehicle sits at the
		// display point.
		if (playerVeh != null) {
			Destroy (playerVeh);
		}
		playerVeh = Instantiate (Resources.Load ("MyBikes/MyBike" + currentVehId)) as GameObject;
		playerVeh.transform.position = playerVehRef.transform.position;
		playerVeh.transform.rotation = playerVehRef.transform.rotation;
		LoadCurrentVehSpecs (currentVehId);

	}

	/// <summary>
	/// Mirror of LoadNextVeh: id 1 wraps to PlayerVehicles.Length, and 3 goes to 2.
	/// </summary>
	public void LoadPrevVeh()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		ButtonCancelClicked ();
		if (currentVehId > 1) {
			currentVehId--;
		} else {
			currentVehId = PlayerVehicles.Length;
		}

		if (playerVeh != null) {
			Destroy (playerVeh);
		}
		playerVeh = Instantiate (Resources.Load ("MyBikes/MyBike" + currentVehId)) as GameObject;
		playerVeh.transform.position = playerVehRef.transform.position;
		playerVeh.transform.rotation = playerVehRef.transform.rotation;
		LoadCurrentVehSpecs (currentVehId);
	}

	/// <summary>
	/// Moves to the next texture of the shown vehicle, wrapping from vehTextures.Length to 1. The
	/// new index is saved as the vehicle's current decal even when the vehicle is not
	/// color-changeable, in which case only the stored value changes.
	/// </summary>
	public void ApplyNextColor()
	{
		if (currentColorId < curVehProp.vehTextures.Length) {
			currentColorId++;
		} else {
			currentColorId = 1;
		}
		if (curVehProp.isColorChangeable) {
			curVehProp.vehMaterial.mainTexture = curVehProp.vehTextures [currentColorId - 1];
		}

		// PREFS_VEH_CURDECAL holds one 1-based texture index per vehicle. The whole array is read,
		// one slot changed and the array written back.
		int[] curTexArray = PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_CURDECAL);
		curTexArray [currentVehId - 1] = currentColorId;
		PlayerPrefsX.SetIntArray (GameData.PREFS_VEH_CURDECAL, curTexArray);
	}

	/// <summary>
	/// Previews texture colorId without saving it. It sets the main material and, when one is set,
	/// the extra material; colorId is 1-based, so 1 shows element 0. Vehicles that are not
	/// color-changeable are left as they are.
	/// </summary>
	public void ApplySelectedColor(int colorId)
	{
		if (curVehProp.isColorChangeable) {
			curVehProp.vehMaterial.mainTexture = curVehProp.vehTextures [colorId - 1];
			if (curVehProp.extraVehMaterial) {
				curVehProp.extraVehMaterial.mainTexture = curVehProp.extraVehTextures [colorId - 1];
			}
		}
	}

	/// <summary>
	/// Only plays the sound. Callers choose which horn object is visible on the vehicle.
	/// </summary>
	public void PlaySelectedHorn(int hornId)
	{
		if (sfxObj) {
            SFXManager.instance.PlayHorn(hornId);
		}
	}

	/// <summary>
	/// Mirror of ApplyNextColor: index 1 wraps to the last texture, then the choice is saved the
	/// same way.
	/// </summary>
	public void ApplyPrevColor()
	{
		if (currentColorId > 1) {
			currentColorId--;
		} else {
			currentColorId = curVehProp.vehTextures.Length;
		}
		if (curVehProp.isColorChangeable) {
			curVehProp.vehMaterial.mainTexture = curVehProp.vehTextures [currentColorId - 1];
		}

		int[] curTexArray = PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_CURDECAL);
		curTexArray [currentVehId - 1] = currentColorId;
		PlayerPrefsX.SetIntArray (GameData.PREFS_VEH_CURDECAL, curTexArray);
	}

	/// <summary>
	/// Prepares the newly spawned playerVeh for display and fills the spec panel from the stored
	/// arrays: lock state, name, price, four stats, next upgrade prices, max markers, bonus labels,
	/// saved texture and saved horn. playerVeh must be assigned first, and the arrays built by
	/// LoadVehData must exist for the indexing to work.
	/// </summary>
	private void LoadCurrentVehSpecs(int vehId)
	{
		curVehProp = playerVeh.GetComponent<MyVehicleProp> ();
		// The driving component is disabled and the Rigidbody made kinematic, so the display model
		// is not moved by input or physics.
		playerVeh.GetComponent<InfRacer_Car4W>().enabled=false;
		playerVeh.GetComponent<Rigidbody>().isKinematic=true;
		// Parts listed in HideInGarage are hidden in the garage, and so is the shadow object.
		for (int i = 0; i < curVehProp.HideInGarage.Length; i++) {
			curVehProp.HideInGarage [i].SetActive (false);
		}
		curVehProp.shadow.SetActive (false);
        
		//Check vehicle is unlocked or not
		bool[] vehStatuses=PlayerPrefsX.GetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS);
		// An unlocked vehicle shows the next button and the options panel. A locked one shows the
		// unlock button and hides options. The price label is filled in both cases.
		if (vehStatuses [vehId - 1] == true) {
			vehPrice.text = curVehProp.price.ToString();
			NextButton.SetActive (true);
			VehUnlockButton.SetActive (false);
			PanelOptions.SetActive (true);
		} else {
			vehPrice.text = curVehProp.price.ToString();
			NextButton.SetActive (false);
			VehUnlockButton.SetActive (true);
			PanelOptions.SetActive (false);
		}
        
		vehName.text = curVehProp.vehName;
        
		float[] vehSpeeds=PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_SPEED);
		float[] vehPowers=PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_POWER);
		float[] vehHandlings=PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_HANDLING);
		float[] vehBraking=PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_BRAKE);

		// Stored stats are on a fifth scale, so displayed values are the stored value times 5: a
		// stored 10 shows as 50.
		float cur_speed=vehSpeeds [vehId - 1]*5;
		float cur_power=vehPowers [vehId - 1]*5;
		float cur_brake=vehBraking [vehId - 1]*5;
		float cur_handling=vehHandlings [vehId - 1]*5;

		int[] cur_v_speed_stages=PlayerPrefsX.GetIntArray (GameData.PREFS_STAGES_SPEED);
		int[] cur_v_power_stages=PlayerPrefsX.GetIntArray (GameData.PREFS_STAGES_POWER);
		int[] cur_v_brake_stages=PlayerPrefsX.GetIntArray (GameData.PREFS_STAGES_BRAKE);
		int[] cur_v_handling_stages=PlayerPrefsX.GetIntArray (GameData.PREFS_STAGES_HANDLING);

		// Each stat's stage count picks the price of its next upgrade. Stage 0 shows
		// UPGRADES_PRICE[0], and every upgrade bought moves one slot along.
		speedUpgradePrice.text=""+GameData.UPGRADES_PRICE[cur_v_speed_stages[vehId - 1]];
		powerUpgradePrice.text=""+GameData.UPGRADES_PRICE[cur_v_power_stages[vehId - 1]];
		brakeUpgradePrice.text=""+GameData.UPGRADES_PRICE[cur_v_brake_stages[vehId - 1]];
		handlingUpgradePrice.text=""+GameData.UPGRADES_PRICE[cur_v_handling_stages[vehId - 1]];


		// When a stat is at or above its per-vehicle maximum, its upgrade button is hidden and the
		// tick is shown. Speed has no such check here.
		if (GameData.MAX_POWER [vehId - 1] <= cur_power) {
			incPowerButton.SetActive (false);
			powerTick.SetActive (true);
		} else {
			incPowerButton.SetActive (true);
			powerTick.SetActive (false);
		}

		if (GameData.MAX_BRAKE [vehId - 1] <= cur_brake) {
			incBrakeButton.SetActive (false);
			brakeTick.SetActive (true);
		} else {
			incBrakeButton.SetActive (true);
			brakeTick.SetActive (false);
		}

		if (GameData.MAX_HANDLING [vehId - 1] <= cur_handling) {
			incHandlingButton.SetActive (false);
			handlingTick.SetActive (true);
		} else {
			incHandlingButton.SetActive (true);
			handlingTick.SetActive (false);
		}
        
		maxSpeed.text=" / "+GameData.MAX_SPEED [vehId - 1];
		maxPower.text=" / "+GameData.MAX_POWER [vehId - 1];
		maxBraking.text=" / "+GameData.MAX_BRAKE [vehId - 1];
		maxHandling.text=" / "+GameData.MAX_HANDLING [vehId - 1];

		curSpeed.text=""+cur_speed;
		curPower.text=""+cur_power;
		curBraking.text=""+cur_brake;
		curHandling.text=""+cur_handling;

		// Sliders place displayed values on a 0 to 120 range: a displayed 50 gives 50 / 120, about
		// 0.42. Sliders that are not assigned are skipped.
		if (pbSpeed) {
			pbSpeed.value=cur_speed/120.0f;
		}
		if (pbPower) {
			pbPower.value=cur_power/120.0f;
		}
		if (pbBraking) {
			pbBraking.value=cur_brake/120.0f;
		}
		if (pbHandling) {
			pbHandling.value=cur_handling/120.0f;
		}

		// Bonus labels appear only when there is a bonus. An extraCashPercent of 20 reads "20%
		// EXTRA CASH", and 3 lives read "+2", since one life is the base.
		if (curVehProp.extraCashPercent > 0) {
			InfoExtraCash.SetActive (true);
			labelExtraCashPercent.text = curVehProp.extraCashPercent + "% EXTRA CASH";
		} else {
			InfoExtraCash.SetActive (false);
		}

		if (curVehProp.lives > 1) {
			InfoExtraLives.SetActive (true);
			labelExtraLives.text = "+" + (curVehProp.lives - 1).ToString();
		} else {
			InfoExtraLives.SetActive (false);
		}

		// For color-changeable vehicles, the saved 1-based texture index becomes currentColorId
		// and is applied to both materials. Otherwise currentColorId keeps the value from the
		// previous vehicle.
		int[] cur_v_col=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_CURDECAL);
		if (curVehProp.isColorChangeable) {
			currentColorId = cur_v_col [vehId - 1];
			curVehProp.vehMaterial.mainTexture = curVehProp.vehTextures [currentColorId - 1];
			if (curVehProp.extraVehMaterial) {
				curVehProp.extraVehMaterial.mainTexture = curVehProp.extraVehTextures [currentColorId - 1];
			}
		}

		// Every horn object is hidden, then the saved 1-based horn is shown. The index uses
		// currentVehId rather than vehId, which match because callers pass currentVehId. Vehicles
		// without horn objects skip this step.
		int[] cur_v_hrn=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_CURHORN);
		if (curVehProp.hornObjs.Length > 0) {
			for (int i = 0; i < curVehProp.hornObjs.Length; i++) {
				curVehProp.hornObjs [i].SetActive (false);
			}
			int curHorn = cur_v_hrn [currentVehId - 1];
			curVehProp.hornObjs [curHorn - 1].SetActive (true);
		}
	}

	/// <summary>
	/// Escape closes the topmost layer, and only the first matching branch runs per press. The
	/// unlock popup closes first and restores the stage and challenge ids it may have overwritten.
	/// Next, the game mode panel opens environment selection, and environment selection returns to
	/// the garage. From the garage, with neither the truck manager nor the not-enough popup open,
	/// the home scene loads.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (PanelUnlockPopup.activeSelf) {
				PanelUnlockPopup.SetActive (false);
				curEnviId = PlayerPrefs.GetInt ("PREFS_CUR_ENVIID", 1);
				curChallengeId = PlayerPrefs.GetInt ("PREFS_CUR_INF_CHALLENGETYPE", 1);
			} else if (PanelGameMode.activeSelf) {
				PanelGameMode.SetActive (false);
				PanelEnviSel.SetActive (true);
			} else if (PanelEnviSel.activeSelf) {
				PanelEnviSel.SetActive (false);
				PanelGarage.SetActive (true);
			} else if (PanelGarage.activeSelf && !PanelTruckManager.activeSelf && !PanelNotEnoughPopup.activeSelf) {
				Application.LoadLevel (GameData.SCENE_HOME);
			}
		}
	}

	/// <summary>
	/// Buys upgrade item curItemCode (1 to 6) for the shown vehicle at
	/// MyUpgradableItems.itemPrices[curItemCode - 1]. Items 1, 2, 4, 5 and 6 mark the item owned
	/// and raise one stored stat by a tenth; items 4 and 5 both raise braking. Item 3 only records
	/// ownership. The popup closes whether or not the coins were enough.
	/// </summary>
	public void UnlockUpgradableItem()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}

		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		GameObject tPlayerObj = GameObject.FindGameObjectWithTag ("Player");
		int p = MyUpgradableItems.itemPrices [curItemCode - 1];
		if (p <= tentry)
		{
			float[] vehSpeeds=PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_SPEED);
			float[] vehPowers=PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_POWER);
			float[] vehHandlings=PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_HANDLING);
			float[] vehBraking=PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_BRAKE);
			if (curItemCode == 1) {
			bool[] racingECU_stats=PlayerPrefsX.GetBoolArray(GameData.PREFS_RACINGECU_STATUS);
				racingECU_stats[currentVehId-1]=true;
				PlayerPrefsX.SetBoolArray(GameData.PREFS_RACINGECU_STATUS, racingECU_stats);
				// The stat grows by a tenth of itself: a stored 10 becomes 11, and the slider
				// shows 11 * 5 / 120, about 0.46. Only the slider changes here; the number labels
				// are redrawn the next time LoadCurrentVehSpecs runs.
				float cur_speed=vehSpeeds[currentVehId-1];
				cur_speed=cur_speed*0.1f+cur_speed;
				vehSpeeds [currentVehId - 1] = cur_speed;
				PlayerPrefsX.SetFloatArray(GameData.PREFS_VEH_SPEED, vehSpeeds);
				pbSpeed.value=vehSpeeds [currentVehId - 1]*5/120.0f;
		
				// Each branch deducts coins only after its ownership and stat writes, and
				// refreshes all five labels with the remainder.
				int rCoins = tentry - p;
				PlayerPrefs.SetInt ("PREFS_TOT_COINS",rCoins);
				labelTotCoins [0].text = rCoins.ToString ();
				labelTotCoins [1].text = rCoins.ToString ();
				labelTotCoins [2].text = rCoins.ToString ();
				labelTotCoins [3].text = rCoins.ToString ();
				labelTotCoins [4].text = rCoins.ToString ();
			}else if(curItemCode==2){
				bool[] cex_statuses=PlayerPrefsX.GetBoolArray(GameData.PREFS_CUSTOMEXHAUST_STATUS);
				cex_statuses[currentVehId-1]=true;
				PlayerPrefsX.SetBoolArray(GameData.PREFS_CUSTOMEXHAUST_STATUS, cex_statuses);
				float cur_speed=vehPowers[currentVehId-1];
				cur_speed=cur_speed*0.1f+cur_speed;
				vehPowers [currentVehId - 1] = cur_speed;
				PlayerPrefsX.SetFloatArray(GameData.PREFS_VEH_POWER, vehPowers);
				pbPower.value=vehPowers[currentVehId-1]*5/120.0f;
				int rCoins = tentry - p;
				PlayerPrefs.SetInt ("PREFS_TOT_COINS", rCoins);
				labelTotCoins [0].text = rCoins.ToString ();
				labelTotCoins [1].text = rCoins.ToString ();
				labelTotCoins [2].text = rCoins.ToString ();
				labelTotCoins [3].text = rCoins.ToString ();
				labelTotCoins [4].text = rCoins.ToString ();
			}else if(curItemCode==3){
				bool[] foglamps_statuses=PlayerPrefsX.GetBoolArray(GameData.PREFS_FOGLAMP_STATUS);
				foglamps_statuses[currentVehId-1]=true;
				PlayerPrefsX.SetBoolArray(GameData.PREFS_FOGLAMP_STATUS, foglamps_statuses);
				int rCoins = tentry - p;
				PlayerPrefs.SetInt ("PREFS_TOT_COINS", rCoins);
				labelTotCoins [0].text = rCoins.ToString ();
				labelTotCoins [1].text = rCoins.ToString ();
				labelTotCoins [2].text = rCoins.ToString ();
				labelTotCoins [3].text = rCoins.ToString ();
				labelTotCoins [4].text = rCoins.ToString ();
			}else if(curItemCode==4){
				bool[] abs_statuses=PlayerPrefsX.GetBoolArray(GameData.PREFS_ABS_STATUS);
				abs_statuses[currentVehId-1]=true;
				PlayerPrefsX.SetBoolArray(GameData.PREFS_ABS_STATUS, abs_statuses);
				float cur_speed=vehBraking[currentVehId-1];
				cur_speed=cur_speed*0.1f+cur_speed;
				vehBraking [currentVehId - 1] = cur_speed;
				PlayerPrefsX.SetFloatArray(GameData.PREFS_VEH_BRAKE, vehBraking);
				pbBraking.value=vehBraking[currentVehId-1]*5/120.0f;
				int rCoins = tentry - p;
				PlayerPrefs.SetInt ("PREFS_TOT_COINS", rCoins);
				labelTotCoins [0].text = rCoins.ToString ();
				labelTotCoins [1].text = rCoins.ToString ();
				labelTotCoins [2].text = rCoins.ToString ();
				labelTotCoins [3].text = rCoins.ToString ();
				labelTotCoins [4].text = rCoins.ToString ();
			}else if(curItemCode==5){
				bool[] cp_tyres_statuses=PlayerPrefsX.GetBoolArray(GameData.PREFS_CROSSPLYTYRES_STATUS);
				cp_tyres_statuses[currentVehId-1]=true;
				PlayerPrefsX.SetBoolArray(GameData.PREFS_CROSSPLYTYRES_STATUS, cp_tyres_statuses);
				float cur_speed=vehBraking[currentVehId-1];
				cur_speed=cur_speed*0.1f+cur_speed;
				vehBraking [currentVehId - 1] = cur_speed;
				PlayerPrefsX.SetFloatArray(GameData.PREFS_VEH_BRAKE, vehBraking);
				pbBraking.value=vehBraking[currentVehId-1]*5/120.0f;
				int rCoins = tentry - p;
				PlayerPrefs.SetInt ("PREFS_TOT_COINS", rCoins);
				labelTotCoins [0].text = rCoins.ToString ();
				labelTotCoins [1].text = rCoins.ToString ();
				labelTotCoins [2].text = rCoins.ToString ();
				labelTotCoins [3].text = rCoins.ToString ();
				labelTotCoins [4].text = rCoins.ToString ();
			}else if(curItemCode==6){
				bool[] arb_statuses=PlayerPrefsX.GetBoolArray(GameData.PREFS_ARB_STATUS);
				arb_statuses[currentVehId-1]=true;
				PlayerPrefsX.SetBoolArray(GameData.PREFS_ARB_STATUS, arb_statuses);
				float cur_speed=vehHandlings[currentVehId-1];
				cur_speed=cur_speed*0.1f+cur_speed;
				vehHandlings [currentVehId - 1] = cur_speed;
				PlayerPrefsX.SetFloatArray(GameData.PREFS_VEH_HANDLING, vehHandlings);
				pbHandling.value=vehHandlings[currentVehId-1]*5/120.0f;
				int rCoins = tentry - p;
				PlayerPrefs.SetInt ("PREFS_TOT_COINS", rCoins);
				labelTotCoins [0].text = rCoins.ToString ();
				labelTotCoins [1].text = rCoins.ToString ();
				labelTotCoins [2].text = rCoins.ToString ();
				labelTotCoins [3].text = rCoins.ToString ();
				labelTotCoins [4].text = rCoins.ToString ();
			}
		}
		PanelUnlockPopup.SetActive (false);
	}

	/// <summary>
	/// Buys the shown vehicle. The price and vehId come from the object tagged Player. Coins are
	/// deducted, the vehicle's unlock slot is set, it becomes the saved current vehicle, and the
	/// garage switches to the unlocked layout. Nothing happens and the popup stays open if the
	/// balance is short.
	/// </summary>
	public void UnlockVehicle()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}

		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		GameObject tPlayerObj = GameObject.FindGameObjectWithTag ("Player");
		int p = tPlayerObj.GetComponent<MyVehicleProp> ().price;
		if (p <= tentry)
		{
			int rCoins = tentry - p;
			PlayerPrefs.SetInt ("PREFS_TOT_COINS",rCoins);
			labelTotCoins [0].text = rCoins.ToString ();
			labelTotCoins [1].text = rCoins.ToString ();
			labelTotCoins [2].text = rCoins.ToString ();
			labelTotCoins [3].text = rCoins.ToString ();
			labelTotCoins [4].text = rCoins.ToString ();
			// isUnlocked changes on the live instance only. The stored status array below is what
			// later loads read.
			playerVeh.GetComponent<MyVehicleProp>().isUnlocked=true;
			VehUnlockButton.SetActive (false);
			NextButton.SetActive (true);
			PanelOptions.SetActive (true);
			bool[] vehStatuses=PlayerPrefsX.GetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS);
			vehStatuses[tPlayerObj.GetComponent<MyVehicleProp>().vehId-1]=true;
			PlayerPrefsX.SetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS, vehStatuses);
			PlayerPrefs.SetInt ("PREFS_CUR_VEHID", playerVeh.GetComponent<MyVehicleProp> ().vehId);

			// Achievements are sent for vehicle ids 1 to 5 only, and only when the plugin object
			// exists.
			if (plugObj) {
				if (currentVehId == 1) {
					MyPluginManager.instance.SubmitAchievement ("YOUR_ACHIEVEMENT_ID_1");
				} else if (currentVehId == 2) {
					MyPluginManager.instance.SubmitAchievement ("YOUR_ACHIEVEMENT_ID_2");
				} else if (currentVehId == 3) {
					MyPluginManager.instance.SubmitAchievement ("YOUR_ACHIEVEMENT_ID_3");
				} else if (currentVehId == 4) {
					MyPluginManager.instance.SubmitAchievement ("YOUR_ACHIEVEMENT_ID_4");
				} else if (currentVehId == 5) {
					MyPluginManager.instance.SubmitAchievement ("YOUR_ACHIEVEMENT_ID_5");
				} 
			}

			PanelUnlockPopup.SetActive (false);
			// Re-checks the store buttons, so unlock-all hides once no vehicle is left locked.
			CheckPurchasedItems ();
		}
	}


	/// <summary>
	/// Builds every stored array with default values and overwrites whatever is already stored
	/// under each key. Per-vehicle arrays (unlock state, stats, decal, horn, upgrade items and
	/// upgrade stages) get one slot per prefab. Stage, weather, challenge and direction arrays get
	/// one slot per price entry.
	/// </summary>
	private void LoadVehData()
	{
		// PlayerVehicles is refilled from the MyBikes folder, and every per-vehicle array below
		// follows this load order.
		PlayerVehicles=Resources.LoadAll<GameObject>("MyBikes");
		bool[] vehStatuses=new bool[PlayerVehicles.Length];
		// Slot 0 is written false, and the loop starts at 1, so only the other vehicles copy their
		// prefab's isUnlocked flag.
		vehStatuses [0] = false;
		for (int i = 1; i < PlayerVehicles.Length; i++) {
			if (PlayerVehicles [i].GetComponent<MyVehicleProp> ().isUnlocked) {
				vehStatuses[i]=true;
			} else {
				vehStatuses[i]=false;
			}
		}
		PlayerPrefsX.SetBoolArray (GameData.PREFS_VEH_UNLOCKEDSTATUS, vehStatuses);

		// An item priced above 0 starts locked and a free one starts unlocked. The same rule is
		// used for weathers, challenges and directions.
		bool[] enviStatuses=new bool[GameData.ENVI_PRICE.Length];
		for (int i = 0; i < GameData.ENVI_PRICE.Length; i++) {
			if (GameData.ENVI_PRICE [i] > 0) {
				enviStatuses[i]=false;
			} else {
				enviStatuses[i]=true;
			}
		}
		PlayerPrefsX.SetBoolArray (GameData.PREFS_ENVI_UNLOCKEDSTATUS, enviStatuses);

		bool[] weatherStatuses=new bool[GameData.WEATHER_PRICE.Length];
		for (int i = 0; i < GameData.WEATHER_PRICE.Length; i++) {
			if (GameData.WEATHER_PRICE [i] > 0) {
				weatherStatuses[i]=false;
			} else {
				weatherStatuses[i]=true;
			}
		}
		PlayerPrefsX.SetBoolArray (GameData.PREFS_WEATHER_UNLOCKEDSTATUS, weatherStatuses);

		// Each environment starts on weather 1, and further down each challenge starts on
		// direction 1.
		int[] enviWeather=new int[GameData.ENVI_PRICE.Length];
		for (int i = 0; i < GameData.ENVI_PRICE.Length; i++) {
			enviWeather [i] = 1;
		}
		PlayerPrefsX.SetIntArray (GameData.PREFS_ENVI_CUR_WEATHER, enviWeather);

		bool[] chStatuses=new bool[GameData.CHALLENGES_PRICE.Length];
		for (int i = 0; i < GameData.CHALLENGES_PRICE.Length; i++) {
			if (GameData.CHALLENGES_PRICE [i] > 0) {
				chStatuses[i]=false;
			} else {
				chStatuses[i]=true;
			}
		}
		PlayerPrefsX.SetBoolArray (GameData.PREFS_CHALLENGES_UNLOCKEDSTATUS, chStatuses);

		int[] chDirection=new int[GameData.NO_OF_CHALLENGES];
		for (int i = 0; i < GameData.NO_OF_CHALLENGES; i++) {
			chDirection [i] = 1;
		}
		PlayerPrefsX.SetIntArray (GameData.PREFS_CHAL_CUR_DIR, chDirection);

		bool[] dirStatuses=new bool[GameData.DIR_PRICE.Length];
		for (int i = 0; i < GameData.DIR_PRICE.Length; i++) {
			if (GameData.DIR_PRICE [i] > 0) {
				dirStatuses[i]=false;
			} else {
				dirStatuses[i]=true;
			}
		}
		PlayerPrefsX.SetBoolArray (GameData.PREFS_DIR_UNLOCKEDSTATUS, dirStatuses);


		// The four base stats are copied from each prefab's MyVehicleProp on the stored scale that
		// LoadCurrentVehSpecs multiplies by 5.
		float[] new_mx_speed=new float[PlayerVehicles.Length];
		for(int i=0;i<PlayerVehicles.Length;i++)
		{
			new_mx_speed[i]=PlayerVehicles [i].GetComponent<MyVehicleProp> ().maxSpeed;
		}
		PlayerPrefsX.SetFloatArray (GameData.PREFS_VEH_SPEED, new_mx_speed);

		float[] new_mx_power=new float[PlayerVehicles.Length];
		for(int i=0;i<PlayerVehicles.Length;i++)
		{
			new_mx_power[i]=PlayerVehicles [i].GetComponent<MyVehicleProp> ().power;
		}
		PlayerPrefsX.SetFloatArray (GameData.PREFS_VEH_POWER, new_mx_power);

		float[] new_mx_brake=new float[PlayerVehicles.Length];
		for(int i=0;i<PlayerVehicles.Length;i++)
		{
			new_mx_brake[i]=PlayerVehicles [i].GetComponent<MyVehicleProp> ().brake;
		}
		PlayerPrefsX.SetFloatArray (GameData.PREFS_VEH_BRAKE, new_mx_brake);


		float[] new_mx_handling=new float[PlayerVehicles.Length];
		for(int i=0;i<PlayerVehicles.Length;i++)
		{
			new_mx_handling[i]=PlayerVehicles [i].GetComponent<MyVehicleProp> ().handling;
		}
		PlayerPrefsX.SetFloatArray (GameData.PREFS_VEH_HANDLING, new_mx_handling);

		int[] veh_col=new int[PlayerVehicles.Length];
		for(int i=0;i<PlayerVehicles.Length;i++)
		{
			veh_col[i]=1;
		}
		PlayerPrefsX.SetIntArray (GameData.PREFS_VEH_CURDECAL, veh_col);

		// Decal ownership is one flat array with a block of DECAL_PRICE.Length slots per vehicle,
		// and i % DECAL_PRICE.Length == 0 marks the first decal of each block owned. With 4 decals
		// and 2 vehicles, slots 0 and 4 hold 1 and the rest 0.
		int[] decalStatuses = new int[PlayerVehicles.Length*GameData.DECAL_PRICE.Length];
		for (int i = 0; i < PlayerVehicles.Length*GameData.DECAL_PRICE.Length; i++) {
			if (i % GameData.DECAL_PRICE.Length == 0) {
				decalStatuses [i] = 1;
			} else {
				decalStatuses [i] = 0;
			}
		}
		PlayerPrefsX.SetIntArray (GameData.PREFS_VEH_DECAL_UNLOCKSTATUS, decalStatuses);

		//Default No Horn
		int[] veh_hrn=new int[PlayerVehicles.Length];
		for(int i=0;i<PlayerVehicles.Length;i++)
		{
			veh_hrn[i]=1;
		}
		PlayerPrefsX.SetIntArray (GameData.PREFS_VEH_CURHORN, veh_hrn);

		// Horn ownership uses the same block layout with HORN_PRICE.Length slots per vehicle,
		// again owning only the first horn of each block.
		int[] hornStatuses = new int[PlayerVehicles.Length*GameData.HORN_PRICE.Length];
		for (int i = 0; i < PlayerVehicles.Length*GameData.HORN_PRICE.Length; i++) {
			if (i % GameData.HORN_PRICE.Length == 0) {
				hornStatuses [i] = 1;
			} else {
				hornStatuses [i] = 0;
			}
		}
		PlayerPrefsX.SetIntArray (GameData.PREFS_VEH_HORN_UNLOCKSTATUS, hornStatuses);


		// All six upgrade items start unowned on every vehicle. All four upgrade stages start at
		// 0, so the first upgrade costs UPGRADES_PRICE[0].
		bool[] rEcu_statuses=new bool[PlayerVehicles.Length];
		for (int i = 0; i < PlayerVehicles.Length; i++) {
			rEcu_statuses[i]=false;
		}
		PlayerPrefsX.SetBoolArray (GameData.PREFS_RACINGECU_STATUS, rEcu_statuses);

		bool[] cex_statuses=new bool[PlayerVehicles.Length];
		for (int i = 0; i < PlayerVehicles.Length; i++) {
			cex_statuses[i]=false;
		}
		PlayerPrefsX.SetBoolArray (GameData.PREFS_CUSTOMEXHAUST_STATUS, cex_statuses);

		bool[] foglamps_statuses=new bool[PlayerVehicles.Length];
		for (int i = 0; i < PlayerVehicles.Length; i++) {
			foglamps_statuses[i]=false;
		}
		PlayerPrefsX.SetBoolArray (GameData.PREFS_FOGLAMP_STATUS, foglamps_statuses);

		bool[] abs_statuses=new bool[PlayerVehicles.Length];
		for (int i = 0; i < PlayerVehicles.Length; i++) {
			abs_statuses[i]=false;
		}
		PlayerPrefsX.SetBoolArray (GameData.PREFS_ABS_STATUS, abs_statuses);

		bool[] cp_tyres_statuses=new bool[PlayerVehicles.Length];
		for (int i = 0; i < PlayerVehicles.Length; i++) {
			cp_tyres_statuses[i]=false;
		}
		PlayerPrefsX.SetBoolArray (GameData.PREFS_CROSSPLYTYRES_STATUS, cp_tyres_statuses);

		bool[] arb_statuses=new bool[PlayerVehicles.Length];
		for (int i = 0; i < PlayerVehicles.Length; i++) {
			arb_statuses[i]=false;
		}
		PlayerPrefsX.SetBoolArray (GameData.PREFS_ARB_STATUS, arb_statuses);

		int[] new_v_speed_stages=new int[PlayerVehicles.Length];
		for(int i=0;i<PlayerVehicles.Length;i++)
		{
			new_v_speed_stages[i]=0;
		}
		PlayerPrefsX.SetIntArray (GameData.PREFS_STAGES_SPEED, new_v_speed_stages);

		int[] new_v_power_stages=new int[PlayerVehicles.Length];
		for(int i=0;i<PlayerVehicles.Length;i++)
		{
			new_v_power_stages[i]=0;
		}
		PlayerPrefsX.SetIntArray (GameData.PREFS_STAGES_POWER, new_v_power_stages);

		int[] new_v_brake_stages=new int[PlayerVehicles.Length];
		for(int i=0;i<PlayerVehicles.Length;i++)
		{
			new_v_brake_stages[i]=0;
		}
		PlayerPrefsX.SetIntArray (GameData.PREFS_STAGES_BRAKE, new_v_brake_stages);

		int[] new_v_handling_stages=new int[PlayerVehicles.Length];
		for(int i=0;i<PlayerVehicles.Length;i++)
		{
			new_v_handling_stages[i]=0;
		}
		PlayerPrefsX.SetIntArray (GameData.PREFS_STAGES_HANDLING, new_v_handling_stages);
	}


	/// <summary>
	/// Saves currentVehId before leaving, so the stored current vehicle is the one on show when the
	/// loading scene starts.
	/// </summary>
	public void LoadGameLevel()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		PlayerPrefs.SetInt ("PREFS_CUR_VEHID", currentVehId);
		Application.LoadLevel (GameData.SCENE_LOADING_LEVEL);
	}

	/// <summary>
	/// Moves from game mode to environment selection and also hides the garage panel.
	/// </summary>
	public void OnChallengesNextClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		PanelEnviSel.SetActive (true);
		PanelGameMode.SetActive (false);
		PanelGarage.SetActive (false);
	}

	public void OnChallengesBackClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		PanelGameMode.SetActive (false);
		PanelGarage.SetActive (true);
	}

	public void OnStoreBackClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		PanelStore.SetActive (false);
	}

	public void OnFreeCashBackClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		PanelFreeCash.SetActive (false);
	}

	/// <summary>
	/// Replaces the not-enough popup with the store panel.
	/// </summary>
	public void OnStoreButtonClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		PanelNotEnoughPopup.SetActive (false);
		PanelStore.SetActive (true);
	}

	public void OnFreeCashButtonClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		PanelFreeCash.SetActive (true);
	}

	public void OnSettingsButtonClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		PanelSettings.SetActive (true);
	}

	/// <summary>
	/// Saves the shown vehicle and moves from the garage to game mode selection. There is no lock
	/// check here; LoadCurrentVehSpecs hides the next button for locked vehicles.
	/// </summary>
	public void OnGarageNextClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		PlayerPrefs.SetInt ("PREFS_CUR_VEHID", currentVehId);
		PanelGameMode.SetActive (true);
		PanelGarage.SetActive (false);
	}

	/// <summary>
	/// Hides game mode and shows environment selection, the same step Escape takes from this panel.
	/// </summary>
	public void OnGameModeBackClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		PanelGameMode.SetActive (false);
		PanelEnviSel.SetActive (true);
	}

	public void OnEnviBackClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		PanelEnviSel.SetActive (false);
		PanelGameMode.SetActive (true);
	}

	/// <summary>
	/// Loads the level straight away. Environment, weather, challenge and direction were already
	/// saved by their selection handlers.
	/// </summary>
	public void OnEnviNextClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		Application.LoadLevel (GameData.SCENE_LOADING_LEVEL);
	}

	/// <summary>
	/// An unlocked environment (1-based id) is saved as current, becomes the only selected marker,
	/// and its locks and weather are redrawn. A locked one opens the purchase popup instead.
	/// </summary>
	public void OnEnviSelected(int enviId)
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		bool[] enviUnlockStatus=PlayerPrefsX.GetBoolArray (GameData.PREFS_ENVI_UNLOCKEDSTATUS);

		if (enviUnlockStatus[enviId-1] == true) {
			PlayerPrefs.SetInt ("PREFS_CUR_ENVIID", enviId);
			curEnviId = enviId;

			for (int i = 0; i <EnviSelButtons.Length ; i++) {
				EnviSelButtons [i].SetActive (false);
			}
			EnviSelButtons [enviId-1].SetActive (true);
			// RefreshEnviStatus reads curEnviId for the weather block, so it has to follow the
			// assignment above.
			RefreshEnviStatus ();

		} else {
			ShowUnlockEnviPopup (enviId);
		}
	}

	/// <summary>
	/// An unlocked weather becomes the saved weather of the current environment and the only
	/// selected marker. A locked one opens the purchase popup.
	/// </summary>
	public void OnWeatherSelected(int weatherId) 
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		bool[] weatherUnlockStatus=PlayerPrefsX.GetBoolArray (GameData.PREFS_WEATHER_UNLOCKEDSTATUS);
		// Weather ownership is stored four slots per environment, so environment 2, weather 3 is
		// slot (2 - 1) * 4 + (3 - 1) = 6.
		int actualWeatherIdx = (curEnviId - 1) * 4 + (weatherId - 1);

		if (weatherUnlockStatus[actualWeatherIdx] == true) {

			int[] enviWeatherIds=PlayerPrefsX.GetIntArray (GameData.PREFS_ENVI_CUR_WEATHER);
			enviWeatherIds [curEnviId - 1] = weatherId;
			PlayerPrefsX.SetIntArray (GameData.PREFS_ENVI_CUR_WEATHER, enviWeatherIds);
			curWeatherId = weatherId;

			for (int i = 0; i < WeatherSelButtons.Length; i++) {
				WeatherSelButtons [i].SetActive (false);
			}
            
			WeatherSelButtons[curWeatherId-1].SetActive (true);

		} else {
			ShowUnlockWeatherPopup (weatherId);
		}
	}

	/// <summary>
	/// An unlocked challenge type is saved, named in the label, made the only selected marker, and
	/// its direction locks are redrawn. A locked one opens the purchase popup.
	/// </summary>
	public void OnChallengeTypeSelected(int challengeType) 
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		bool[] chUnlockStatus=PlayerPrefsX.GetBoolArray (GameData.PREFS_CHALLENGES_UNLOCKEDSTATUS);
		bool[] dirUnlockArray=PlayerPrefsX.GetBoolArray (GameData.PREFS_DIR_UNLOCKEDSTATUS);
		if (chUnlockStatus[challengeType-1] == true) {

			curChallengeId = challengeType;
			PlayerPrefs.SetInt ("PREFS_CUR_INF_CHALLENGETYPE",challengeType);
			textChallengeName.text = GameData.CHALLENGES_NAMES [challengeType - 1];


			// Type 4 hides the second direction button and marks the first as selected, without
			// saving a direction. Other types show both buttons and mark the direction from
			// PREFS_CUR_INF_DIRECTIONTYPE, where 1 is the default.
			if (challengeType == 4) {
				DirButtons [1].SetActive (false);
				DirSelButtons [0].SetActive (true);
			} else {
				DirButtons [1].SetActive (true);
				int curDir=PlayerPrefs.GetInt ("PREFS_CUR_INF_DIRECTIONTYPE",1);//ONE-WAY
				if (curDir == 1) {
					DirSelButtons [0].SetActive (true);
					DirSelButtons [1].SetActive (false);
				} else {
					DirSelButtons [1].SetActive (true);
					DirSelButtons [0].SetActive (false);					
				}
			}
			for (int i = 0; i < ChallengeSelButtons.Length; i++) {
				ChallengeSelButtons [i].SetActive (false);
			}

			ChallengeSelButtons [challengeType - 1].SetActive (true);
			// This refresh then redraws the direction markers from the per-challenge direction
			// array, replacing the markers set above.
			RefreshChallengesAndDirStatus();
		} else {
			ShowUnlockChallengesPopup (challengeType);
		}
	}

	/// <summary>
	/// An unlocked direction is saved for the current challenge and becomes the only selected
	/// marker. A locked one opens the purchase popup with curDirId set.
	/// </summary>
	public void OnDirectionTypeSelected(int dir) 
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		bool[] dirUnlockStatus=PlayerPrefsX.GetBoolArray (GameData.PREFS_DIR_UNLOCKEDSTATUS);
		// Directions are stored two per challenge, so challenge 3, direction 2 is slot (3 - 1) * 2
		// + (2 - 1) = 5.
		int actualDirIdx = (curChallengeId - 1) * 2 + (dir - 1);

		if (dirUnlockStatus[actualDirIdx] == true) {

			int[] chDir=PlayerPrefsX.GetIntArray (GameData.PREFS_CHAL_CUR_DIR);
			chDir [curChallengeId - 1] = dir;
			PlayerPrefsX.SetIntArray (GameData.PREFS_CHAL_CUR_DIR, chDir);
			curDirId = dir;

			for (int i = 0; i < DirSelButtons.Length; i++) {
				DirSelButtons [i].SetActive (false);
			}

			DirSelButtons [dir - 1].SetActive (true);

		} else {
			ShowUnlockDirectionsPopup (dir);
		}
	}


	/// <summary>
	/// Decal ownership is read from the shown vehicle's block; with 5 decals, vehicle 3's decal 2
	/// is slot 10 + 1 = 11. An owned decal is saved, marked and applied. A locked one is only
	/// previewed and kept in tempDecalId, and ShowDecalInfo swaps the options panel for buy and
	/// cancel.
	/// </summary>
	public void OnDecalSelected(int decalId) 
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		int[] cur_v_dcl_st=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_DECAL_UNLOCKSTATUS);
		int vehIndexS = (currentVehId - 1) * GameData.DECAL_PRICE.Length;

		if (cur_v_dcl_st[vehIndexS+decalId-1] == 1) {

			int[] cur_v_col=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_CURDECAL);
			cur_v_col [currentVehId - 1] = decalId;
			PlayerPrefsX.SetIntArray (GameData.PREFS_VEH_CURDECAL, cur_v_col);

			curDecalId = decalId;

			for (int i = 0; i < DecalSelButtons.Length; i++) {
				DecalSelButtons [i].SetActive (false);
			}

			DecalSelButtons [decalId - 1].SetActive (true);
			ApplySelectedColor(decalId);
            
		} else {
			ApplySelectedColor(decalId);
			tempDecalId = decalId;
			ShowDecalInfo (decalId);
		}
	}


	/// <summary>
	/// Uses the same block layout with HORN_PRICE.Length. An owned horn is saved, marked, shown on
	/// the vehicle and played. A locked one is shown and played as a preview, kept in tempHornId,
	/// and the buy and cancel buttons appear. No button click sound plays here, only the horn.
	/// </summary>
	public void OnHornSelected(int hornId) 
	{
		int[] cur_v_hrn_st=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_HORN_UNLOCKSTATUS);
		int vehIndexS = (currentVehId - 1) * GameData.HORN_PRICE.Length;

		if (cur_v_hrn_st[vehIndexS+hornId-1] == 1) {

			int[] cur_v_hrn=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_CURHORN);
			cur_v_hrn [currentVehId - 1] = hornId;
			PlayerPrefsX.SetIntArray (GameData.PREFS_VEH_CURHORN, cur_v_hrn);

			curHornId = hornId;

			for (int i = 0; i < HornSelButtons.Length; i++) {
				HornSelButtons [i].SetActive (false);
			}

			HornSelButtons [hornId - 1].SetActive (true);

			// The horn just written is read back to choose which object to show, so hornObjs needs
			// at least hornId entries.
			int[] cur_v_hrn1=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_CURHORN);
			for (int i = 0; i < playerVeh.GetComponent<MyVehicleProp> ().hornObjs.Length; i++) {
				playerVeh.GetComponent<MyVehicleProp> ().hornObjs [i].SetActive (false);
			}
			int curHorn = cur_v_hrn1 [currentVehId - 1];
			playerVeh.GetComponent<MyVehicleProp> ().hornObjs [curHorn - 1].SetActive (true);
			PlaySelectedHorn(curHornId);

		} else {
			tempHornId = hornId;
			ShowHornInfo (hornId);
			for (int i = 0; i < playerVeh.GetComponent<MyVehicleProp> ().hornObjs.Length; i++) {
				playerVeh.GetComponent<MyVehicleProp> ().hornObjs [i].SetActive (false);
			}

			playerVeh.GetComponent<MyVehicleProp> ().hornObjs [tempHornId - 1].SetActive (true);
			PlaySelectedHorn(tempHornId);
		}
	}


	/// <summary>
	/// Hides options and shows buy and cancel with the price of the 1-based decal id. The purchase
	/// itself waits for ShowUnlockDecalPopup.
	/// </summary>
	public void ShowDecalInfo(int decalId)
	{
		PanelOptions.SetActive (false);
		ButtonBuyDecal.SetActive (true);
		ButtonCancel.SetActive (true);

		DecalPrice.text = "" + GameData.DECAL_PRICE [decalId - 1];
	}

	/// <summary>
	/// Horn counterpart of ShowDecalInfo, using HORN_PRICE.
	/// </summary>
	public void ShowHornInfo(int hornId)
	{
		PanelOptions.SetActive (false);
		ButtonBuyHorn.SetActive (true);
		ButtonCancel.SetActive (true);

		HornPrice.text = "" + GameData.HORN_PRICE [hornId - 1];
	}


	/// <summary>
	/// Ends any preview. It hides buy and cancel, brings back options, re-applies the saved decal
	/// and re-shows the saved horn object. The vehicle switchers call it before changing vehicle,
	/// and the decal and horn unlocks call it after saving, so the vehicle returns to the stored
	/// look.
	/// </summary>
	public void ButtonCancelClicked()
	{

		ButtonBuyDecal.SetActive (false);
		ButtonBuyHorn.SetActive (false);
		ButtonCancel.SetActive (false);

		PanelOptions.SetActive (true);

		int[] cur_v_dcl=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_CURDECAL);
		ApplySelectedColor(cur_v_dcl[currentVehId-1]);

		if (curVehProp.hornObjs.Length > 0) {
			int[] cur_v_hrn=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_CURHORN);
			for (int i = 0; i < curVehProp.hornObjs.Length; i++) {
				curVehProp.hornObjs [i].SetActive (false);
			}
			int curHorn = cur_v_hrn [currentVehId - 1];
			curVehProp.hornObjs [curHorn - 1].SetActive (true);
		}
	}

	public void LoadHome()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		Application.LoadLevel (GameData.SCENE_HOME);
	}

	/// <summary>
	/// Closes the paint, horn and speed tabs with their selectors and leaves the spec panel as it
	/// was.
	/// </summary>
	public void OnABSClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		SelectorPaint.SetActive (false);
		PanelPaint.SetActive (false);
		SelectorHorn.SetActive (false);
		PanelHorn.SetActive (false);
		SelectorSpeed.SetActive (false);
		PanelSpeed.SetActive (false);
	}

	/// <summary>
	/// Each tab handler shows its own selector and panel and hides the other two. The paint and
	/// horn tabs hide the spec panel; only the speed tab shows it.
	/// </summary>
	public void OnPaintClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		SelectorPaint.SetActive (true);
		PanelPaint.SetActive (true);
		SelectorHorn.SetActive (false);
		PanelHorn.SetActive (false);
		SelectorSpeed.SetActive (false);
		PanelSpeed.SetActive (false);
		PanelSpec.SetActive (false);
	}

	/// <summary>
	/// Shows the horn selector and panel.
	/// </summary>
	public void OnHandlingClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		SelectorHorn.SetActive (true);
		PanelHorn.SetActive (true);
		SelectorPaint.SetActive (false);
		PanelPaint.SetActive (false);
		SelectorSpeed.SetActive (false);
		PanelSpeed.SetActive (false);
		PanelSpec.SetActive (false);
	}

	public void OnSpeedClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		SelectorSpeed.SetActive (true);
		PanelSpeed.SetActive (true);
		PanelSpec.SetActive (true);
		SelectorPaint.SetActive (false);
		PanelPaint.SetActive (false);
		SelectorHorn.SetActive (false);
		PanelHorn.SetActive (false);
	}

	/// <summary>
	/// Each label reads "BEST:" plus the stored score, or 0 when none has been stored.
	/// </summary>
	public void ShowAllHiScores()
	{
		int hOneWay = PlayerPrefs.GetInt ("PREFS_PLAYER_HISCORE_ENDLESS", 0);
		labelHiScoreOneWay.text = "BEST:" + hOneWay.ToString ();

		int hZombie = PlayerPrefs.GetInt ("PREFS_PLAYER_HISCORE_ZOMBIE", 0);
		labelHiScoreZombie.text = "BEST:" + hZombie.ToString ();

		int hTimer = PlayerPrefs.GetInt ("PREFS_PLAYER_HISCORE_TIMER", 0);
		labelHiScoreTimer.text = "BEST:" + hTimer.ToString ();
	}

	/// <summary>
	/// Opens the buy prompt for upgrade item itemId (1 to 6) on the shown vehicle. It returns
	/// silently if the vehicle is still locked or the item is already owned. If the balance covers
	/// itemPrices[itemId - 1], it asks and stores itemId in curItemCode; otherwise it shows the
	/// not-enough popup.
	/// </summary>
	public void ShowUnlockUpgradableItemPopup(int itemId)
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}

		bool[] vehStatuses=PlayerPrefsX.GetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS);
		if (vehStatuses [currentVehId - 1] == false) {
			return;
		}

		if (itemId == 1) {//racing ecu
			bool[] ex_itemAvailablity=PlayerPrefsX.GetBoolArray (GameData.PREFS_RACINGECU_STATUS);
			if (ex_itemAvailablity [currentVehId - 1] == true) {
				return;
			}
		} else if (itemId == 2) {
			bool[] ex_itemAvailablity=PlayerPrefsX.GetBoolArray (GameData.PREFS_CUSTOMEXHAUST_STATUS);
			if (ex_itemAvailablity [currentVehId - 1] == true) {
				return;
			}
		} else if (itemId == 3) {
			bool[] ex_itemAvailablity=PlayerPrefsX.GetBoolArray (GameData.PREFS_FOGLAMP_STATUS);
			if (ex_itemAvailablity [currentVehId - 1] == true) {
				return;
			}
		} else if (itemId == 4) {
			bool[] ex_itemAvailablity=PlayerPrefsX.GetBoolArray (GameData.PREFS_ABS_STATUS);
			if (ex_itemAvailablity [currentVehId - 1] == true) {
				return;
			}
		} else if (itemId == 5) {
			bool[] ex_itemAvailablity=PlayerPrefsX.GetBoolArray (GameData.PREFS_CROSSPLYTYRES_STATUS);
			if (ex_itemAvailablity [currentVehId - 1] == true) {
				return;
			}
		} else if (itemId == 6) {
			bool[] ex_itemAvailablity=PlayerPrefsX.GetBoolArray (GameData.PREFS_ARB_STATUS);
			if (ex_itemAvailablity [currentVehId - 1] == true) {
				return;
			}
		}

		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		int p = MyUpgradableItems.itemPrices [itemId - 1];
		if (p <= tentry)
		{
			labelUnlockAmt.text = "Would you like to Unlock\n this item for ";
			labelUnlockAmt.text += p.ToString () + " coins ?";
			PanelUnlockPopup.SetActive (true);
			curItemCode = itemId;
		} else {
			PanelNotEnoughPopup.SetActive (true);
		}

	}

	/// <summary>
	/// Prices the object tagged Player. Code 99 sends the later confirmation to UnlockVehicle.
	/// </summary>
	public void ShowUnlockVehiclePopup()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}

		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		GameObject tPlayerObj = GameObject.FindGameObjectWithTag ("Player");
		int p = tPlayerObj.GetComponent<MyVehicleProp> ().price;
		if (p <= tentry)
		{
			labelUnlockAmt.text = "Would you like to Unlock\n this Motor Bike for ";
			labelUnlockAmt.text += p.ToString () + " coins ?";
			curItemCode = 99;
			PanelUnlockPopup.SetActive (true);
		} else {
			PanelNotEnoughPopup.SetActive (true);
		}

	}

	/// <summary>
	/// Code 101. curEnviId is set to the stage on offer so UnlockEnvi can price and unlock it;
	/// declining restores it.
	/// </summary>
	public void ShowUnlockEnviPopup(int enviId)
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		int p = GameData.ENVI_PRICE [enviId - 1];
		if (p <= tentry)
		{
			labelUnlockAmt.text = "Would you like to Unlock\n this Stage for ";
			labelUnlockAmt.text += p.ToString () + " coins ?";
			curItemCode = 101;
			curEnviId = enviId;
			PanelUnlockPopup.SetActive (true);
		} else {
			PanelNotEnoughPopup.SetActive (true);
		}
	}

	/// <summary>
	/// Prices tempDecalId, set by OnDecalSelected. Code 801 routes to UnlockDecal.
	/// </summary>
	public void ShowUnlockDecalPopup()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		int p = GameData.DECAL_PRICE [tempDecalId-1];
		if (p <= tentry)
		{
			labelUnlockAmt.text = "Would you like to Unlock\n this Decal for ";
			labelUnlockAmt.text += p.ToString () + " coins ?";
			curItemCode = 801;
			PanelUnlockPopup.SetActive (true);
		} else {
			PanelNotEnoughPopup.SetActive (true);
		}
	}

	/// <summary>
	/// Prices tempHornId, set by OnHornSelected. Code 802 routes to UnlockHorn.
	/// </summary>
	public void ShowUnlockHornPopup()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		int p = GameData.HORN_PRICE [tempHornId-1];
		if (p <= tentry)
		{
			labelUnlockAmt.text = "Would you like to Unlock\n this Horn for ";
			labelUnlockAmt.text += p.ToString () + " coins ?";
			curItemCode = 802;
			PanelUnlockPopup.SetActive (true);
		} else {
			PanelNotEnoughPopup.SetActive (true);
		}
	}

	/// <summary>
	/// Code 104. curWeatherId names the weather on offer for UnlockWeather and is not restored when
	/// the popup is declined.
	/// </summary>
	public void ShowUnlockWeatherPopup(int weatherId) 
	{		
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		int p = GameData.WEATHER_PRICE [weatherId-1];
		if (p <= tentry)
		{
			labelUnlockAmt.text = "Would you like to Unlock\n this Weather for ";
			labelUnlockAmt.text += p.ToString () + " coins ?";
			curItemCode = 104;
			curWeatherId = weatherId;
			PanelUnlockPopup.SetActive (true);
		} else {
			PanelNotEnoughPopup.SetActive (true);
		}
	}

	/// <summary>
	/// Code 102. curChallengeId names the challenge on offer for UnlockChallenge.
	/// </summary>
	public void ShowUnlockChallengesPopup(int chId) 
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		int p = GameData.CHALLENGES_PRICE [chId-1];
		if (p <= tentry)
		{
			labelUnlockAmt.text = "Would you like to Unlock\n this Challenge for ";
			labelUnlockAmt.text += p.ToString () + " coins ?";
			curItemCode = 102;
			curChallengeId = chId;
			PanelUnlockPopup.SetActive (true);
		} else {
			PanelNotEnoughPopup.SetActive (true);
		}
	}

	/// <summary>
	/// Code 103. curDirId names the direction on offer for UnlockDirection.
	/// </summary>
	public void ShowUnlockDirectionsPopup(int dirId) 
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		int p = GameData.DIR_PRICE [dirId-1];
		if (p <= tentry)
		{
			labelUnlockAmt.text = "Would you like to Unlock\n this Direction for ";
			labelUnlockAmt.text += p.ToString () + " coins ?";
			curItemCode = 103;
			curDirId = dirId;
			PanelUnlockPopup.SetActive (true);
		} else {
			PanelNotEnoughPopup.SetActive (true);
		}
	}

	/// <summary>
	/// Declining restores curEnviId and curChallengeId from their saved values, because the stage
	/// and challenge popups overwrite them with the item on offer.
	/// </summary>
	public void CloseUnlockPopup()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		PanelUnlockPopup.SetActive (false);
		curEnviId = PlayerPrefs.GetInt ("PREFS_CUR_ENVIID", 1);
		curChallengeId = PlayerPrefs.GetInt ("PREFS_CUR_INF_CHALLENGETYPE", 1);
	}

	public void ShowNotEnoughPopup()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		PanelNotEnoughPopup.SetActive (true);
	}

	public void CloseNotEnoughPopup()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		PanelNotEnoughPopup.SetActive (false);
	}

	/// <summary>
	/// Stores and shows the given name as it is, the empty string included.
	/// </summary>
	public void UpdatePlayerName(string name)
	{
		PlayerPrefs.SetString ("PREFS_PLAYER_NAME", name);
		labelPlayerName.text = name;
	}

	/// <summary>
	/// Adds coins to the stored balance (a negative amount subtracts), refreshes all five labels
	/// and plays the coin sound: a stored 1500 plus 2000 saves 3500.
	/// </summary>
	public void UpdateCoins(int coins)
	{
		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		tentry += coins;
		PlayerPrefs.SetInt ("PREFS_TOT_COINS", tentry);
		labelTotCoins [0].text = tentry.ToString ();
		labelTotCoins [1].text = tentry.ToString ();
		labelTotCoins [2].text = tentry.ToString ();
		labelTotCoins [3].text = tentry.ToString ();
		labelTotCoins [4].text = tentry.ToString ();

		if (sfxObj) {
			SFXManager.instance.PlayCoinsSound ();
		}
	}

	/// <summary>
	/// Same as UpdateCoins for the reward balance, which has a single label.
	/// </summary>
	public void UpdateRewardCoins(int coins)
	{
		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_REWARDCOINS", 0);
		tentry += coins;
		PlayerPrefs.SetInt ("PREFS_TOT_REWARDCOINS", tentry);
		labelTotGoldCoins.text = tentry.ToString ();

		if (sfxObj) {
			SFXManager.instance.PlayCoinsSound ();
		}
	}

	/// <summary>
	/// Dispatches the confirmed purchase by curItemCode. Any code not listed, which covers upgrade
	/// items 1 to 6, goes to UnlockUpgradableItem.
	/// </summary>
	public void OnUnlockYesClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		if (curItemCode == 99) {
			UnlockVehicle ();
		} else if (curItemCode == 101) {
			UnlockEnvi ();
		} else if (curItemCode == 102) {
			UnlockChallenge ();
		} else if (curItemCode == 103) {
			UnlockDirection ();
		} else if (curItemCode == 104) {
			UnlockWeather ();
		} else if (curItemCode == 801) {
			UnlockDecal ();
		} else if (curItemCode == 802) {
			UnlockHorn ();
		} else {
			UnlockUpgradableItem ();
		}
	}

	/// <summary>
	/// Checks the balance again and deducts ENVI_PRICE for curEnviId. It stores the unlock, redraws
	/// the locks, then selects the stage through OnEnviSelected, which now finds it unlocked and
	/// saves it as current.
	/// </summary>
	public void UnlockEnvi()
	{
		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		int p = GameData.ENVI_PRICE [curEnviId - 1];
		if (p <= tentry)
		{
			int rCoins = tentry - p;
			PlayerPrefs.SetInt ("PREFS_TOT_COINS",rCoins);
			labelTotCoins [0].text = rCoins.ToString ();
			labelTotCoins [1].text = rCoins.ToString ();
			labelTotCoins [2].text = rCoins.ToString ();
			labelTotCoins [3].text = rCoins.ToString ();
			labelTotCoins [4].text = rCoins.ToString ();

			bool[] enviStatuses=PlayerPrefsX.GetBoolArray (GameData.PREFS_ENVI_UNLOCKEDSTATUS);
			enviStatuses [curEnviId - 1] = true; 
			PlayerPrefsX.SetBoolArray (GameData.PREFS_ENVI_UNLOCKEDSTATUS, enviStatuses);
			RefreshEnviStatus ();

			PanelUnlockPopup.SetActive (false);
			OnEnviSelected (curEnviId);
		}
	}

	/// <summary>
	/// Deducts the weather price and marks it owned in the current environment's block of four. It
	/// then selects it through OnWeatherSelected, so it becomes that environment's saved weather.
	/// </summary>
	public void UnlockWeather() 
	{
		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		int p = GameData.WEATHER_PRICE [curWeatherId - 1];
		if (p <= tentry)
		{
			int rCoins = tentry - p;
			PlayerPrefs.SetInt ("PREFS_TOT_COINS",rCoins);
			labelTotCoins [0].text = rCoins.ToString ();
			labelTotCoins [1].text = rCoins.ToString ();
			labelTotCoins [2].text = rCoins.ToString ();
			labelTotCoins [3].text = rCoins.ToString ();
			labelTotCoins [4].text = rCoins.ToString ();

			bool[] weahterUnlockStatus=PlayerPrefsX.GetBoolArray (GameData.PREFS_WEATHER_UNLOCKEDSTATUS);
			int actualWeatherIdx=(curEnviId - 1) * 4 + (curWeatherId - 1);
			weahterUnlockStatus [actualWeatherIdx] = true; 
			PlayerPrefsX.SetBoolArray (GameData.PREFS_WEATHER_UNLOCKEDSTATUS, weahterUnlockStatus);
			RefreshEnviStatus ();

			PanelUnlockPopup.SetActive (false);
			OnWeatherSelected (curWeatherId);
		}
	}

	/// <summary>
	/// Buys tempDecalId for the shown vehicle. It marks the decal owned in the vehicle's block,
	/// saves it as the current decal, closes the preview and redraws the decal locks and marker.
	/// </summary>
	public void UnlockDecal() 
	{
		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		int p = GameData.DECAL_PRICE [tempDecalId-1];
		if (p <= tentry)
		{
			int rCoins = tentry - p;
			PlayerPrefs.SetInt ("PREFS_TOT_COINS",rCoins);
			labelTotCoins [0].text = rCoins.ToString ();
			labelTotCoins [1].text = rCoins.ToString ();
			labelTotCoins [2].text = rCoins.ToString ();
			labelTotCoins [3].text = rCoins.ToString ();
			labelTotCoins [4].text = rCoins.ToString ();

			int[] decalStatus=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_DECAL_UNLOCKSTATUS);
			int vehIndexS = (currentVehId - 1) * GameData.DECAL_PRICE.Length;
			decalStatus [vehIndexS+tempDecalId - 1] = 1;
			PlayerPrefsX.SetIntArray (GameData.PREFS_VEH_DECAL_UNLOCKSTATUS, decalStatus);

			int[] cur_v_col=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_CURDECAL);
			cur_v_col [currentVehId - 1] = tempDecalId;
			PlayerPrefsX.SetIntArray (GameData.PREFS_VEH_CURDECAL, cur_v_col);
			curDecalId = tempDecalId;

			PanelUnlockPopup.SetActive (false);

			// Has to follow the save above, because ButtonCancelClicked re-applies whatever decal
			// is stored.
			ButtonCancelClicked ();
			for (int i = 0; i < DecalSelButtons.Length; i++) {
				DecalSelButtons [i].SetActive (false);
			}
			DecalSelButtons [curDecalId - 1].SetActive (true);

			RefreshDecalStatus ();
		}
	}

	/// <summary>
	/// Buys tempHornId the same way as a decal: owned flag in the vehicle's horn block, saved as
	/// current horn, its object shown, locks redrawn and preview buttons closed.
	/// </summary>
	public void UnlockHorn() 
	{
		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		int p = GameData.HORN_PRICE [tempHornId-1];
		if (p <= tentry)
		{
			int rCoins = tentry - p;
			PlayerPrefs.SetInt ("PREFS_TOT_COINS",rCoins);
			labelTotCoins [0].text = rCoins.ToString ();
			labelTotCoins [1].text = rCoins.ToString ();
			labelTotCoins [2].text = rCoins.ToString ();
			labelTotCoins [3].text = rCoins.ToString ();
			labelTotCoins [4].text = rCoins.ToString ();

			int[] hornStatus=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_HORN_UNLOCKSTATUS);
			int vehIndexS = (currentVehId - 1) * GameData.HORN_PRICE.Length;
			hornStatus [vehIndexS+tempHornId - 1] = 1;
			PlayerPrefsX.SetIntArray (GameData.PREFS_VEH_HORN_UNLOCKSTATUS, hornStatus);

			int[] cur_v_hrn=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_CURHORN);
			cur_v_hrn [currentVehId - 1] = tempHornId;
			PlayerPrefsX.SetIntArray (GameData.PREFS_VEH_CURHORN, cur_v_hrn);


			MyVehicleProp curVProp = playerVeh.GetComponent<MyVehicleProp> ();
			int[] cur_v_hrn1=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_CURHORN);
			for (int i = 0; i < curVProp.hornObjs.Length; i++) {
				curVProp.hornObjs [i].SetActive (false);
			}
			int curHorn = cur_v_hrn1 [currentVehId - 1];
			curVProp.hornObjs [curHorn - 1].SetActive (true);


			curHornId = tempHornId;

			RefreshHornStatus ();

			PanelUnlockPopup.SetActive (false);

			ButtonCancelClicked ();
			for (int i = 0; i < HornSelButtons.Length; i++) {
				HornSelButtons [i].SetActive (false);
			}
			HornSelButtons [curHornId - 1].SetActive (true);



		}
	}

	/// <summary>
	/// Deducts the price of curChallengeId, stores the unlock and redraws the locks. It then
	/// selects the challenge through OnChallengeTypeSelected, which saves it and updates the name
	/// label.
	/// </summary>
	public void UnlockChallenge() 
	{
		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		int p = GameData.CHALLENGES_PRICE [curChallengeId-1];
		if (p <= tentry)
		{
			int rCoins = tentry - p;
			PlayerPrefs.SetInt ("PREFS_TOT_COINS",rCoins);
			labelTotCoins [0].text = rCoins.ToString ();
			labelTotCoins [1].text = rCoins.ToString ();
			labelTotCoins [2].text = rCoins.ToString ();
			labelTotCoins [3].text = rCoins.ToString ();
			labelTotCoins [4].text = rCoins.ToString ();

			bool[] chOwn=PlayerPrefsX.GetBoolArray (GameData.PREFS_CHALLENGES_UNLOCKEDSTATUS);
			chOwn [curChallengeId - 1] = true; 
			PlayerPrefsX.SetBoolArray (GameData.PREFS_CHALLENGES_UNLOCKEDSTATUS, chOwn);

			RefreshChallengesAndDirStatus ();
			PanelUnlockPopup.SetActive (false);

			OnChallengeTypeSelected (curChallengeId);
		}
	}

	/// <summary>
	/// Marks curDirId owned in the current challenge's pair of slots and saves it as that
	/// challenge's direction; challenge 2, direction 2 is slot 3.
	/// </summary>
	public void UnlockDirection() 
	{
		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		int p = GameData.DIR_PRICE [curDirId-1];
		if (p <= tentry)
		{
			int rCoins = tentry - p;
			PlayerPrefs.SetInt ("PREFS_TOT_COINS",rCoins);
			labelTotCoins [0].text = rCoins.ToString ();
			labelTotCoins [1].text = rCoins.ToString ();
			labelTotCoins [2].text = rCoins.ToString ();
			labelTotCoins [3].text = rCoins.ToString ();
			labelTotCoins [4].text = rCoins.ToString ();

			bool[] dirOwn=PlayerPrefsX.GetBoolArray (GameData.PREFS_DIR_UNLOCKEDSTATUS);
			int actualDirIdx=(curChallengeId - 1) * 2 + (curDirId - 1);
			dirOwn [actualDirIdx] = true; 
			PlayerPrefsX.SetBoolArray (GameData.PREFS_DIR_UNLOCKEDSTATUS, dirOwn);

			int[] chDir=PlayerPrefsX.GetIntArray (GameData.PREFS_CHAL_CUR_DIR);
			chDir [curChallengeId - 1] = curDirId;
			PlayerPrefsX.SetIntArray (GameData.PREFS_CHAL_CUR_DIR, chDir);

			RefreshChallengesAndDirStatus ();
			PanelUnlockPopup.SetActive (false);
		}
	}

	/// <summary>
	/// Shows a lock over each decal of the shown vehicle whose slot in its block is not 1, then
	/// marks the saved decal as selected. DecalLocks needs DECAL_PRICE.Length entries.
	/// </summary>
	public void RefreshDecalStatus()
	{
		//Refresh Locks
		int[] decalUnlockStatus=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_DECAL_UNLOCKSTATUS);
		int vehIndexS = (currentVehId - 1) * GameData.DECAL_PRICE.Length;
		for (int i = 0; i < GameData.DECAL_PRICE.Length; i++) {
			if (decalUnlockStatus [vehIndexS + i] == 1) {
				DecalLocks [i].SetActive (false);
			} else {
				DecalLocks [i].SetActive (true);
			}
		}

		int[] cur_v_col=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_CURDECAL);
		int selectedDecalIdx = cur_v_col [currentVehId - 1];
		for (int i = 0; i < DecalSelButtons.Length; i++) {
			DecalSelButtons [i].SetActive (false);
		}

		DecalSelButtons [selectedDecalIdx - 1].SetActive (true);
	}

	/// <summary>
	/// Same lock and marker redraw for horns, then shows only the saved horn object on the vehicle
	/// through curVehProp.
	/// </summary>
	public void RefreshHornStatus()
	{
		//Refresh Locks
		int[] hornUnlockStatus=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_HORN_UNLOCKSTATUS);
		int vehIndexS = (currentVehId - 1) * GameData.HORN_PRICE.Length;
		for (int i = 0; i < GameData.HORN_PRICE.Length; i++) {
			if (hornUnlockStatus [vehIndexS + i] == 1) {
				HornLocks [i].SetActive (false);
			} else {
				HornLocks [i].SetActive (true);
			}
		}

		int[] cur_v_hrn=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_CURHORN);
		int selectedHornIdx = cur_v_hrn [currentVehId - 1];
		for (int i = 0; i < HornSelButtons.Length; i++) {
			HornSelButtons [i].SetActive (false);
		}

		HornSelButtons [selectedHornIdx - 1].SetActive (true);

		int[] cur_v_hrn1=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_CURHORN);
		for (int i = 0; i < curVehProp.hornObjs.Length; i++) {
			curVehProp.hornObjs [i].SetActive (false);
		}
		int curHorn = cur_v_hrn1 [currentVehId - 1];
		curVehProp.hornObjs [curHorn - 1].SetActive (true);
	}

	/// <summary>
	/// Draws lock icons for every environment, then the four weather locks in curEnviId's block
	/// (environment 3 reads slots 8 to 11), then the marker for that environment's saved weather.
	/// </summary>
	public void RefreshEnviStatus()
	{
		//Refresh Locks
		bool[] enviUnlockStatus=PlayerPrefsX.GetBoolArray (GameData.PREFS_ENVI_UNLOCKEDSTATUS);
		for (int i = 0; i < GameData.ENVI_PRICE.Length; i++) {
			if (enviUnlockStatus [i] == true) {
				EnviLocks [i].SetActive (false);
			} else {
				EnviLocks [i].SetActive (true);
			}
		}

		bool[] weahterUnlockStatus=PlayerPrefsX.GetBoolArray (GameData.PREFS_WEATHER_UNLOCKEDSTATUS);
		int weatherStart = (curEnviId - 1) * 4;
		for (int i = 0; i < 4; i++) {
			if (weahterUnlockStatus [weatherStart + i] == true) {
				WeatherLocks [i].SetActive (false);
			} else {
				WeatherLocks [i].SetActive (true);
			}
		}

		int[] enviWeather=PlayerPrefsX.GetIntArray (GameData.PREFS_ENVI_CUR_WEATHER);
		int curWeatherIdx = enviWeather [curEnviId - 1];
		for (int i = 0; i < WeatherSelButtons.Length; i++) {
			WeatherSelButtons [i].SetActive (false);
		}

		WeatherSelButtons [curWeatherIdx - 1].SetActive (true);
	}

	/// <summary>
	/// Reads the saved challenge and environment, then uses them and currentVehId to find the saved
	/// decal, horn, weather and direction. It leaves exactly one selected marker on in each group,
	/// and each saved id is 1-based.
	/// </summary>
	private void LoadLastSelectedPreferences()
	{
		curChallengeId=PlayerPrefs.GetInt("PREFS_CUR_INF_CHALLENGETYPE",1);
		curEnviId = PlayerPrefs.GetInt ("PREFS_CUR_ENVIID", 1);

		int[] cur_v_dcl=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_CURDECAL);
		curDecalId = cur_v_dcl [currentVehId - 1];

		int[] cur_v_hrn=PlayerPrefsX.GetIntArray (GameData.PREFS_VEH_CURHORN);
		curHornId = cur_v_hrn [currentVehId - 1];

		int[] enviWeather=PlayerPrefsX.GetIntArray (GameData.PREFS_ENVI_CUR_WEATHER);
		curWeatherId = enviWeather [curEnviId - 1];
		int[] chDirType=PlayerPrefsX.GetIntArray (GameData.PREFS_CHAL_CUR_DIR);
		// Weathers are saved per environment and directions per challenge, so these reads depend
		// on the two ids loaded at the top.
		curDirId = chDirType [curChallengeId - 1];

		for (int i = 0; i < GameData.CHALLENGES_PRICE.Length; i++) {
			ChallengeSelButtons [i].SetActive (false);
		}

		ChallengeSelButtons [curChallengeId - 1].SetActive (true);


		for (int i = 0; i < DirSelButtons.Length; i++) {
			DirSelButtons [i].SetActive (false);
		}

		DirSelButtons [curDirId - 1].SetActive (true);

		for (int i = 0; i < GameData.ENVI_PRICE.Length; i++) {
			EnviSelButtons [i].SetActive (false);
		}

		EnviSelButtons [curEnviId - 1].SetActive (true);

		for (int i = 0; i < WeatherSelButtons.Length; i++) {
			WeatherSelButtons [i].SetActive (false);
		}

		WeatherSelButtons [curWeatherId - 1].SetActive (true);

		for (int i = 0; i < DecalSelButtons.Length; i++) {
			DecalSelButtons [i].SetActive (false);
		}

		DecalSelButtons [curDecalId - 1].SetActive (true);

		for (int i = 0; i < HornSelButtons.Length; i++) {
			HornSelButtons [i].SetActive (false);
		}

		HornSelButtons [curHornId - 1].SetActive (true);

	}

	/// <summary>
	/// Draws the challenge lock icons, then the two direction locks in curChallengeId's pair
	/// (challenge 3 reads slots 4 and 5), then the marker for the saved direction.
	/// </summary>
	public void RefreshChallengesAndDirStatus()
	{
		//Refresh Locks
		bool[] chUnlockStatus=PlayerPrefsX.GetBoolArray (GameData.PREFS_CHALLENGES_UNLOCKEDSTATUS);
		for (int i = 0; i < GameData.CHALLENGES_PRICE.Length; i++) {
			if (chUnlockStatus [i] == true) {
				ChallengeLocks [i].SetActive (false);
			} else {
				ChallengeLocks [i].SetActive (true);
			}
		}

		bool[] dirUnlockArray=PlayerPrefsX.GetBoolArray (GameData.PREFS_DIR_UNLOCKEDSTATUS);
		int dirStart = (curChallengeId - 1) * 2;
		for (int i = 0; i <2; i++) {
			if (dirUnlockArray [dirStart + i] == true) {
				DirLocks [i].SetActive (false);
			} else {
				DirLocks [i].SetActive (true);
			}
		}

		int[] chDir=PlayerPrefsX.GetIntArray (GameData.PREFS_CHAL_CUR_DIR);
		int curDirIdx = chDir [curChallengeId - 1];
		for (int i = 0; i <DirSelButtons.Length; i++) {
			DirSelButtons [i].SetActive (false);
		}

		DirSelButtons [curDirIdx - 1].SetActive (true);
	}

	/// <summary>
	/// Goes through the six upgrade items in item code order 1 to 6. For an item the shown vehicle
	/// owns, the lock image is hidden and the selected image shown; otherwise the reverse.
	/// </summary>
	public void RefreshUpgradesPurchaseStatus()
	{
		bool[] racingECU_stats=PlayerPrefsX.GetBoolArray(GameData.PREFS_RACINGECU_STATUS);
		if (racingECU_stats [currentVehId - 1] == true) {
			UpgradeItemsLockImgs [0].SetActive (false);
			UpgradeItemSelectedImgs [0].SetActive (true);
		} else {
			UpgradeItemsLockImgs [0].SetActive (true);
			UpgradeItemSelectedImgs [0].SetActive (false);
		}

		bool[] cex_statuses=PlayerPrefsX.GetBoolArray(GameData.PREFS_CUSTOMEXHAUST_STATUS);
		if (cex_statuses [currentVehId - 1] == true) {
			UpgradeItemsLockImgs [1].SetActive (false);
			UpgradeItemSelectedImgs [1].SetActive (true);
		} else {
			UpgradeItemsLockImgs [1].SetActive (true);
			UpgradeItemSelectedImgs [1].SetActive (false);
		}

		bool[] foglamps_statuses=PlayerPrefsX.GetBoolArray(GameData.PREFS_FOGLAMP_STATUS);
		if (foglamps_statuses [currentVehId - 1] == true) {
			UpgradeItemsLockImgs [2].SetActive (false);
			UpgradeItemSelectedImgs [2].SetActive (true);
		} else {
			UpgradeItemsLockImgs [2].SetActive (true);
			UpgradeItemSelectedImgs [2].SetActive (false);
		}

		bool[] abs_statuses=PlayerPrefsX.GetBoolArray(GameData.PREFS_ABS_STATUS);
		if (abs_statuses [currentVehId - 1] == true) {
			UpgradeItemsLockImgs [3].SetActive (false);
			UpgradeItemSelectedImgs [3].SetActive (true);
		} else {
			UpgradeItemsLockImgs [3].SetActive (true);
			UpgradeItemSelectedImgs [3].SetActive (false);
		}

		bool[] cp_tyres_statuses=PlayerPrefsX.GetBoolArray(GameData.PREFS_CROSSPLYTYRES_STATUS);
		if (cp_tyres_statuses [currentVehId - 1] == true) {
			UpgradeItemsLockImgs [4].SetActive (false);
			UpgradeItemSelectedImgs [4].SetActive (true);
		} else {
			UpgradeItemsLockImgs [4].SetActive (true);
			UpgradeItemSelectedImgs [4].SetActive (false);
		}

		bool[] arb_statuses=PlayerPrefsX.GetBoolArray(GameData.PREFS_ARB_STATUS);
		if (arb_statuses [currentVehId - 1] == true) {
			UpgradeItemsLockImgs [5].SetActive (false);
			UpgradeItemSelectedImgs [5].SetActive (true);
		} else {
			UpgradeItemsLockImgs [5].SetActive (true);
			UpgradeItemSelectedImgs [5].SetActive (false);
		}
	}

	public void CloseSettingsPanel()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		PanelSettings.SetActive (false);
	}

	/// <summary>
	/// Applies the slider to the sound manager when present and saves it either way, so the volume
	/// is kept even without that object.
	/// </summary>
	public void SFXVolumeChange()
	{
		if (sfxObj) {
			SFXManager.instance.SetVolume (sfxVolumeSlider.value);
		}
		PlayerPrefs.SetFloat ("PREFS_SFX_VOL", sfxVolumeSlider.value);
	}

	public void BGMVolumeChange()
	{
		if (bgmObj) {
			BGMManager.instance.SetVolume (bgmVolumeSlider.value);
		}
		PlayerPrefs.SetFloat ("PREFS_BGM_VOL", bgmVolumeSlider.value);
	}

	/// <summary>
	/// Saves the control scheme id and recolors the buttons to match.
	/// </summary>
	public void SetPlayerControl(int ctrlID)
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		PlayerPrefs.SetInt (GameData.PREFS_PLAYER_CONTROL_INF, ctrlID);
		HighLightCurrentControl(controlButtons);
	}

	/// <summary>
	/// The button at index curCtrl - 1 turns green and the other white. Only the first two buttons
	/// are checked, so id 1 or 2 picks one and any other id leaves both white. CONTROL_TILT_ID is
	/// the default when nothing is stored.
	/// </summary>
	private void HighLightCurrentControl(Button[] controlButtons)
	{
		int curCtrl = PlayerPrefs.GetInt (GameData.PREFS_PLAYER_CONTROL_INF, GameData.CONTROL_TILT_ID);
		for (int i = 0; i < 2; i++) {
			if (i == curCtrl - 1) {
				controlButtons [i].image.color = Color.green;
			} else {
				controlButtons [i].image.color = Color.white;
			}
		}
	}

	/// <summary>
	/// Buys one power stage at UPGRADES_PRICE for the current stage. If the displayed value (stored
	/// times 5) is below MAX_POWER, it adds UPGRADE_VAL, stores the result divided by 5, advances
	/// the stage, shows the next price and deducts the coins. A short balance opens the not-enough
	/// popup; a stat already at its maximum changes nothing and costs nothing.
	/// </summary>
	public void UpgradePower() {
		
		float[] vehPowerArray = PlayerPrefsX.GetFloatArray (GameData.PREFS_VEH_POWER);
		float cur_power=vehPowerArray[currentVehId-1]*5;//CUR POWER
		float max_power = GameData.MAX_POWER [currentVehId - 1];
		float fWeight=cur_power+GameData.UPGRADE_VAL;
		int[] cur_v_power_stages=PlayerPrefsX.GetIntArray (GameData.PREFS_STAGES_POWER);
		int fStage = cur_v_power_stages [currentVehId - 1];

		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		int p = GameData.UPGRADES_PRICE [fStage];
		if (p <= tentry) {
			if (cur_power < GameData.MAX_POWER [currentVehId - 1]) {
				fWeight = cur_power + GameData.UPGRADE_VAL; // upgrade value
				curPower.text = "" + fWeight;

				// Example with a stored 10 and an UPGRADE_VAL of 5: the display goes from 50 to
				// 55, 11 is stored, and the slider shows 55 / 120, about 0.46.
				vehPowerArray [currentVehId - 1] = fWeight / 5;
				PlayerPrefsX.SetFloatArray (GameData.PREFS_VEH_POWER, vehPowerArray);
				if (pbPower) {
					pbPower.value = fWeight / 120.0f;
				}

				cur_v_power_stages [currentVehId - 1] = fStage + 1;
				PlayerPrefsX.SetIntArray (GameData.PREFS_STAGES_POWER, cur_v_power_stages);
				powerUpgradePrice.text=""+GameData.UPGRADES_PRICE[cur_v_power_stages[currentVehId - 1]];




				int rCoins = tentry - p;
				PlayerPrefs.SetInt ("PREFS_TOT_COINS",rCoins);
				labelTotCoins [0].text = rCoins.ToString ();
				labelTotCoins [1].text = rCoins.ToString ();
				labelTotCoins [2].text = rCoins.ToString ();
				labelTotCoins [3].text = rCoins.ToString ();
				labelTotCoins [4].text = rCoins.ToString ();

				// Once the new value reaches the maximum, the tick replaces the upgrade button.
				if (fWeight >= max_power) {
					incPowerButton.SetActive (false);
					powerTick.SetActive (true);
				} else {
					incPowerButton.SetActive (true);
					powerTick.SetActive (false);
				}
			}
		} else {
			PanelNotEnoughPopup.SetActive (true);
		}

	}

	/// <summary>
	/// Same steps as UpgradePower for braking, against MAX_BRAKE and the brake stage count.
	/// </summary>
	public void UpgradeBrake() {
	
		float[] vehBrakeArray = PlayerPrefsX.GetFloatArray (GameData.PREFS_VEH_BRAKE);
		float cur_brake=vehBrakeArray[currentVehId-1]*5;
		float max_brake = GameData.MAX_BRAKE [currentVehId - 1];
		float fWeight=cur_brake+GameData.UPGRADE_VAL;
		int[] cur_v_brake_stages=PlayerPrefsX.GetIntArray (GameData.PREFS_STAGES_BRAKE);
		int fStage = cur_v_brake_stages [currentVehId - 1];

		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		int p = GameData.UPGRADES_PRICE [fStage];
		if (p <= tentry) {
			if (cur_brake < GameData.MAX_BRAKE [currentVehId - 1]) {
				fWeight = cur_brake + GameData.UPGRADE_VAL; // upgrade value
				curBraking.text = "" + fWeight;

				vehBrakeArray [currentVehId - 1] = fWeight / 5;
				PlayerPrefsX.SetFloatArray (GameData.PREFS_VEH_BRAKE, vehBrakeArray);
				if (pbBraking) {
					pbBraking.value = fWeight / 120.0f;
				}
				cur_v_brake_stages [currentVehId - 1] = fStage + 1;
				PlayerPrefsX.SetIntArray (GameData.PREFS_STAGES_BRAKE, cur_v_brake_stages);
				brakeUpgradePrice.text=""+GameData.UPGRADES_PRICE[cur_v_brake_stages[currentVehId - 1]];
				int rCoins = tentry - p;
				PlayerPrefs.SetInt ("PREFS_TOT_COINS",rCoins);
				labelTotCoins [0].text = rCoins.ToString ();
				labelTotCoins [1].text = rCoins.ToString ();
				labelTotCoins [2].text = rCoins.ToString ();
				labelTotCoins [3].text = rCoins.ToString ();
				labelTotCoins [4].text = rCoins.ToString ();

				if (fWeight >= max_brake) {
					incBrakeButton.SetActive (false);
					brakeTick.SetActive (true);
				} else {
					incBrakeButton.SetActive (true);
					brakeTick.SetActive (false);
				}
			}
		} else {
			PanelNotEnoughPopup.SetActive (true);
		}

	}

	/// <summary>
	/// Same steps as UpgradePower for handling, against MAX_HANDLING and the handling stage count.
	/// </summary>
	public void UpgradeHandling() {
	
		float[] vehHandlingArray = PlayerPrefsX.GetFloatArray (GameData.PREFS_VEH_HANDLING);
		float cur_handling=vehHandlingArray[currentVehId-1]*5;
		float max_handling = GameData.MAX_HANDLING [currentVehId - 1];
		float fWeight=cur_handling+GameData.UPGRADE_VAL;
		int[] cur_v_handling_stages=PlayerPrefsX.GetIntArray (GameData.PREFS_STAGES_HANDLING);
		int fStage = cur_v_handling_stages [currentVehId - 1];

		int tentry = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
		int p = GameData.UPGRADES_PRICE [fStage];
		if (p <= tentry) {
			if (cur_handling < GameData.MAX_HANDLING [currentVehId - 1]) {
				fWeight = cur_handling + GameData.UPGRADE_VAL; // upgrade value
				curHandling.text = "" + fWeight;

				vehHandlingArray [currentVehId - 1] = fWeight / 5;
				PlayerPrefsX.SetFloatArray (GameData.PREFS_VEH_HANDLING, vehHandlingArray);
				if (pbHandling) {
					pbHandling.value = fWeight / 120.0f;
				}
				cur_v_handling_stages [currentVehId - 1] = fStage + 1;
				PlayerPrefsX.SetIntArray (GameData.PREFS_STAGES_HANDLING, cur_v_handling_stages);
				handlingUpgradePrice.text=""+GameData.UPGRADES_PRICE[cur_v_handling_stages[currentVehId - 1]];
				int rCoins = tentry - p;
				PlayerPrefs.SetInt ("PREFS_TOT_COINS",rCoins);
				labelTotCoins [0].text = rCoins.ToString ();
				labelTotCoins [1].text = rCoins.ToString ();
				labelTotCoins [2].text = rCoins.ToString ();
				labelTotCoins [3].text = rCoins.ToString ();
				labelTotCoins [4].text = rCoins.ToString ();

				if (fWeight >= max_handling) {
					incHandlingButton.SetActive (false);
					handlingTick.SetActive (true);
				} else {
					incHandlingButton.SetActive (true);
					handlingTick.SetActive (false);
				}
			}
		} else {
			PanelNotEnoughPopup.SetActive (true);
		}
	}

	/// <summary>
	/// Asks the plugin for a reward ad; no reward is granted in this method.
	/// </summary>
	public void OnWatchVideoClicked()
	{
		if (plugObj) {
			MyPluginManager.instance.ShowUnityRewardAd ();
		}
	}

	/// <summary>
	/// One-time reward. With the stored flag at 0, it opens the page, adds 2000 coins, sets the
	/// flag and dims the button to alpha 0.2, so later clicks do nothing.
	/// </summary>
	public void OnFacebookLikeClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}

		int stat=PlayerPrefs.GetInt (GameData.PREFS_FB_LIKED,0);
		if (stat == 0) {
			Application.OpenURL (GameData.fbURL);
			UpdateCoins (2000);
			PlayerPrefs.SetInt (GameData.PREFS_FB_LIKED, 1);
			fbButton.image.color = new Color (fbButton.image.color.r, fbButton.image.color.g, fbButton.image.color.b, 0.2f);
		}
	}

	/// <summary>
	/// Same one-time flow as the like button, with its own flag and link.
	/// </summary>
	public void OnTwitterFollowClicked()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}

		int stat=PlayerPrefs.GetInt (GameData.PREFS_TWITTER_FOLLOWED,0);
		if (stat == 0) {
			Application.OpenURL (GameData.twitterURL);
			UpdateCoins (2000);
			PlayerPrefs.SetInt (GameData.PREFS_TWITTER_FOLLOWED, 1);
			twitterButton.image.color = new Color (twitterButton.image.color.r, twitterButton.image.color.g, twitterButton.image.color.b, 0.2f);
		}
	}

	/// <summary>
	/// Asks the plugin to check app number apNum. Hiding that app's button is done separately by
	/// DisableAppButton.
	/// </summary>
	public void OnInstallNowClicked(int apNum)
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		if (plugObj) {
			MyPluginManager.instance.CheckAppInstalation (apNum);
		}
	}

	/// <summary>
	/// Hides app button appId (1-based) and stores an installed flag for ids 1 to 3.
	/// DiableInstalledApps reads those flags on the next Start.
	/// </summary>
	public void DisableAppButton(int appId)
	{
		AppButtons [appId - 1].SetActive (false);
		if (appId == 1) {
			PlayerPrefs.SetInt (GameData.PREFS_APP1_INSTALLED, 1);
		}
		if (appId == 2) {
			PlayerPrefs.SetInt (GameData.PREFS_APP2_INSTALLED, 1);
		}
		if (appId == 3) {
			PlayerPrefs.SetInt (GameData.PREFS_APP3_INSTALLED, 1);
		}

	}

	/// <summary>
	/// Runs from Start to restore dimmed social buttons and hidden app buttons from their stored
	/// flags.
	/// </summary>
	public void DiableInstalledApps()
	{
		if (PlayerPrefs.GetInt (GameData.PREFS_FB_LIKED, 0) == 1) {
			fbButton.image.color = new Color (fbButton.image.color.r, fbButton.image.color.g, fbButton.image.color.b, 0.2f);
		}
		if (PlayerPrefs.GetInt (GameData.PREFS_TWITTER_FOLLOWED, 0) == 1) {
			twitterButton.image.color = new Color (twitterButton.image.color.r, twitterButton.image.color.g, twitterButton.image.color.b, 0.2f);
		}
		if (PlayerPrefs.GetInt (GameData.PREFS_APP1_INSTALLED, 0) == 1) {
			AppButtons[0].SetActive (false);
		}
		if (PlayerPrefs.GetInt (GameData.PREFS_APP2_INSTALLED, 0) == 1) {
			AppButtons[1].SetActive (false);
		}
		if (PlayerPrefs.GetInt (GameData.PREFS_APP3_INSTALLED, 0) == 1) {
			AppButtons[2].SetActive (false);
		}
	}

	/// <summary>
	/// Passes sku to the plugin unchanged.
	/// </summary>
	public void PurchaseItem(string sku)
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		if (plugObj) {
			MyPluginManager.instance.InAppPurchaseItem (sku);
		}
	}

	/// <summary>
	/// Each fixed-product purchase sends its product id only while its stored flag is 0 and the
	/// plugin object exists. This class reads those flags but never sets them.
	/// </summary>
	public void Purchase500KCash()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		int ap_1_status=PlayerPrefs.GetInt (GameData.PREFS_IAP_500k_CASH,0);
		if (ap_1_status == 0) {
			if (plugObj) {
				MyPluginManager.instance.InAppPurchaseItem ("iap_smr_5lcash");
			}
		}
	}

	public void Purchase50Coins()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		int ap_1_status=PlayerPrefs.GetInt (GameData.PREFS_IAP_50_COINS,0);
		if (ap_1_status == 0) {
			if (plugObj) {
				MyPluginManager.instance.InAppPurchaseItem ("iap_smr_50coins");
			}
		}
	}

	public void Purchase200Coins()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		int ap_1_status=PlayerPrefs.GetInt (GameData.PREFS_IAP_200_COINS,0);
		if (ap_1_status == 0) {
			if (plugObj) {
				MyPluginManager.instance.InAppPurchaseItem ("iap_smr_200coins");
			}
		}
	}

	public void Purchase500Coins()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		int ap_1_status=PlayerPrefs.GetInt (GameData.PREFS_IAP_500_COINS,0);
		if (ap_1_status == 0) {
			if (plugObj) {
				MyPluginManager.instance.InAppPurchaseItem ("iap_smr_500coins");
			}
		}
	}

	public void PurchaseUnlockAllVehs()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		int ap_1_status=PlayerPrefs.GetInt (GameData.PREFS_IAP_UNLOCKALLVEHS,0);
		if (ap_1_status == 0) {
			if (plugObj) {
				MyPluginManager.instance.InAppPurchaseItem ("iap_smr_unlockall_vehs");
			}
		}
	}

	public void PurchaseStarterPack()
	{
		if (sfxObj) {
			SFXManager.instance.PlayButton ();
		}
		int ap_1_status=PlayerPrefs.GetInt (GameData.PREFS_IAP_STARTERPACK,0);
		if (ap_1_status == 0) {
			if (plugObj) {
				MyPluginManager.instance.InAppPurchaseItem ("iap_smr_starterpack");
			}
		}
	}

	/// <summary>
	/// Marks every stored vehicle slot unlocked and switches the garage to the unlocked layout for
	/// the shown vehicle. It also hides the unlock-all button and sends the five vehicle
	/// achievements.
	/// </summary>
	public void UnlockAllVehs()
	{
		bool[] vehStatuses=PlayerPrefsX.GetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS);
		for (int i = 0; i < vehStatuses.Length; i++) {
			vehStatuses [i] = true;
		}
		PlayerPrefsX.SetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS, vehStatuses);

		VehUnlockButton.SetActive (false);
		NextButton.SetActive (true);
		PanelOptions.SetActive (true);
		ButtonUnlockAll.SetActive (false);
		if (plugObj) {
			MyPluginManager.instance.SubmitAchievement ("YOUR_ACHIEVEMENT_ID_1");
			MyPluginManager.instance.SubmitAchievement ("YOUR_ACHIEVEMENT_ID_2");
			MyPluginManager.instance.SubmitAchievement ("YOUR_ACHIEVEMENT_ID_3");
			MyPluginManager.instance.SubmitAchievement ("YOUR_ACHIEVEMENT_ID_4");
			MyPluginManager.instance.SubmitAchievement ("YOUR_ACHIEVEMENT_ID_5");
		}
	}

	/// <summary>
	/// Unlocks slot 2, which is vehicle id 3. It adds 300000 coins and 250 reward coins through the
	/// update methods, each playing the coin sound, and hides the offer panel. The shown vehicle's
	/// buttons are not redrawn here.
	/// </summary>
	public void UnlockStarterPack()
	{
		if (plugObj) {
			MyPluginManager.instance.SubmitAchievement ("YOUR_ACHIEVEMENT_ID_3");
		}

		bool[] vehStatuses=PlayerPrefsX.GetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS);
		vehStatuses [2] = true;
		PlayerPrefsX.SetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS, vehStatuses);

		UpdateCoins (300000);
		UpdateRewardCoins (250);
		PanelStarterPack.SetActive (false);
	}

	public void HideBannerAds()
	{
		if (plugObj) {
			MyPluginManager.instance.BannerHide ();
		}
	}

	public void CloseStarterPackPanel()
	{
		PanelStarterPack.SetActive (false);
	}

	/// <summary>
	/// Marks bought store buttons through their Image_AP child, then decides the two offers. The
	/// starter pack shows only if unbought, after more than three garage visits, and when
	/// Random.Range(0, 10), which returns 0 to 9, gives 0 to 3: a 4 in 10 chance. Unlock-all shows
	/// if unbought and any vehicle is still locked.
	/// </summary>
	public void CheckPurchasedItems()
	{
		if (PlayerPrefs.GetInt (GameData.PREFS_IAP_500k_CASH, 0) == 1) {
			Button500K.transform.FindChild ("Image_AP").gameObject.SetActive (true);
		}
		if (PlayerPrefs.GetInt (GameData.PREFS_IAP_50_COINS, 0) == 1) {
			Button50C.transform.FindChild ("Image_AP").gameObject.SetActive (true);
		}
		if (PlayerPrefs.GetInt (GameData.PREFS_IAP_200_COINS, 0) == 1) {
			Button200C.transform.FindChild ("Image_AP").gameObject.SetActive (true);
		}
		if (PlayerPrefs.GetInt (GameData.PREFS_IAP_500_COINS, 0) == 1) {
			Button500C.transform.FindChild ("Image_AP").gameObject.SetActive (true);
		}
		if (PlayerPrefs.GetInt (GameData.PREFS_IAP_STARTERPACK, 0) == 1) {
			PanelStarterPack.SetActive (false);
		} else {
			if (garageEntryCount > 3 && Random.Range (0, 10) < 4) {
				PanelStarterPack.SetActive (true);
			}
		}
		if (PlayerPrefs.GetInt (GameData.PREFS_IAP_UNLOCKALLVEHS, 0) == 1) {
			ButtonUnlockAll.SetActive (false);
		} else {
			bool[] vehStatuses=PlayerPrefsX.GetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS);
			// The loop stops at the first locked vehicle with the button shown. If all are
			// unlocked, every pass hides it, and an empty array leaves it unchanged.
			for (int i = 0; i < vehStatuses.Length; i++) {
				if (!vehStatuses [i]) {
					ButtonUnlockAll.SetActive (true);
					break;
				} else {
					ButtonUnlockAll.SetActive (false);
				}
			}
		}
	}
}
