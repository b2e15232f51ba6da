/*
 * Runs one timed delivery level. It spawns the player truck and plays an intro camera, then counts
 * down while the driver visits each destination in order, parking within 3.5 units for over two
 * seconds at each one. Start calls Init, whose coroutine finds the spawned vehicle and sets the
 * static RCC_CarControllerV3.isVehReady flag. Update does nothing until that flag is true, and
 * clears it again to stop the run. The countdown starts only once a message panel is closed, which
 * sets isReady. Reaching the last destination adds coins to PlayerPrefs, running out of time or
 * lives shows a failure panel, and restart resets every counter and flag without reloading the
 * scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameSimulationManager : MonoBehaviour {

	public GameObject initPosRef;
	public GameObject[] destinations;
	/// <summary>
	/// Index of the one active destination; ResetToInitPos uses the one before it as a respawn
	/// point.
	/// </summary>
	private int curDestinationCnt = 0;

	public GameObject destiGlow;
	/// <summary>
	/// Seconds spent inside the current destination's radius; set back to zero when the truck
	/// leaves it or a new destination is chosen.
	/// </summary>
	private float parkingTime = 0f;
	/// <summary>
	/// Latches once a destination is reached, so UpdateDestinations starts once per destination
	/// rather than on every frame after the two-second hold.
	/// </summary>
	private bool isDestinationFound = false;
	private GameObject playerVeh;

	public GameObject PanelGame;
	public GameObject PanelPause;
	public GameObject PanelResultSuccess;
	public GameObject PanelResultFailure;
	public GameObject PanelBlack;
	public GameObject PanelControl;
	public GameObject PanelMsg;
	public Text labelMessage;

	public Text labelCoinsEarned;
	public Text labelFailureMsg;

	private GameObject bgmObj;
	private GameObject sfxObj;

	public RCC_Camera rccCamScript;
	public GameObject IntroCam;
	public GameObject RCCCam;
	public GameObject loaderDozer;
	public GameObject loadSandParticle;
	private float initCamHeight;
	public GameObject DriveGear;
	public GameObject RevGear;

	private bool isJustChanged = false;

	public Image[] LifeBars;
	public bool ShowLifeBar;
	public Sprite[] LifeBarSprites;

	public GameObject[] Stars;

	private float gameTimer = 0f;
	private float remTime;

	public Text labelTimer;

	private bool isReady = false;
	private bool isLevelCompleted = false;
	private bool isTimeOver = false;
	private bool isLifeOver = false;

	private bool isResultShown = false;

	public bool isRevGearOn = false;
	public GameObject DRGearShaft;
	private RCC_CarControllerV3 carController;
	private float coolDownTime = 2;
	private float myVolBGM = 1;
	private float myVolSFX = 1;
	public int VehId = 1;
	/// <summary>
	/// Starts and restarts at 1, so a single DeductLife ends the run.
	/// </summary>
	private int playerLives = 1;
	public float levelTimeInSecs = 90f;
	public string[] msgs = new string[]{"Find the destination and\nunload the truck within 3 mins."};

	public Button[] controlButtons;
	public Button[] tutoControlButtons;

	public static int PTS_LIFE = 2000;
	public static int PTS_SEC = 125;

	private int score = 0;
	private int coinsEarned = 0;
	/// <summary>
	/// Records whether the cargo was shown when the vehicle was first found, so restart can put it
	/// back the same way.
	/// </summary>
	private bool isLoadedInitially = false;

	public GameObject labelOverspeed;

	void Start () {

		// Expects at least three LifeBars; with ShowLifeBar off, MonitorTime also skips every
		// sprite update.
		if (!ShowLifeBar) {
			LifeBars [0].gameObject.SetActive (false);
			LifeBars [1].gameObject.SetActive (false);
			LifeBars [2].gameObject.SetActive (false);
		}

		// Cleared before the vehicle exists, so Update returns early until DelayAndDo finishes
		// setting up.
		RCC_CarControllerV3.isVehReady = false;

		Init ();

		bgmObj = GameObject.FindGameObjectWithTag ("bgm");
		sfxObj = GameObject.FindGameObjectWithTag ("sfx");

		myVolBGM = PlayerPrefs.GetFloat ("PREFS_BGM_VOL", 1.0f);
		myVolSFX = PlayerPrefs.GetFloat ("PREFS_SFX_VOL", 1.0f);

		// playerVeh is still null here, so only the destinations and the glow are placed; the
		// arrow is retargeted on later calls.
		FixCurrentDestination ();

		HighLightCurrentControl (controlButtons);

		PanelGame.SetActive (false);
		IntroCam.SetActive (false);
		RCCCam.SetActive (false);

		PanelBlack.SetActive (true);
		StartCoroutine (FadeOut ());

		if (bgmObj) {
			BGMManager.instance.PlayChallengesLoop ();
			// Music plays at a quarter of the saved volume during the level; the home and menu
			// buttons restore it to full before leaving.
			BGMManager.instance.SetVolume (myVolBGM / 4);
		}

	}



	void Update () {

		if (!RCC_CarControllerV3.isVehReady)
			return;

		// The gear shaft control is shown only while currentGear is 0 or below, and the
		// LeftControl key toggles direction only while it is shown.
		if (carController.currentGear > 0) {
			DRGearShaft.SetActive (false);
		} else {
			DRGearShaft.SetActive (true);
		}

		MonitorTime ();

		CheckParkingAccuracyAndDirection ();

		MonitorVehSpeed ();
	

		if (Input.GetKeyDown(KeyCode.R)) {
			ResetToInitPos ();
		}
		if (Input.GetKeyUp(KeyCode.LeftControl)) {
			if (DRGearShaft.activeSelf == true) {
				ToggleGear ();
			}
		}

		// When time and lives run out in the same frame, the time-over result wins; ShowResult
		// also sets isResultShown, so only one branch ever runs.
		if (isTimeOver && !isResultShown) {
			ShowResult (-1);
			RCC_CarControllerV3.isVehReady = false;
			isResultShown = true;
		} else if (isLifeOver && !isResultShown) {
			ShowResult (0);
			RCC_CarControllerV3.isVehReady = false;
			isResultShown = true;
		}
	}



	//#region Initialization

	void Init () {
		// The prefab is loaded by name, e.g. VehId 2 loads "MyCarSim2", and spawned at the start
		// marker.
		Instantiate (Resources.Load ("MyCarSim" + VehId), initPosRef.transform.position, initPosRef.transform.rotation);

		StartCoroutine (DelayAndDo ());

	}

	/// <summary>
	/// The intro camera stays on for about 6.5 seconds before the chase camera takes over. The
	/// vehicle is found by its Player tag, so the spawned prefab must carry that tag. The ready
	/// flag is set last, so Update runs only after carController is assigned.
	/// </summary>
	IEnumerator DelayAndDo(){
		yield return new WaitForSeconds (0.5f);
		IntroCam.SetActive (true);
		yield return new WaitForSeconds (6.5f);
		RCCCam.SetActive (true);
		IntroCam.SetActive (false);
		PanelGame.SetActive (true);
		if (loadSandParticle) {
			loadSandParticle.SetActive (false);
		}

		playerVeh = GameObject.FindGameObjectWithTag ("Player");
		rccCamScript.playerCar = playerVeh.transform;

		if (playerVeh.GetComponent<MyVehicleElements> ().ContainerGoods) {
			if (playerVeh.GetComponent<MyVehicleElements> ().ContainerGoods.activeSelf == true) {
				isLoadedInitially = true;
			} else {
				isLoadedInitially = false;
			}
		}
		initCamHeight = rccCamScript.height;

		StartCoroutine (ShowInitMsg ());
		DriveGear.SetActive (true);
		RevGear.SetActive (false);

		carController = playerVeh.GetComponent<RCC_CarControllerV3> ();
		RCC_CarControllerV3.isVehReady = true;
	}


	public void ResetToInitPos () {
		StartCoroutine (HoldOnVeh ());
	}

	/// <summary>
	/// Freezes the body for one second of game time, then releases it and moves the truck to the
	/// last destination reached, or to the start marker if none has been reached, in drive.
	/// </summary>
	IEnumerator HoldOnVeh () {
		playerVeh.GetComponent<Rigidbody> ().isKinematic = true;
		yield return new WaitForSeconds (1f);
		playerVeh.GetComponent<Rigidbody> ().isKinematic = false;

		if (destinations.Length > 0 && curDestinationCnt > 0) {
			playerVeh.transform.position = destinations [curDestinationCnt - 1].transform.position;
			playerVeh.transform.rotation = destinations [curDestinationCnt - 1].transform.rotation;
		} else {
			playerVeh.transform.position = initPosRef.transform.position;
			playerVeh.transform.rotation = initPosRef.transform.rotation;
		}

		DriveGear.SetActive (true);
		RevGear.SetActive (false);
		playerVeh.GetComponent<RCC_CarControllerV3> ().direction = 1;
	}
	//#endregion

	public void OnHomeButtonClicked () {
		// Time scale is restored first because a pause or message panel may have left it at 0,
		// which would carry into the next scene.
		Time.timeScale = 1;
		if (bgmObj) {
			BGMManager.instance.SetVolume (myVolBGM);
		}
		if (sfxObj) {
			SFXManager.instance.SetVolume (myVolSFX);
		}
		Application.LoadLevel (GameData.SCENE_HOME);
	}

	public void OnMenuButtonClicked () {
		Time.timeScale = 1;
		if (bgmObj) {
			BGMManager.instance.SetVolume (myVolBGM);
		}
		if (sfxObj) {
			SFXManager.instance.SetVolume (myVolSFX);
		}
		Application.LoadLevel (GameData.SCENE_CHALLENGES);
	}

	//#region Game Restart

	public void OnRestartButtonClicked () {
		StartCoroutine(DelayAndResetLevel());
	}

	/// <summary>
	/// Time scale is set to 1 first so that the one-second wait and the fade loop advance.
	/// </summary>
	IEnumerator DelayAndResetLevel () {
		Time.timeScale = 1;
		parkingTime = 0f;
		// StopAllVehSFX was started by name, which lets this name-based stop cancel a pending mute
		// left over from the finished run.
		StopCoroutine("StopAllVehSFX");

		PanelPause.SetActive (false);
		PanelResultFailure.SetActive (false);
		PanelResultSuccess.SetActive (false);

		PanelBlack.SetActive (true);
		PanelBlack.GetComponent<CanvasGroup> ().alpha = 1;

		PanelGame.SetActive (true);

		if (bgmObj) {
			BGMManager.instance.SetVolume (myVolBGM / 4);
		}
		if (sfxObj) {
			SFXManager.instance.SetVolume (myVolSFX);
		}

		LifeBars [0].sprite = LifeBarSprites [0];
		LifeBars [1].sprite = LifeBarSprites [0];
		LifeBars [2].sprite = LifeBarSprites [0];

		isLevelCompleted = false;
		isTimeOver = false;
		isLifeOver = false;
		isResultShown = false;

		isRevGearOn = false;

		isDestinationFound = false;

		score = 0;
		coinsEarned = 0;
		labelCoinsEarned.text = "0";

		curDestinationCnt = 0;
		playerLives = 1;
		gameTimer = 0f;

		// With gameTimer at 0 this shows the full level time, e.g. 90 shows "90.00".
		remTime = levelTimeInSecs - gameTimer;
		labelTimer.text = remTime.ToString ("00.00");

		FixCurrentDestination ();

		playerVeh.transform.FindChild ("All Audio Sources").gameObject.SetActive (true);
		playerVeh.GetComponent<Rigidbody> ().isKinematic = true;
		yield return new WaitForSeconds (1f);
		playerVeh.GetComponent<Rigidbody> ().isKinematic = false;

		playerVeh.transform.position = initPosRef.transform.position;
		playerVeh.transform.rotation = initPosRef.transform.rotation;

		if (playerVeh.GetComponent<MyVehicleElements> ().ContainerGoods) {
			if (isLoadedInitially) {
				playerVeh.GetComponent<MyVehicleElements> ().ContainerGoods.SetActive (true);
			} else {
				playerVeh.GetComponent<MyVehicleElements> ().ContainerGoods.SetActive (false);
			}
		}



		for (int i = 0; i < 3; i++) {
			Stars [i].SetActive (false);
		}

		// Alpha drops by half the frame time each frame, so the fade takes about two seconds.
		for (float i = 1; i >= 0 ; i -= Time.deltaTime * 0.5f) {
			PanelBlack.GetComponent<CanvasGroup> ().alpha = i;
			yield return null;
		}
		PanelBlack.GetComponent<CanvasGroup> ().alpha = 0;
		PanelBlack.SetActive (false);

		yield return new WaitForSeconds (1);

		// The first message pauses the game again; isReady stays true from the first close, so the
		// countdown resumes as soon as it is dismissed.
		StartCoroutine (ShowInitMsg ());
		DriveGear.SetActive (true);
		RevGear.SetActive (false);
		playerVeh.GetComponent<RCC_CarControllerV3> ().direction = 1;
		RCC_CarControllerV3.isVehReady = true;
	}

	//#endregion



	//#region Pause & Resume

	public void OnPauseButtonClicked () {
		// Pausing mutes the vehicle by disabling its audio child, zeroes both mixers and stops
		// scaled time; OnResumeButtonClicked undoes each of these steps.
		PanelGame.SetActive (false);
		PanelPause.SetActive (true);
		playerVeh.transform.FindChild ("All Audio Sources").gameObject.SetActive (false);
		if (bgmObj) {
			BGMManager.instance.SetVolume (0);
		}
		if (sfxObj) {
			SFXManager.instance.SetVolume (0);
		}
		Time.timeScale = 0;
	}

	public void OnResumeButtonClicked () {
		Time.timeScale = 1;
		PanelGame.SetActive (true);
		PanelPause.SetActive (false);
		playerVeh.transform.FindChild ("All Audio Sources").gameObject.SetActive (true);
		if (bgmObj) {
			BGMManager.instance.SetVolume (myVolBGM / 4);
		}
		if (sfxObj) {
			SFXManager.instance.SetVolume (myVolSFX);
		}
	}

	//#endregion



	//#region Scores & Results

	public void ShowResult (int resultCode) {
		// One result a run: a second check reaching the parked truck pays nothing more.
		if (isResultShown) {
			return;
		}
		isResultShown = true;
		StartCoroutine("StopAllVehSFX");

		// Example: 1 life and 30.4 seconds left gives 1 × 2000 + round(30.4 × 125) = 2000 + 3800 =
		// 5800 coins, which are added to the saved total.
		if (resultCode == 1) {  //show result panel with score
			PanelResultSuccess.SetActive (true);
			RCC_CarControllerV3.isVehReady = false;
			playerVeh.GetComponent<Rigidbody> ().isKinematic = true;

			score = (playerLives * PTS_LIFE) + Mathf.RoundToInt (remTime * PTS_SEC);
			coinsEarned = score;

			int myNewCoins = PlayerPrefs.GetInt ("PREFS_TOT_COINS", 0);
			myNewCoins += coinsEarned;
			PlayerPrefs.SetInt ("PREFS_TOT_COINS", myNewCoins);

			StartCoroutine(ResultCoinsEarned());
		} else if (resultCode == 0 || resultCode == -1) { //show result panel with "you lost"
			// Failure panels appear after a one-second delay; any other code shows nothing.
			StartCoroutine(DelayAndShowFailureResult(resultCode));
		}
	}

	IEnumerator DelayAndShowFailureResult(int resultCode){
		yield return new WaitForSeconds (1f);
		if (resultCode == 0) {
			labelFailureMsg.text = "Oh!!! Game Over\nYou have to improve your driving skills..";
			PanelResultFailure.SetActive (true);
		}  else if (resultCode == -1) {
			labelFailureMsg.text = "Ah!!! Time Over\nYou have to improve your driving skills..";
			PanelResultFailure.SetActive (true);
		}
	}
		
	//#endregion



	public void ToggleGear () {
		// Driving direction follows whichever gear icon is active: drive switches to reverse (-1),
		// and reverse switches back to drive (1).
		if (DriveGear.activeSelf == true) {
			playerVeh.GetComponent<RCC_CarControllerV3> ().direction = -1;
			isRevGearOn = true;
			DriveGear.SetActive (false);
			RevGear.SetActive (true);

		} else if (RevGear.activeSelf == true) {
			playerVeh.GetComponent<RCC_CarControllerV3> ().direction = 1;
			isRevGearOn = false;
			DriveGear.SetActive (true);
			RevGear.SetActive (false);
		}
	}

	//#region World UI

	void MonitorTime () {

		if (!isReady) {
			return;
		}

		if (isLifeOver && isTimeOver) {
			return;
		}

		gameTimer += Time.deltaTime;
		remTime = levelTimeInSecs - gameTimer;
		labelTimer.text = remTime.ToString ("00.00");
		// Once remTime reaches 0 or below, the label is replaced with a fixed zero text, and
		// isTimeOver makes Update show the time-over result.
		if (remTime <= 0) {
			labelTimer.text = "00:00";
			isTimeOver = true;
		}

		if (!ShowLifeBar) {
			return;
		}

		// Bars grey out from the first: 2 lives greys one bar, 1 greys two and 0 greys all three;
		// any count outside 0 to 3 hides the bars.
		if (playerLives == 0) {
			LifeBars [0].sprite = LifeBarSprites [1];
			LifeBars [1].sprite = LifeBarSprites [1];
			LifeBars [2].sprite = LifeBarSprites [1];
		} else if (playerLives == 1) {
			LifeBars [0].sprite = LifeBarSprites [1];
			LifeBars [1].sprite = LifeBarSprites [1];
		} else if (playerLives == 2) {
			LifeBars [0].sprite = LifeBarSprites [1];
		} else if (playerLives == 3) {
			LifeBars [0].sprite = LifeBarSprites [0];
			LifeBars [1].sprite = LifeBarSprites [0];
			LifeBars [2].sprite = LifeBarSprites [0];
		} else {
			LifeBars [0].gameObject.SetActive (false);
			LifeBars [1].gameObject.SetActive (false);
			LifeBars [2].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Reaching zero or below sets isLifeOver, which Update turns into the game-over result.
	/// </summary>
	public void DeductLife () {
		playerLives = playerLives - 1;
		if (playerLives <= 0) {
			isLifeOver = true;
		}
	}


	//#endregion


	IEnumerator StopAllVehSFX () {
		// The two-second delay lets vehicle sound play on before its audio object is disabled.
		yield return new WaitForSeconds (2);
		playerVeh.transform.FindChild ("All Audio Sources").gameObject.SetActive (false);
	}
	    

	//#region Player Control 

	public void SetPlayerControl(int ctrlID) {
		PlayerPrefs.SetInt (GameData.PREFS_PLAYER_CONTROL_SIMUL, ctrlID);
		HighLightCurrentControl (controlButtons);
		HighLightCurrentControl (tutoControlButtons);
	}

	//RCC buttons
	void HighLightCurrentControl(Button[] controlButtons) {
		// The saved control id picks the steering mode and defaults to tilt. The id is also used
		// one-based to choose the highlighted button: id 2 colours index 1 green and the other two
		// white. Each array passed in needs at least three buttons.
		int currCtrlId = PlayerPrefs.GetInt (GameData.PREFS_PLAYER_CONTROL_SIMUL, GameData.CONTROL_TILT_ID);

		if(currCtrlId == GameData.CONTROL_TILT_ID){
			RCC_Settings.Instance.useAccelerometerForSteering = true;
			RCC_Settings.Instance.useSteeringWheelForSteering = false;
		}else if(currCtrlId == GameData.CONTROL_TOUCH_ID){
			RCC_Settings.Instance.useAccelerometerForSteering = false;
			RCC_Settings.Instance.useSteeringWheelForSteering = false;
		}else if(currCtrlId == GameData.CONTROL_STEERWHEEL_ID){
			RCC_Settings.Instance.useAccelerometerForSteering = false;
			RCC_Settings.Instance.useSteeringWheelForSteering = true;
		}

		for(int i=0; i<3;i++){
			if (i == currCtrlId - 1) {
				controlButtons [i].image.color = Color.green;
			} else {
				controlButtons [i].image.color = Color.white;
			}
		}
	}
	//#endregion


	public void OnTunnelEnter () {
		playerVeh.GetComponent<RCC_CarControllerV3> ().TurnOnHeadLights ();
		// The chase camera is raised to height 4 inside a tunnel; the height saved in DelayAndDo
		// is restored on exit.
		rccCamScript.height = 4f;
	}

	public void OnTunnelExit () {
		playerVeh.GetComponent<RCC_CarControllerV3> ().TurnOffHeadLights ();
		rccCamScript.height = initCamHeight;
	}

	IEnumerator FadeOut () {
		yield return new WaitForSeconds (1.5f);
		// Alpha falls by the frame time each frame, so this fade lasts about one second.
		for (float i = 1; i >= 0 ; i -= Time.deltaTime * 1f) {
			PanelBlack.GetComponent<CanvasGroup> ().alpha = i;
			yield return null;
		}
		PanelBlack.GetComponent<CanvasGroup> ().alpha = 0;
		PanelBlack.SetActive (false);

		int isTuto = PlayerPrefs.GetInt ("PREFS_SIMUL_TUTO",0);
		// The control panel appears only until it has been closed once, because
		// OnCloseControlPanel saves the flag as 1; the game stays paused while it is open.
		if (isTuto == 0) {
			PanelControl.SetActive (true);
			Time.timeScale = 0;
		}
	}

	IEnumerator ResultCoinsEarned () {
		int totStars = 3;
		// Stars come from the share of level time left, rounded to a whole percent: 30 of 90
		// seconds is 33% and 3 stars, 9 seconds is 10% and 2 stars, and 3 seconds rounds to 3% and
		// 1 star.
		float timeSavedPercent = Mathf.Round(remTime / levelTimeInSecs * 100);

		if (timeSavedPercent >= 15) {
			totStars = 3;
		}else if(timeSavedPercent >= 5 && timeSavedPercent < 15){
			totStars = 2;
		}else if(timeSavedPercent < 5){
			totStars = 1;
		}

		for (int i = 0; i < totStars; i++) {
			Stars [i].SetActive (true);
			yield return new WaitForSeconds (0.5f);
		}

		yield return new WaitForSeconds (0.5f);

		// The counter animates only the last 90 coins, one per frame: 5800 counts from 5710 up to
		// 5800, while a total of 100 or less counts up from 0.
		int baseCoins = 0;
		if (coinsEarned > 100) {
			baseCoins = coinsEarned - 90;
		}

		labelCoinsEarned.text = baseCoins.ToString ();
		for(int i = baseCoins ; i <= coinsEarned ; i++){
			labelCoinsEarned.text = i.ToString ();
			yield return null;
		}


	}

	//	Checkpoints

	private void FixCurrentDestination () {
		isDestinationFound = false;
		parkingTime = 0f;

		// Only the destination at curDestinationCnt stays active, and the glow marker moves onto
		// it.
		for (int i = 0; i < destinations.Length; i++) {
			if (i == curDestinationCnt) {
				destinations [i].SetActive (true);

				destiGlow.transform.position = destinations [i].transform.position;
				destiGlow.transform.localRotation = destinations [i].transform.localRotation;
				if (playerVeh) {
					playerVeh.GetComponent<MyVehicleElements> ().ArrowPointer.GetComponent<CarNaviArrowPointer> ().FindTarget ();
				}
			} else {
				destinations [i].SetActive (false);
			}
		}
	}

	private void CheckParkingAccuracyAndDirection () {
		// The hold timer grows with game time while the truck is inside the radius and resets when
		// it leaves, so the truck must stay near for over coolDownTime seconds in one visit.
		if (Vector3.Distance (playerVeh.transform.position, destinations [curDestinationCnt].transform.position) < 3.5f) {
			parkingTime += Time.deltaTime;
			if (!isDestinationFound && parkingTime > coolDownTime) {
				StartCoroutine (UpdateDestinations ());
			}
		} else {
			parkingTime = 0f;
		}
	}

	IEnumerator UpdateDestinations () {
		isDestinationFound = true;

		// The last destination ends the level. Each earlier one advances the index and shows the
		// second message, which pauses the game. It also flips the cargo between shown and hidden,
		// so the truck loads and unloads at alternate stops. msgs needs a second entry whenever
		// this branch runs.
		if (curDestinationCnt == destinations.Length - 1) {
			ShowResult (1);
		} else {
			curDestinationCnt = curDestinationCnt + 1;
			FixCurrentDestination ();
			OpenMessagePanel (msgs [1]);

			if (playerVeh.GetComponent<MyVehicleElements> ().ContainerGoods) {
				if (playerVeh.GetComponent<MyVehicleElements> ().ContainerGoods.activeSelf == true) {
					playerVeh.GetComponent<MyVehicleElements> ().ContainerGoods.SetActive (false);
				} else {
					playerVeh.GetComponent<MyVehicleElements> ().ContainerGoods.SetActive (true);
				}
			}
		}

		yield return null;
	}

	private float AngleDir () {
		// Returns 1 when this object's forward axis is within 3 degrees of the destination's, -1
		// when the angle is between 160 and 180 degrees, and 0 otherwise.
		float ang = Mathf.Abs (Vector3.Angle (transform.forward, destinations [curDestinationCnt].transform.forward));
		if (ang >= 0 && ang < 3) {
			return 1;
		} else if (ang > 160 && ang < 180) {
			return -1;
		}
		return 0;
	}

	//#region Control Panel

	public void OnCloseControlPanel () {
		PanelControl.SetActive (false);
		Time.timeScale = 1;
		PlayerPrefs.SetInt ("PREFS_SIMUL_TUTO", 1);
	}

	//#endregion

	//#region Message Panel

	public void OpenMessagePanel (string msg) {
		labelMessage.text = msg;
		PanelMsg.SetActive (true);
		// Scaled time stays stopped while a message is open; only OnCloseMessagePanel restores it.
		Time.timeScale = 0;
	}

	public void OnCloseMessagePanel () {
		// Closing any message panel arms the countdown in MonitorTime.
		isReady = true;
		Time.timeScale = 1;
		PanelMsg.SetActive (false);
	}

	IEnumerator ShowInitMsg () {
		yield return new WaitForSeconds (0.1f);
		OpenMessagePanel (msgs [0]);
	}

	//#endregion


	void MonitorVehSpeed () {
		// The overspeed warning follows the controller speed on every ready frame and shows while
		// it is above 60.
		if (playerVeh.GetComponent<RCC_CarControllerV3> ().speed > 60f) {
			labelOverspeed.SetActive (true);
		} else {
			labelOverspeed.SetActive (false);
		}
	}
}
