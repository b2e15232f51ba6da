using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;
using ArabicSupport;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif
public class InfRacer_GameManager : MonoBehaviour {
		//Declaring Game Types

		public enum InfiniteRacer_DirType { OneWay, TwoWay }
		public enum TwoWaySide { LeftHandDriving, RightHandDriving }
		public enum InfiniteRacer_ChallengeType { Endless, TimerMode, FreeRide, ZombieAttack }
		public enum InfiniteRacer_GameEnvironments {BeachDay, BeachEvening, BeachNight, BeachRain, ECRDay, ECREvening, ECRNight, ECRRain, OMRDay, OMREvening, OMRNight, OMRRain}
		public InfiniteRacer_GameEnvironments gameEnvis;
		public InfiniteRacer_ChallengeType challengeType;
		public InfiniteRacer_DirType dirType;
		public TwoWaySide drivingSide;
		public int VehId = 1;
		public float speed = 80f;
		public float boostSpeed = 1f;
		public float shiftZPos = -800f;
		public float playerBoostSpeed = 1f;
		public bool autoAccel;
		int bulletCnt = 6;
		public float  curSpeed = 1.0f ;
		int coinsDblBonus = 1;
		public float accelFactor = 0.5f ;
		public bool DisableTraffic;
		float trafficDenDist = 90f;
		int maxTrafficVehs = 3;
		public float[] LanePoints;
		public GameObject[] TrafficVehs;
		public Vector3 initRoadPos;
		public Quaternion initRoadRot;
		InfRacer_Car4W vehScript;
		public Quaternion initRot;
		public Vector3 initPos;
		Transform playerVeh;
		bool hasMagnet;
		public bool isReady = false;
		public GameObject PanelIntro;
		public GameObject PanelBlack;
		public GameObject PanelGame;
		public GameObject PanelResult;
		public GameObject PanelPause;
		public GameObject PanelControl;
		public GameObject PanelContinue;
		public GameObject PanelInApp;
		public Texture NOSTexture;
		float scorePts;
		float dist;
		int PtsHiSpeedBonus = 10;
		int PtsOppLaneBonus = 10;
		int PtsCloseCallsBonus = 25;
		int PtsScoreBonus = 2;
		int PtsDistBonus = 25;
		int PtsTimerBonus = 15;
		int PtsTrafficViolation = -100;
		public GameObject ButtonAccel;
		public GameObject ButtonBrake;
		public Text labelScore;
		public Text labelCloseCalls;
		public Text labelDist;
		public Text labelSpeed;
		public Text labelHiSpeedTimer;
		public Text labelOppLaneTimer;
		public Text labelGameTimer;
		public GameObject highScoreBatch;
		public Text labelResScore;
		public Text labelResCloseCalls;
		public Text labelResDist;
		public Text labelResHiSpeed;
		public Text labelResTrafficViolation;
		public Text labelResScorePts;
		public Text labelResCloseCallsPts;
		public Text labelResDistPts;
		public Text labelResHiSpeedPts;
		public Text labelResTrafficViolationPts;
		public Text labelResCoinsEarned;
		public Text labelResTotCoins;
		public Text labelResHighScore;
		public Text labelResExtraCash;
		public Text labelResDecalBonus;
		public Text labelInfo;
		bool isGameOver;
		public GameObject HideObjs;
		GameObject bgmObj;
		GameObject sfxObj;
		GameObject esfxObj;
		int currentWeaponId;
		bool isPC;
		int playCnt;
		public Text labelTemp;
		public GameObject TopCam;
		public GameObject RearCam;
		GameObject DriverCam;
		GameObject[] Cams;
		int camIndex;
		public Text debugText;
		public bool isAccelApplied ;
		public bool isLeftControlPressed;
		public bool isRightControlPressed;
		public bool isTrafficSignalRed;
		bool isAlreadyCalled;
		public GameObject UISignal;
		public GameObject UISignalRed;
		public GameObject UISignalGreen;
		int trafficViolationCnt;
		float hiSpeedTimer = 0f;
		float wrongWayTimer = 0f;
		float gameTimer = 0f;
		int closeCalls =0;
		public GameObject GameTimerPanel;
		public GameObject HiSpeedTimerPanel;
		public GameObject OppLaneTimerPanel;
		public GameObject ScorePanel;
		public GameObject CloseCallsPanel;
		bool isHiSpeedCalled;
		bool isOppLaneCalled;
		public Image PopupInfoPanel;
		public Sprite spriteStop;
		public Sprite spriteGo;
		public Sprite spriteTrafficViolated;
		public Text TextCloseCalls;
		public GameObject PlayerVFXObj;
		AudioSource[] playerAudioSrcs;
		public AudioClip brakeClip;
		public AudioClip[] hornClip;
		public AudioClip closeCallsClip;
		bool isBrakeSkidPlayed;
		public RectTransform UI_Element;
		public RectTransform CanvasRect;
		bool isRightHandDriving;
		public GameObject PanelTilt;
		public GameObject PanelTouch;
		public Button[] controlButtons;
		public Button[] tutoControlButtons;
		float myVehPower;
		float myVehSpeed;
		float myVehBraking;
		float myVehHandling;
		public Material[] weatherMaterials;
		public GameObject rainParticle;
		public Light dirLight;
		public GameObject daySkybox;
		public GameObject eveSkybox;
		public GameObject nightSkybox;
		public GameObject overcastSkybox;
		float remTime;
		int coinsEarned;
		int updatedCoinsEarned;
		GameObject plugObj;
		public GameObject buttonDoubleCash;
		int isDblCashPurchased;
		public AudioClip[] driverVoices;
		MyBikeRider myBikeRider;
		bool isAlreadyNOSReleased;
		public Slider pbDriverHealth;
		public Text labelCashEarned;
		int cashEarned;
		bool isContinueOver;
		float defSpeed;
		public Text totalRewardCoins;
		public Text totalRewardCoinsInAppPanel;
		public Text neededRewardCoins;
		public GameObject ButtonWatchVideo;
		bool isContinueTimerOn;
		public Slider pbContinueTimer;
		public Slider pbNOSPercent;
		public Text labelNOSPercent;
		bool isDeathSoundPlayed;
		public GameObject Button50C;
		public GameObject Button200C;
		public GameObject Button500C;
		public Text labelThievesKilled;
		public Text labelResultThievesKilled;
		int noOfThievesKilled;
		public CanvasGroup nosTexture;
		public Slider pbPlayerProgress;
		public Slider pbEnemyProgress;
		bool isMissionSuccessful;
		public float missionDist = 10f;
		public float enemyIntroDist = 3.5f;
		[HideInInspector]
		public bool isTargetVehicleInstantiated;
		public GameObject MissionSuccess;
		public GameObject MissionFailure;
		public GameObject buttonShoot;
		public GameObject buttonKick;
		public GameObject buttonHit;
		public GameObject crossHair;
		PoliceShotGun policeGunScript;
		float tempDist;
		int totalArrestsSoFar;
		public GameObject NOSInstructions;
		TextMesh tmSpeed;
		TextMesh tmDist;
		TextMesh tmGear;
		GameObject colCamObj;
		public CanvasGroup PanelAccidentCanvasGrp;
		static public bool isContinuePanelOn = false;
		long topScoreSingleRace;
		long topScoreOverallRace;
		long topCloseCallsSingleRace;
		long topCloseCallsOverallRace;
		#region Player_Variables
		//Sound
		public float pitchMultiplier = 1f;
		public float lowPitchMin = 1f;
		public float lowPitchMax = 6f;
		public float highPitchMultiplier = 0.25f;
		public float maxRolloffDistance = 500;
		public float dopplerLevel = 1;
		public bool useDoppler = true;
		float pitchIncr = 2f;
		float carEngineSoundVal = 0.1f;
		private float myVolSFX = 1f;
		private float myVolBGM = 1f;
		public InputControlButton ipCtrlNOSButton;
		public InputControlButton ipCtrlBrakeButton;
		#endregion

		#region Level_Progression_Variables
		float minhighSpeed = 110f;
		float baseAdditionalSpeed = 20f;
		float power = 0.1f;
		float baseAdditionalPower = 0.05f;
		float brakePower = 1.2f;
		float baseBrakePower = 0.1f;
		int challengeTypeId =1;
		int dirTypeId = 1;
		int envId = 1;
		int weatherId = 1;
		int enviWeatherId = 1;
		float levelTimer = 90f;
		private float driverHealth = 1f;
		int reviveCount = 1;
		float continuePanelTimer = 6f;
		const float NOSGOLEVEL = 5f;
		float NOSPercent = 100f;
		#endregion
		void Start () {
				isContinuePanelOn = false;
				continuePanelTimer = 6f;
				isContinueTimerOn = false;
				playCnt = PlayerPrefs.GetInt("PREFS_PLAY_COUNT", 0);
				playCnt = playCnt + 1;
				PlayerPrefs.SetInt("PREFS_PLAY_COUNT", playCnt);
				bgmObj = GameObject.FindGameObjectWithTag("bgm");
				sfxObj = GameObject.FindGameObjectWithTag("sfx");
				esfxObj = GameObject.FindGameObjectWithTag("esfx");
				plugObj = GameObject.FindGameObjectWithTag("plug");
				VehId = PlayerPrefs.GetInt("PREFS_CUR_VEHID",1); 
				isDblCashPurchased = PlayerPrefs.GetInt(GameData.PREFS_IAP_DBLCASH,0);
				totalArrestsSoFar = PlayerPrefs.GetInt("PREFS_TOTAL_ARRESTS_SO_FAR",0);
				if(plugObj){
						MyPluginManager.instance.BannerHide();
				}
				//Load Properties for the selected vehicle
				float[] tempSpeedArray = PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_SPEED);
				myVehSpeed = tempSpeedArray[VehId - 1];
				float[] tempPowerArray = PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_POWER);
				myVehPower = tempPowerArray[VehId - 1];
				float[] tempHandlingArray = PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_HANDLING);
				myVehHandling = tempHandlingArray[VehId - 1];
				float[] tempBrakingArray = PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_BRAKE);
				myVehBraking = tempBrakingArray[VehId - 1];
				speed = speed  + ((myVehSpeed / 10f) * baseAdditionalSpeed);
				power =    power + ((myVehPower / 10f) * baseAdditionalPower);
				brakePower = brakePower + ((myVehBraking /10f) * baseBrakePower);
				myVolSFX = PlayerPrefs.GetFloat("PREFS_SFX_VOL",1f);
			    myVolBGM = PlayerPrefs.GetFloat("PREFS_BGM_VOL",1f);
				//Load Game Settings
				challengeTypeId = PlayerPrefs.GetInt("PREFS_CUR_INF_CHALLENGETYPE",1);
				envId = PlayerPrefs.GetInt("PREFS_CUR_ENVIID",1);
				int[] enviCurWeatherArray = PlayerPrefsX.GetIntArray(GameData.PREFS_ENVI_CUR_WEATHER);
				weatherId = enviCurWeatherArray[envId - 1];
				enviWeatherId = (envId - 1) * 4 + weatherId;
				int[] tempChalCurDirArray = PlayerPrefsX.GetIntArray(GameData.PREFS_CHAL_CUR_DIR);
				dirTypeId = tempChalCurDirArray[challengeTypeId - 1];
				RenderSettings.skybox = weatherMaterials[weatherId-1];
				if(weatherId == 4){
						rainParticle.SetActive(true);
				}else{
						rainParticle.SetActive(false);
				}
				if(dirTypeId == 1){
						dirType = InfiniteRacer_DirType.OneWay;
				}else if(dirTypeId == 2){
						dirType = InfiniteRacer_DirType.TwoWay;
				}
				if(autoAccel){
						accelFactor=0.1f;
				}
				if(enviWeatherId == 1){
						gameEnvis = InfiniteRacer_GameEnvironments.BeachDay;
						daySkybox.SetActive(true);
						eveSkybox.SetActive(false);
						nightSkybox.SetActive(false);
						overcastSkybox.SetActive(false);
				}else if(enviWeatherId == 2){
						gameEnvis = InfiniteRacer_GameEnvironments.BeachEvening;
						daySkybox.SetActive(false);
						eveSkybox.SetActive(true);
						nightSkybox.SetActive(false);
						overcastSkybox.SetActive(false);
				}else if(enviWeatherId == 3){
						gameEnvis = InfiniteRacer_GameEnvironments.BeachNight;
						daySkybox.SetActive(false);
						eveSkybox.SetActive(false);
						nightSkybox.SetActive(true);
						overcastSkybox.SetActive(false);
						dirLight.intensity = 0f;
				}else if(enviWeatherId == 4){
						gameEnvis = InfiniteRacer_GameEnvironments.BeachRain;
						daySkybox.SetActive(false);
						eveSkybox.SetActive(false);
						nightSkybox.SetActive(false);
						overcastSkybox.SetActive(true);
						dirLight.intensity = 0.5f;
				}else if(enviWeatherId == 5){
						gameEnvis = InfiniteRacer_GameEnvironments.ECRDay;
						daySkybox.SetActive(true);
						eveSkybox.SetActive(false);
						nightSkybox.SetActive(false);
						overcastSkybox.SetActive(false);
				}else if(enviWeatherId == 6){
						gameEnvis = InfiniteRacer_GameEnvironments.ECREvening;
						daySkybox.SetActive(false);
						eveSkybox.SetActive(true);
						nightSkybox.SetActive(false);
						overcastSkybox.SetActive(false);
				}else if(enviWeatherId == 7){
						gameEnvis = InfiniteRacer_GameEnvironments.ECRNight;
						daySkybox.SetActive(false);
						eveSkybox.SetActive(false);
						nightSkybox.SetActive(true);
						overcastSkybox.SetActive(false);
						dirLight.intensity = 0f;
				}else if(enviWeatherId == 8){
						gameEnvis = InfiniteRacer_GameEnvironments.ECRRain;
						daySkybox.SetActive(false);
						eveSkybox.SetActive(false);
						nightSkybox.SetActive(false);
						overcastSkybox.SetActive(true);
						dirLight.intensity = 0.5f;
				}else if(enviWeatherId == 9){
						gameEnvis = InfiniteRacer_GameEnvironments.OMRDay;
						daySkybox.SetActive(true);
						eveSkybox.SetActive(false);
						nightSkybox.SetActive(false);
						overcastSkybox.SetActive(false);
				}else if(enviWeatherId == 10){
						gameEnvis = InfiniteRacer_GameEnvironments.OMREvening;
						daySkybox.SetActive(false);
						eveSkybox.SetActive(true);
						nightSkybox.SetActive(false);
						overcastSkybox.SetActive(false);
				}else if(enviWeatherId == 11){
						gameEnvis = InfiniteRacer_GameEnvironments.OMRNight;
						daySkybox.SetActive(false);
						eveSkybox.SetActive(false);
						nightSkybox.SetActive(true);
						overcastSkybox.SetActive(false);
						dirLight.intensity = 0f;
				}else if(enviWeatherId == 12){
						gameEnvis = InfiniteRacer_GameEnvironments.OMRRain;
						daySkybox.SetActive(false);
						eveSkybox.SetActive(false);
						nightSkybox.SetActive(false);
						overcastSkybox.SetActive(true);
						dirLight.intensity = 0.5f;
				}
				//Set Game Type for Panels Display
				if(challengeTypeId == 1){
						challengeType = InfiniteRacer_ChallengeType.Endless;
						GameTimerPanel.SetActive(false);
						labelGameTimer.gameObject.SetActive(false);
				}else if(challengeTypeId == 2){
						challengeType = InfiniteRacer_ChallengeType.TimerMode;
						GameTimerPanel.SetActive(true);
				}else if(challengeTypeId == 3){
						challengeType = InfiniteRacer_ChallengeType.FreeRide;
						GameTimerPanel.SetActive(false);
						ScorePanel.SetActive(false);
						labelGameTimer.gameObject.SetActive(false);
						CloseCallsPanel.SetActive(false);
				}else if(challengeTypeId == 4){
						challengeType = InfiniteRacer_ChallengeType.ZombieAttack;
						GameTimerPanel.SetActive(false);
				}

				InvokeRepeating("NOSFiller",5f,5f);

				Application.targetFrameRate = 300;

				if(!DisableTraffic){
						InvokeRepeating ("GenerateTraffic", 2f, 1f);
				}
				PanelBlack.SetActive(true);
				PanelBlack.GetComponent<CanvasGroup>().alpha =1f;
				if(drivingSide == TwoWaySide.LeftHandDriving)
				{
						isRightHandDriving = false;
				}else{
						isRightHandDriving = true;
				}
				UpdateLeaderboard();
				buttonShoot.SetActive(false);
				crossHair.SetActive(false);
				StartCoroutine(FadeOut(1.5f));
				isReady = true;
				if(isRightHandDriving){
						Instantiate(Resources.Load("MyBikes/MyBike" + VehId),new Vector3(-initPos.x, initPos.y, initPos.z), initRot);
				}else{
						Instantiate(Resources.Load("MyBikes/MyBike" + VehId),new Vector3(initPos.x, initPos.y, initPos.z), initRot);
				}
				if(envId == 3){
						dirLight.intensity = 0.4f;
						RenderSettings.ambientLight = Color.black;
				}else{
						dirLight.intensity = 0.5f;
						RenderSettings.ambientLight = Color.white;
				}
				PlatformManager.instance.LoadEnvi(envId);
				RearCam.SetActive(false);
				TopCam.SetActive(false);
				StartCoroutine(DelayAndDo());
				if(challengeType != InfiniteRacer_ChallengeType.TimerMode){
						labelGameTimer.gameObject.SetActive(false);
				}else{
						labelGameTimer.gameObject.SetActive(true);
				}
				TextCloseCalls.gameObject.SetActive(false);
				if(bgmObj){
						BGMManager.instance.PlayInfRaceLoop();
						BGMManager.instance.SetVolume(myVolBGM/2);
				}
				if(sfxObj){
						SFXManager.instance.SetVolume(myVolSFX);
				}
				playerAudioSrcs = PlayerVFXObj.GetComponents<AudioSource>();
				playerAudioSrcs[0].volume = myVolSFX/2;
						
		}

		IEnumerator FadeOut(float t){
				PanelBlack.SetActive(true);
				PanelBlack.GetComponent<CanvasGroup>().alpha = 1f;
				yield return new WaitForSeconds(t);
				float i=1f;
				while(i>=0){
						PanelBlack.GetComponent<CanvasGroup>().alpha = i;
						yield return null;
						i = i - Time.deltaTime*1f;
				}
				PanelBlack.GetComponent<CanvasGroup>().alpha = 0f;
				PanelBlack.SetActive(false);
		}

		IEnumerator DelayAndDo(){
				yield return new WaitForSeconds(0.5f);
				playerVeh = GameObject.FindGameObjectWithTag ("Player").transform;
				yield return new WaitForSeconds(0.5f);
				vehScript = playerVeh.GetComponent<InfRacer_Car4W>();
				HighLightCurrentControl(controlButtons);
				HighLightCurrentControl(tutoControlButtons);
				colCamObj = playerVeh.GetComponent<MyVehicleProp>().colCam;
				CheckPurchasedItems();
				defSpeed = speed;
				if(autoAccel){
						PanelTilt.SetActive(false);
						PanelTouch.SetActive(false);
				}

				if(playerVeh){
						DriverCam = playerVeh.GetComponent<InfRacer_Car4W>().DriverCam;
						DriverCam.SetActive(true);
						policeGunScript = playerVeh.GetComponent<InfRacer_Car4W>().FullBody.GetComponent<PoliceShotGun>();
				int[] vehColor = PlayerPrefsX.GetIntArray(GameData.PREFS_VEH_CURDECAL);
				MyVehicleProp curVehProp = playerVeh.GetComponent<MyVehicleProp>();
						if(envId == 3){
								curVehProp.HeadLightProjector.SetActive(true);
						}else{
								curVehProp.HeadLightProjector.SetActive(false);
						}
						myBikeRider = curVehProp.bikeRider;
						if(myBikeRider){
						    myBikeRider.PlayDefRideAnim();
						}
						tmSpeed = curVehProp.tmSpeed;
						tmDist = curVehProp.tmDist;
						tmGear = curVehProp.tmGear;
				for(int i =0;i<curVehProp.HideInGame.Length;i++){
								curVehProp.HideInGame[i].SetActive(false);
						}
						if(curVehProp.isColorChangeable){
								int currentColorId = vehColor[VehId - 1];
								curVehProp.vehMaterial.mainTexture = curVehProp.vehTextures[currentColorId - 1];
								if(curVehProp.extraVehMaterial){
										curVehProp.extraVehMaterial.mainTexture = curVehProp.extraVehTextures[currentColorId - 1];
								}
						}
						if(curVehProp.hornObjs.Length>0){
								int[] updatedcurHorns = PlayerPrefsX.GetIntArray(GameData.PREFS_VEH_CURHORN);
								for(int i =0;i<curVehProp.hornObjs.Length;i++){
										curVehProp.hornObjs[i].SetActive(false);
								}
								int hid = updatedcurHorns[VehId - 1];
								curVehProp.hornObjs[hid - 1].SetActive(true);
								if(enviWeatherId == 3 || enviWeatherId == 7 || enviWeatherId == 11){
										curVehProp.HeadLightProjector.SetActive(true);
								}else{
										curVehProp.HeadLightProjector.SetActive(false);
								}
						}
						playerVeh.GetComponent<InfRacer_Car4W>().TurnOffBrakeLights();
						
				}

		}
		IEnumerator PlayHiSpeedSlideAnim(int code){
				yield return new WaitForSeconds(0.2f);
				if(code == 1){
				HiSpeedTimerPanel.GetComponent<Animator>().CrossFade("HiSpeedSlideIn",0.2f);
				}else{
						HiSpeedTimerPanel.GetComponent<Animator>().CrossFade("HiSpeedSlideOut",0.2f);
				}
				yield return new WaitForSeconds(0.5f);
				isHiSpeedCalled = false;
		}
		IEnumerator PlayOppLaneSlideAnim(int code){
				yield return new WaitForSeconds(0.2f);
				if(code == 1){
				OppLaneTimerPanel.GetComponent<Animator>().CrossFade("OppLaneIn",0.2f);
				}else{
						OppLaneTimerPanel.GetComponent<Animator>().CrossFade("OppLaneOut",0.2f);
				}
				yield return new WaitForSeconds(0.5f);
				isOppLaneCalled = false;
		}

		void Update(){

				//Escape Key handling
				if(Input.GetKeyDown(KeyCode.Escape)){
						if(PanelGame.activeSelf && !PanelPause.activeSelf && !PanelBlack.activeSelf && !PanelContinue.activeSelf && !PanelInApp.activeSelf){
								OnPauseClicked();
				}
			}

		 if(isContinueTimerOn){
				continuePanelTimer = continuePanelTimer - Time.deltaTime;
				pbContinueTimer.value = continuePanelTimer/3f;
		 }
		 if(continuePanelTimer<=0){
				 isContinuePanelOn = false;
				 isContinueOver = true;
				 isContinueTimerOn = false;
				 continuePanelTimer = 6f;
				 PanelContinue.SetActive(false);
				 GameOver();
		 }
			 if(isContinuePanelOn || Time.timeScale == 0 || PanelPause.activeSelf ||isGameOver){
					 return;
			 }
				curSpeed = speed * accelFactor * playerBoostSpeed;
				pbNOSPercent.value = NOSPercent/100f;
				labelNOSPercent.text = Mathf.RoundToInt(NOSPercent) + " %";
				if(isReady){
						//Set Speedometer Values and Car Audio
						if(autoAccel && !InputControlButton.isNOSPressed){

								OnAccelApplied();
						}
						if(tmSpeed){
								tmSpeed.text = Mathf.RoundToInt(curSpeed * 2.5f).ToString();
								tmDist.text = dist.ToString("0.00");
						}
						if(curSpeed*2 > 20 && InputControlButton.isNOSPressed){
								RearCam.GetComponent<Camera>().fieldOfView = Mathf.Lerp(RearCam.GetComponent<Camera>().fieldOfView ,85f,Time.deltaTime);
						}else{
								RearCam.GetComponent<Camera>().fieldOfView = Mathf.Lerp(RearCam.GetComponent<Camera>().fieldOfView,70f,Time.deltaTime);
						}
						//Handling GameTimer Values only in TimerMode
						if(challengeType == InfiniteRacer_ChallengeType.TimerMode && !PanelBlack.activeSelf && curSpeed>=2){
								gameTimer = gameTimer + Time.deltaTime;
								remTime = levelTimer - gameTimer;
								if(remTime<=0 && !isDeathSoundPlayed){
										isContinueOver = true;
										GameOver();
								}
						}
			//Handling driver Health Value
						pbDriverHealth.value = driverHealth;
						if(driverHealth <= 0 && !isDeathSoundPlayed){
								GameOver();
						}
						//Handling OppLane Timer Display and Value
			if(dirType == InfiniteRacer_DirType.TwoWay){
								if(playerVeh != null && playerVeh.transform.position.x > 2 && curSpeed>= 50){
										wrongWayTimer = wrongWayTimer + Time.deltaTime;
										labelOppLaneTimer.text = wrongWayTimer.ToString("0.00");
										if(!isOppLaneCalled){
												StartCoroutine (PlayOppLaneSlideAnim (1));
												isOppLaneCalled = true;
										}
								}else{
										if(!isOppLaneCalled){
												StartCoroutine (PlayOppLaneSlideAnim (0));
												isOppLaneCalled = true;
										}
								}
				}
						if(curSpeed*2 > minhighSpeed){
								hiSpeedTimer = hiSpeedTimer + Time.deltaTime;
								labelHiSpeedTimer.text = hiSpeedTimer.ToString("0.00");
								if(!isHiSpeedCalled){
										isHiSpeedCalled = true;
								}
						}else{
								if(!isHiSpeedCalled){
										isHiSpeedCalled = true;
								}
						}
			
			
			
						scorePts = scorePts + (1f*Time.deltaTime * (curSpeed/8));
						labelScore.text = Mathf.RoundToInt(scorePts).ToString();
						dist = dist + (1f*Time.deltaTime * curSpeed / 1000);
						labelDist.text = dist.ToString("0.00");
						labelSpeed.text = Mathf.RoundToInt(curSpeed * 2.5f).ToString();
						labelGameTimer.text = remTime.ToString("0.00");
				}
				
		}

		IEnumerator DispMsg(string msg){
				labelInfo.text = msg;
				yield return new WaitForSeconds(1.5f);
				labelInfo.text = string.Empty;
		}

		public void UpdateScore(int pts){
				scorePts = scorePts + pts;
		}

		public void UpdateHealth(){
		}

		void IncreaseDifficulty(){
				if(maxTrafficVehs <= 10){
						maxTrafficVehs = maxTrafficVehs + 1;
				}
				if(trafficDenDist>100){
						trafficDenDist = trafficDenDist - 10f;
				}
		}
		void GenerateTraffic()  {
				GameObject[] trafficVehs = GameObject.FindGameObjectsWithTag("traffic_veh");
				if(Mathf.RoundToInt(curSpeed * 2)<70 || trafficVehs.Length>maxTrafficVehs){
						return;
				}
				if (isReady) {
						if (TrafficVehs.Length > 0) {
								playerVeh = GameObject.FindGameObjectWithTag ("Player").transform;
								AddTrafficObjects (playerVeh.position.z + trafficDenDist);
								if(bulletCnt<=2){
										int vcnt = UnityEngine.Random.Range(0,10);
								}
								if(playerVeh.GetComponent<InfRacer_Car4W>().health == 1){
										int vcnt = UnityEngine.Random.Range(0,10);
								}

						}
				}
		}
		void AddTrafficObjects(float zPos)   {   
				int laneCnt = 0;
				for (int i=0; i<LanePoints.Length; i++) {
						bool shouldGenerate = true;
						// Check the posibility to generate traffic
						if (shouldGenerate) {
								// Add Object to the lane
								if(laneCnt<LanePoints.Length){
				 laneCnt = laneCnt + 1;
				 float traffZGap = -7.5f + UnityEngine.Random.Range(40f, 150f);
				 int rnd = UnityEngine.Random.Range(0, TrafficVehs.Length);
				 GameObject obj;
				 if(dirType == InfiniteRacer_DirType.TwoWay){
						if(isRightHandDriving){
										if(i<2){
												obj = Instantiate (TrafficVehs[rnd], new Vector3 (LanePoints[i], 0.15f, zPos + traffZGap), Quaternion.Euler(0f,180f,0f))as GameObject;
												obj.GetComponent<InfRcaer_TrafficVeh>().SetDirection(1);
										}else{
												obj = Instantiate (TrafficVehs[rnd], new Vector3 (LanePoints[i], 0.15f, zPos + traffZGap), Quaternion.identity)as GameObject;
										}
						}else{
								if(i<2){
										obj = Instantiate (TrafficVehs[rnd], new Vector3 (LanePoints[i], 0.15f, zPos + traffZGap), Quaternion.identity)as GameObject;
								}else{
										obj = Instantiate (TrafficVehs[rnd], new Vector3 (LanePoints[i], 0.15f, zPos + traffZGap), Quaternion.Euler(0f,180f,0f))as GameObject;
										obj.GetComponent<InfRcaer_TrafficVeh>().SetDirection(1);
								}
						}
				 }else{
								obj = Instantiate (TrafficVehs[rnd], new Vector3 (LanePoints[i], 0.15f, zPos + traffZGap), Quaternion.identity)as GameObject;
						}
								}
			}
		}
		}

		public void TurnONNOSEffect(){

		}

		public void TurnOffNOSEffect(){

		}
		public void OnAccident(){
				if(playerAudioSrcs[6].isPlaying){
						playerAudioSrcs[6].Stop();
				}
				StartCoroutine(PlayAccidentSeq());
		}

		IEnumerator PlayAccidentSeq(){
				if(colCamObj){
						PanelGame.SetActive(false);
						playerVeh.GetComponent<BoxCollider>().enabled = false;
				colCamObj.SetActive(true);
				DriverCam.SetActive(false);
				colCamObj.GetComponent<Animation>().CrossFade("straight");
				}

				if(PanelAccidentCanvasGrp){
						PanelAccidentCanvasGrp.alpha = 1f;
				}
				yield return new WaitForSeconds(3f);
				ShowContinuePanel();
		}
		public void ShowContinuePanel(){
				if(plugObj){
						if(MyPluginManager.instance.IsUnityAdReady() && !isTargetVehicleInstantiated){
						ButtonWatchVideo.SetActive(true);
						}else{
						ButtonWatchVideo.SetActive(false);
						}
				}
				continuePanelTimer = 3f;
				isContinueTimerOn = true;
			speed = 0;
		totalRewardCoins.text = "Available Golds Coins: " + PlayerPrefs.GetInt("PREFS_TOT_REWARDCOINS",0).ToString();
			int revCost = reviveCount * 2;
			neededRewardCoins.text = "USE " + revCost +" COINS";
		   isContinuePanelOn = true;
				PanelContinue.SetActive(true);
				isContinueOver = false;
		}
		public void OnWatchVideoSuccessful(){
				driverHealth = 1f;
				reviveCount = reviveCount + 1;
				playerVeh.GetComponent<InfRacer_Car4W> ().SetLives(playerVeh.GetComponent<MyVehicleProp> ().lives);
				StartCoroutine(ReSpawnEffect());
				speed = defSpeed;
				isContinuePanelOn = false;
				PanelContinue.SetActive(false);
				isContinueOver = false;
				isContinueTimerOn = false;
				isDeathSoundPlayed = false;
				continuePanelTimer = 6f;
			playerAudioSrcs[0].Play();
		PanelBlack.SetActive(true);
		PanelBlack.GetComponent<CanvasGroup>().alpha = 1f;
			InputControlButton.isNOSPressed = false;
		StartCoroutine(FadeOut(1f));
				if(colCamObj){
						colCamObj.SetActive(false);
				DriverCam.SetActive(true);
						PanelGame.SetActive(true);
				}

				if(PanelAccidentCanvasGrp){
						PanelAccidentCanvasGrp.alpha = 0f;
				}

		}
		public void ContinueGame(){
		int totRewardCoins = PlayerPrefs.GetInt("PREFS_TOT_REWARDCOINS",0);
		int usedCoins = reviveCount * 2;
		if(usedCoins <= totRewardCoins){
				PlayerPrefs.SetInt("PREFS_TOT_REWARDCOINS",totRewardCoins - usedCoins);
						driverHealth = 1f;
						reviveCount = reviveCount + 1;
						playerVeh.GetComponent<InfRacer_Car4W> ().SetLives(playerVeh.GetComponent<MyVehicleProp> ().lives);
						StartCoroutine(ReSpawnEffect());
						speed = defSpeed;
						isContinuePanelOn = false;
						PanelContinue.SetActive(false);
						isContinueOver = false;
						isContinueTimerOn = false;
						isDeathSoundPlayed = false;
						continuePanelTimer = 6f;
				playerAudioSrcs[0].Play();
			PanelBlack.SetActive(true);
			PanelBlack.GetComponent<CanvasGroup>().alpha = 1f;
			InputControlButton.isNOSPressed = false;
			StartCoroutine(FadeOut(1f));
				if(colCamObj){
						colCamObj.SetActive(false);
				DriverCam.SetActive(true);
						PanelGame.SetActive(true);
				}

				if(PanelAccidentCanvasGrp){
						PanelAccidentCanvasGrp.alpha = 0f;
				}
		}else{
				PanelInApp.SetActive(true);
				isContinueTimerOn = false;
		}
		}

		IEnumerator ReSpawnEffect(){
				playerVeh.GetComponent<BoxCollider>().enabled = false;
				yield return new WaitForSeconds(3.5f);
				playerVeh.GetComponent<BoxCollider>().enabled = true;
		}
		public void GameOver () {
				if(!isDeathSoundPlayed){
						isDeathSoundPlayed = true;
						playerAudioSrcs[2].Play();
						playerAudioSrcs[0].Stop();
				}
				if(isTargetVehicleInstantiated){
						isContinueOver = true;
				}
				if (!isGameOver && isContinueOver) {
						if(bgmObj){
								BGMManager.instance.SetVolume(myVolBGM/8);
						}
						if(plugObj){
								MyPluginManager.instance.BannerShow();
								MyPluginManager.instance.StartInterstitialAd();
						}
						if(challengeTypeId != 3){
								playerAudioSrcs[2].Play();
								playerAudioSrcs[0].Stop();
						}
					if(isMissionSuccessful){
							MissionSuccess.SetActive(true);
							MissionFailure.SetActive(false);
						}else{
                MissionSuccess.SetActive(false);
                MissionFailure.SetActive(true);
						}
					playerVeh.transform.position = new Vector3(playerVeh.transform.position.x, playerVeh.transform.position.y, -20f); 
						RearCam.GetComponent<SmoothFollow>().enabled = false;
						isGameOver = true;
						isReady = false;
						PanelGame.SetActive(false);
						PanelPause.SetActive(false);
						PanelResult.SetActive(true);
						speed = 20;
						scorePts = scorePts + (closeCalls * PtsCloseCallsBonus);
						int totalOverallBonus = Mathf.RoundToInt(scorePts);
						int curOverallScore = PlayerPrefs.GetInt(GameData.PREFS_TOPSCORE_OVERALLRACE,0);
						curOverallScore = curOverallScore + totalOverallBonus;
						PlayerPrefs.SetInt(GameData.PREFS_TOPSCORE_OVERALLRACE,curOverallScore);
						
						int hiscoreRef = 0;
						if(challengeType == InfiniteRacer_ChallengeType.Endless){
								hiscoreRef = PlayerPrefs.GetInt("PREFS_PLAYER_HISCORE_ENDLESS", 0);
								if(totalOverallBonus > hiscoreRef){
										hiscoreRef = totalOverallBonus;
										PlayerPrefs.SetInt("PREFS_PLAYER_HISCORE_ENDLESS",totalOverallBonus);
										PlayerPrefs.SetInt(GameData.PREFS_TOPSCORE_SINGLERACE,totalOverallBonus);
										highScoreBatch.SetActive(true);
								}else{
										highScoreBatch.SetActive(false);
								}
								if(plugObj){
						MyPluginManager.instance.SubmitLeaderboardScore("YOUR_LEADERBOARD_ID_ENDLESS",hiscoreRef);
						}
						}else if(challengeType == InfiniteRacer_ChallengeType.TimerMode){
								hiscoreRef = PlayerPrefs.GetInt("PREFS_PLAYER_HISCORE_TIMER", 0);
								if(totalOverallBonus > hiscoreRef){
										hiscoreRef = totalOverallBonus;
										PlayerPrefs.SetInt("PREFS_PLAYER_HISCORE_TIMER",totalOverallBonus);
									highScoreBatch.SetActive(true);
								}else{
									highScoreBatch.SetActive(false);
								}
								if(plugObj){
						MyPluginManager.instance.SubmitLeaderboardScore("YOUR_LEADERBOARD_ID_TIMER",hiscoreRef);
						}
						}
						UpdateLeaderboard();
						labelResHighScore.text = "Hi-Score: " + hiscoreRef.ToString();
						labelResultThievesKilled.text = noOfThievesKilled + string.Empty;
						labelResScore.text = Mathf.RoundToInt(scorePts).ToString();
						labelResCloseCalls.text = closeCalls.ToString();
						labelResDist.text = dist.ToString("0.00 KMS");
						labelResDistPts.text = Mathf.RoundToInt(dist * PtsDistBonus).ToString();
						labelResHiSpeed.text = hiSpeedTimer.ToString("0.0 secs");
						labelResHiSpeedPts.text = Mathf.RoundToInt(hiSpeedTimer * PtsHiSpeedBonus).ToString();
						StartCoroutine(ResultCoinsEarned());

						
				}else{
						totalRewardCoinsInAppPanel.text = "Available Golds Coins: " + PlayerPrefs.GetInt("PREFS_TOT_REWARDCOINS",0).ToString();
						ipCtrlNOSButton.ResetPressingState();
						ipCtrlBrakeButton.ResetPressingState();
						OnAccident();
				}
		}
		IEnumerator ResultCoinsEarned(){
				coinsEarned = Mathf.RoundToInt(scorePts * 1.5f);
				if(isDblCashPurchased == 1){
				cashEarned = cashEarned * 2;
				}
				updatedCoinsEarned = coinsEarned;
				float extraCash = 0f;
				MyVehicleProp curVehProp = playerVeh.GetComponent<MyVehicleProp>();
				if(curVehProp.extraCashPercent > 0){
						extraCash = ((curVehProp.extraCashPercent/100) * cashEarned);
				}
				updatedCoinsEarned = updatedCoinsEarned + Mathf.RoundToInt(extraCash);
				int totCoins = PlayerPrefs.GetInt("PREFS_TOT_COINS",0);
				totCoins = totCoins + updatedCoinsEarned;
				PlayerPrefs.SetInt("PREFS_TOT_COINS", totCoins);
				int baseCoins = 0;
				if(updatedCoinsEarned > 100){
				baseCoins = updatedCoinsEarned - 90;
				}
				labelResTotCoins.text = totCoins.ToString();
				for(int i=baseCoins;i<=updatedCoinsEarned;i++){
				 labelResCoinsEarned.text = i.ToString();
				 yield return null;
				}
				StopAllCoroutines();
		}
		void UpdateLeaderboard(){
				long finScoreSingleRace = PlayerPrefs.GetInt(GameData.PREFS_TOPSCORE_SINGLERACE,0);
				long curOverallScore = PlayerPrefs.GetInt(GameData.PREFS_TOPSCORE_OVERALLRACE,0);
				long finCloseCallsSingleRace = closeCalls;
				long curOverallCloseCalls = PlayerPrefs.GetInt(GameData.PREFS_TOPCLOSECALLS_OVERALLRACE,0);

				if(plugObj){
						MyPluginManager.instance.SubmitLeaderboardScore("YOUR_LEADERBOARD_ID_TOPSCORE_SINGLE",finScoreSingleRace);
				MyPluginManager.instance.SubmitLeaderboardScore("YOUR_LEADERBOARD_ID_TOPSCORE_OVERALL",curOverallScore);
				MyPluginManager.instance.SubmitLeaderboardScore("YOUR_LEADERBOARD_ID_CLOSECALLS_SINGLE",finCloseCallsSingleRace);
				MyPluginManager.instance.SubmitLeaderboardScore("YOUR_LEADERBOARD_ID_CLOSECALLS_OVERALL",curOverallCloseCalls);
		}
		}
		public void OnPauseClicked(){
				if(sfxObj){
						SFXManager.instance.PlayButton();
				}
				Time.timeScale = 0;
				if(bgmObj){
						BGMManager.instance.SetVolume(0);
				}
				if(sfxObj){
						SFXManager.instance.SetVolume(0);
				}
			 if(plugObj){
						MyPluginManager.instance.StartInterstitialAd();
				}
				PanelPause.SetActive(true);
				PlayerVFXObj.SetActive(false);
		}

		public void OnResumeClicked(){
				if(sfxObj){
						SFXManager.instance.PlayButton();
				}
				Time.timeScale = 1;
				if(bgmObj){
						BGMManager.instance.SetVolume(myVolBGM/2);
				}
				if(sfxObj){
						SFXManager.instance.SetVolume(myVolSFX);
				}
				PanelPause.SetActive(false);
				PlayerVFXObj.SetActive(true);
		}
		public void OnRestartClicked(){
				if(sfxObj){
						SFXManager.instance.PlayButton();
				}
				Time.timeScale = 1;
				if(bgmObj){
						BGMManager.instance.SetVolume(myVolBGM);
				}
				if(sfxObj){
						SFXManager.instance.SetVolume(myVolSFX);
				}
				Application.LoadLevel(GameData.SCENE_LOADING_LEVEL);
		}
		public void OnMenuButtonClicked(){
				if(sfxObj){
						SFXManager.instance.PlayButton();
				}
				Time.timeScale = 1;
					if(bgmObj){
						BGMManager.instance.SetVolume(myVolBGM);
				}
				if(sfxObj){
						SFXManager.instance.SetVolume(myVolSFX);
				}
				Application.LoadLevel (GameData.SCENE_GARAGE_LOADER);
		}
		IEnumerator WaitAndLoad(){
				yield return new WaitForSeconds(1f);
				Time.timeScale = 1f;
		}
		public void OnHomeClicked(){
				if(sfxObj){
						SFXManager.instance.PlayButton();
				}
				Time.timeScale = 1f;
				if(bgmObj){
						BGMManager.instance.SetVolume(myVolBGM);
				}
				if(sfxObj){
						SFXManager.instance.SetVolume(myVolSFX);
				}
				Application.LoadLevel (GameData.SCENE_HOME);
		}
		public void OnAccelApplied(){
				isAccelApplied = true;
				InputControlButton.isAccelPressed = true;
				if(!InputControlButton.isBrakePressed){
						accelFactor =  Mathf.Lerp(accelFactor,0.5f, Time.deltaTime*1.0f);
				}
				if(playerVeh){
						playerVeh.GetComponent<InfRacer_Car4W>().CarBody.transform.localRotation = Quaternion.Slerp(playerVeh.GetComponent<InfRacer_Car4W>().CarBody.transform.localRotation,Quaternion.Euler(-20f,playerVeh.transform.localRotation.y,playerVeh.transform.localRotation.z),Time.deltaTime);
						if(!InputControlButton.isBrakePressed && !isPC){
								playerVeh.GetComponent<InfRacer_Car4W>().TurnOffBrakeLights();
						}
				}
				carEngineSoundVal =  pitchIncr * accelFactor;
		    pitchIncr = pitchIncr +  Time.deltaTime *  0.5f;
				float pitch = ULerp(lowPitchMin, lowPitchMax, carEngineSoundVal);
				playerAudioSrcs[0].pitch = pitch * pitchMultiplier * highPitchMultiplier;
				playerAudioSrcs[0].dopplerLevel = useDoppler ? dopplerLevel : 0f;
				playerAudioSrcs[0].volume = myVolSFX/2;
				if(carEngineSoundVal>2f){
						pitchIncr = 2f;
						carEngineSoundVal = 1.5f;
				}
		}
		static float ULerp(float from, float to, float value) {
				return (1.0f - value) * from + value * to;
		}
		public void OnAccelReleased(){
				isAccelApplied = false;
				InputControlButton.isAccelPressed = false;
		}

		public void OnBrakeApplied(){
				isAccelApplied = false;
				InputControlButton.isAccelPressed = false;
				InputControlButton.isBrakePressed = true;
				accelFactor = Mathf.Lerp(accelFactor,0.1f, Time.deltaTime*brakePower);
				if(playerVeh){
						playerVeh.GetComponent<InfRacer_Car4W>().CarBody.transform.localRotation = Quaternion.Slerp(playerVeh.GetComponent<InfRacer_Car4W>().CarBody.transform.localRotation,Quaternion.Euler(25f,playerVeh.transform.localRotation.y,playerVeh.transform.localRotation.z),Time.deltaTime);
						if(!isPC){
								playerVeh.GetComponent<InfRacer_Car4W>().TurnOnBrakeLights();
						}
				}
				playerAudioSrcs[0].pitch = Mathf.Lerp(playerAudioSrcs[0].pitch, 1f, Time.deltaTime);
		}
	
		public void OnLeftControlPressed(){
				InputControlButton.isLeftPressed = true;
		}

		public void OnRightControlPressed(){
				InputControlButton.isRightPressed = true;
		}

		public void OnLeftControlReleased(){
				InputControlButton.isLeftPressed = false;
		}

		public void OnRightControlReleased(){
				InputControlButton.isRightPressed = false;
		}
		public void OnCloseControlPanel(){
				if(sfxObj){
						SFXManager.instance.PlayButton();
				}
				PanelControl.SetActive(false);
				Time.timeScale = 1;
				PlayerPrefs.SetInt("PREFS_INF_TUTO",1);
		}
		public void OnBrakeReleased(){
				isAccelApplied = false;
				isBrakeSkidPlayed = false;
				InputControlButton.isAccelPressed = false;
				InputControlButton.isBrakePressed = false;
				if(playerVeh && !isPC){
						playerVeh.GetComponent<InfRacer_Car4W>().TurnOffBrakeLights();
				}

		}
		public void ChangeToDriverCam(){
				if(esfxObj){
						esfxObj.GetComponent<ExtraSFXManager>().PlaySiren();
				}
				TopCam.SetActive(false);
				RearCam.SetActive(false);
				DriverCam.SetActive(true);
				crossHair.SetActive(true);
				buttonHit.SetActive(false);
				buttonKick.SetActive(false);
				buttonShoot.SetActive(true);
				int uitutoCheck = PlayerPrefs.GetInt("PREFS_UI_TUTO",0);
				if(uitutoCheck == 0){
						NOSInstructions.SetActive(true);
						PlayerPrefs.SetInt("PREFS_UI_TUTO",1);
				}else{
						NOSInstructions.SetActive(false);
				}
		}
		public void ChangeToRearCam(){
				if(esfxObj){
						esfxObj.GetComponent<ExtraSFXManager>().StopSound();
				}
				TopCam.SetActive(false);
				RearCam.SetActive(true);
				DriverCam.SetActive(false);
				crossHair.SetActive(false);
				buttonHit.SetActive(true);
				buttonKick.SetActive(true);
				buttonShoot.SetActive(false);
		}

		public void ChangeCam(){
				if(sfxObj){
						SFXManager.instance.PlayButton();
				}
				camIndex = camIndex + 1;
				if(camIndex>2){
						camIndex = 0;
				}
				if(camIndex == 1){
						TopCam.SetActive(true);
						RearCam.SetActive(false);
						DriverCam.SetActive(false);
				}else if(camIndex == 0){
						TopCam.SetActive(false);
						RearCam.SetActive(true);
						DriverCam.SetActive(false);
				}else if(camIndex == 2){
						TopCam.SetActive(false);
						RearCam.SetActive(false);
						DriverCam.SetActive(true);
				}
		}
		public void DebugTextDisp(string text){
				debugText.text = text;
		}
		public void CaughtByTrafficSignal(){
				if(!isAlreadyCalled){
						isAlreadyCalled = true;
						StartCoroutine(WaitForGreen());
				}
		}
		IEnumerator WaitForGreen(){
				isTrafficSignalRed = true;
				yield return new WaitForSeconds(5f);
				isTrafficSignalRed = false;
				isAlreadyCalled = false;

		}
		public void UpdateTrafficViolation(){
				trafficViolationCnt = trafficViolationCnt + 1;
				StartCoroutine (ShowBottomPopup (spriteTrafficViolated));
		}
		public void ShowTrafficPanel(){
				UISignal.GetComponent<Animator>().CrossFade("TrafficUIOn",1f);
				if(UISignalRed.activeSelf){
						StartCoroutine(ShowBottomPopup(spriteStop));
				}else{
						StartCoroutine(ShowBottomPopup(spriteGo));
				}
		}
		public void ShowTrafficGreen(){
				UISignalGreen.SetActive(true);
				UISignalRed.SetActive(false);
		}
		public void ShowTrafficRed(){
				UISignalGreen.SetActive(false);
				UISignalRed.SetActive(true);
		}
		public void ShowGoPopup(){
				StartCoroutine(ShowBottomPopup(spriteGo));
		}
		public void HideTrafficPanel(){
				UISignal.GetComponent<Animator>().CrossFade("TrafficUIOff", 1f);
		}
		IEnumerator ShowBottomPopup(Sprite sp){
				PopupInfoPanel.sprite = sp;
				PopupInfoPanel.gameObject.SetActive(true);
				PopupInfoPanel.GetComponent<Animator>().CrossFade("InfoBottomPanelUp",1f);
				yield return new WaitForSeconds(2f);
				PopupInfoPanel.GetComponent<Animator>().CrossFade("InfoBottomPanelDown", 1f);
				yield return new WaitForSeconds(2f);
				PopupInfoPanel.gameObject.SetActive(false);
		}

		public void UpdateCloseCalls(Vector3 ccPos){
			if(!isGameOver){
					closeCalls = closeCalls + 1;
		int tempCC = PlayerPrefs.GetInt(GameData.PREFS_TOPCLOSECALLS_OVERALLRACE,0);
		tempCC++;
		PlayerPrefs.SetInt(GameData.PREFS_TOPCLOSECALLS_OVERALLRACE,tempCC);

		if(PlayerPrefs.GetInt(GameData.PREFS_TOPCLOSECALLS_OVERALLRACE,0) >= 100 && PlayerPrefs.GetInt(GameData.PREFS_ACH_CC1,0) == 0){
				if(plugObj){
				MyPluginManager.instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_CC1");
				PlayerPrefs.SetInt(GameData.PREFS_ACH_CC1,1);
				}
		}else if(PlayerPrefs.GetInt(GameData.PREFS_TOPCLOSECALLS_OVERALLRACE,0) >= 500 && PlayerPrefs.GetInt(GameData.PREFS_ACH_CC2,0) == 0){
				if(plugObj){
				MyPluginManager.instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_CC2");
				PlayerPrefs.SetInt(GameData.PREFS_ACH_CC2,1);
						}
		}else if(PlayerPrefs.GetInt(GameData.PREFS_TOPCLOSECALLS_OVERALLRACE,0) >= 1000 && PlayerPrefs.GetInt(GameData.PREFS_ACH_CC3,0) == 0){
				if(plugObj){
				MyPluginManager.instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_CC3");
				PlayerPrefs.SetInt(GameData.PREFS_ACH_CC3,1);
				}
		}else if(PlayerPrefs.GetInt(GameData.PREFS_TOPCLOSECALLS_OVERALLRACE,0) >= 5000 && PlayerPrefs.GetInt(GameData.PREFS_ACH_CC4,0) == 0){
				if(plugObj){
				MyPluginManager.instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_CC4");
				PlayerPrefs.SetInt(GameData.PREFS_ACH_CC4,1);
				}
		}

				Vector2 ViewportPosition;
					if(TopCam.activeSelf){
					 ViewportPosition = TopCam.GetComponent<Camera> ().WorldToViewportPoint (ccPos);
					}else if(DriverCam.activeSelf){
						 ViewportPosition = DriverCam.GetComponent<Camera> ().WorldToViewportPoint (ccPos);
					}else{
							ViewportPosition = RearCam.GetComponent<Camera> ().WorldToViewportPoint (ccPos);
					}
					Vector2 WorldObject_ScreenPosition= new Vector2(
							((ViewportPosition.x*CanvasRect.sizeDelta.x)-(CanvasRect.sizeDelta.x*0.5f)),
							((ViewportPosition.y*CanvasRect.sizeDelta.y)-(CanvasRect.sizeDelta.y*0.5f)));
					StartCoroutine (OnAndOffUIAfterDelay(TextCloseCalls,0.8f,WorldObject_ScreenPosition));
					labelCloseCalls.text = closeCalls.ToString() + " Xp";
					playerAudioSrcs[4].PlayOneShot(closeCallsClip);
		}
		
		}
		IEnumerator OnAndOffUIAfterDelay(Text textCloseCalls,float time,Vector2 pos){
				textCloseCalls.gameObject.SetActive(true);
				float posx = pos.x;
				float posy = pos.y;
			debugText.text = pos + "," + Screen.width + "," + Screen.height + ";" + posx + "," + posy;
				for (float f = 0f; f < 1f; f += Time.deltaTime * 1.5f) {
						textCloseCalls.GetComponent<RectTransform>().anchoredPosition = new Vector2(posx, posy + f*100f);
						textCloseCalls.color = new Color(textCloseCalls.color.r, textCloseCalls.color.g, textCloseCalls.color.b, 1f - f);
						yield return null;
				}

				yield return new WaitForSeconds(time);
				textCloseCalls.gameObject.SetActive(false);
		}

		public void OnHornApplied(){
				int[] updatedcurHorns = PlayerPrefsX.GetIntArray(GameData.PREFS_VEH_CURHORN);
				int currentHorn = updatedcurHorns[VehId - 1];
				playerAudioSrcs[1].PlayOneShot(hornClip[currentHorn - 1]);
		}
		public void SetPlayerControl(int ctrlID){
				if(sfxObj){
				SFXManager.instance.PlayButton();
				}
				PlayerPrefs.SetInt(GameData.PREFS_PLAYER_CONTROL_INF,ctrlID);
				HighLightCurrentControl(controlButtons);
				HighLightCurrentControl(tutoControlButtons);
		}
		void HighLightCurrentControl(Button[] controlButtons){
				int curCtrl = PlayerPrefs.GetInt(GameData.PREFS_PLAYER_CONTROL_INF,GameData.CONTROL_TILT_ID);
				if(curCtrl == GameData.CONTROL_TILT_ID){
						vehScript.SetControl(GameData.CONTROL_TILT_ID);
						PanelTilt.SetActive(true);
						PanelTouch.SetActive(false);
				}else if(curCtrl == GameData.CONTROL_TOUCH_ID){
						vehScript.SetControl(GameData.CONTROL_TOUCH_ID);
						PanelTilt.SetActive(false);
						PanelTouch.SetActive(true);
				}
				for(int i = 0;i<2;i++){
						if(i == curCtrl - 1){
								controlButtons[i].image.color = Color.green;
						}else{
								controlButtons[i].image.color = Color.white;
						}
				}
		}
		public void ShowLeaderboardButtonClicked(){
				if(sfxObj){
				SFXManager.instance.PlayButton();
				}
				if(plugObj){
				MyPluginManager.instance.ShowLeaderboards();
				}
		}
		public void WatchVideoToContinueClicked(){
				isContinueTimerOn = false;
				continuePanelTimer = 6f;
				if(sfxObj){
				SFXManager.instance.PlayButton();
				}
				if(plugObj){
				MyPluginManager.instance.ToContinueVideoAd();
				}
		}

		public void DoubleCash(){
				if(sfxObj){
				SFXManager.instance.PlayButton();
				}
				if(plugObj){
				MyPluginManager.instance.ShowUnityVideoAd();
				}
		}
		public void DoubleCoinsEarned(){
				updatedCoinsEarned = updatedCoinsEarned * 2;
				labelResCoinsEarned.text = updatedCoinsEarned.ToString();
				int totCoins = PlayerPrefs.GetInt("PREFS_TOT_COINS",0);
				totCoins = totCoins + (updatedCoinsEarned/2);
				PlayerPrefs.SetInt("PREFS_TOT_COINS", totCoins);
				labelResTotCoins.text = totCoins.ToString();
				buttonDoubleCash.SetActive(false);
		}

	public void FreeRideRandomAd(){
		if(plugObj && UnityEngine.Random.Range(0,10)<6){
			MyPluginManager.instance.StartInterstitialAd();
		}
	}
		public float GetPlayerBoostSpeed(){
		return playerBoostSpeed;
		}
		public void OnNOSApplied(){
				if(NOSPercent>0){
				NOSPercent = NOSPercent - (Time.deltaTime*10);
				isAlreadyNOSReleased = false;
				InputControlButton.isNOSPressed = true;
				playerBoostSpeed = Mathf.Lerp(playerBoostSpeed,1.5f,Time.deltaTime*power);
				accelFactor = Mathf.Lerp(accelFactor,1f,Time.deltaTime*power);
				playerAudioSrcs[6].volume = Mathf.Lerp(playerAudioSrcs[6].volume,1f,Time.deltaTime * 10f);
				if(!playerAudioSrcs[6].isPlaying){
					playerAudioSrcs[6].Play();
				}
				nosTexture.alpha = Mathf.Lerp(nosTexture.alpha,0.75f,Time.deltaTime*2f);
				if(myBikeRider){
				    myBikeRider.PlayNOSAnim();
				}
				}else{
					OnNOSReleased();
		   }
		}
		public void OnNOSReleased(){
				playerAudioSrcs[6].volume = Mathf.MoveTowards(playerAudioSrcs[6].volume,0f, Time.deltaTime * 2f);
				nosTexture.alpha = Mathf.Lerp(nosTexture.alpha,0f,Time.deltaTime*2f);
				if(playerAudioSrcs[6].volume == 0){
						playerAudioSrcs[6].Stop();
				}
				if(!isAlreadyNOSReleased){
				InputControlButton.isNOSPressed = false;
			    playerBoostSpeed = 1f;
					if(myBikeRider){
							myBikeRider.PlayDefRideAnim();
					}
				isAlreadyNOSReleased = true;
				}

		}

		public void DeductDriverHealth(float val){
			driverHealth = driverHealth - val;
		}

		public void OnHitButtonPressed(){
			if(!vehScript.IsLeftAttackPointFree()){
				    GameObject hittedOne = vehScript.GetLeftAttacker();
		            if(hittedOne != null){
					InfRcaer_TrafficVeh hittedOneScript = hittedOne.GetComponent<InfRcaer_TrafficVeh>();
					hittedOneScript.DeductHealth(10);
					if(hittedOneScript.GetHealth() <= 0){
						hittedOneScript.isDead = true;
						UpdateThiefKills();
						vehScript.SetLeftAttackPointFree(true);
					}

					}
			}
			if(myBikeRider){
			myBikeRider.PlayLeftHitAnim();
			}
		}
		public void OnKickButtonPressed(){
			if(!vehScript.IsRightAttackPointFree()){
				GameObject hittedOne = vehScript.GetRightAttacker();
		        if(hittedOne != null){
				InfRcaer_TrafficVeh hittedOneScript = hittedOne.GetComponent<InfRcaer_TrafficVeh>();
				hittedOneScript.DeductHealth(10);
				if(hittedOneScript.GetHealth() <= 0){
						hittedOneScript.isDead = true;
						UpdateThiefKills();
						vehScript.SetRightAttackPointFree(true);
					}
					}
			}
			if(myBikeRider){
			myBikeRider.PlayRightKickAnim();
			}
		}
		public void OnShootButtonPressed(){
				if(myBikeRider){
						myBikeRider.PlayShootAnim();
						policeGunScript.ShootAtTarget(DriverCam.GetComponent<Camera>(),new Vector2(Screen.width/2, (Screen.height/2) + 65));
				}
		}

		public void UpdateCashEarned(int cash){
				cashEarned = cashEarned + cash;
				labelCashEarned.text = cashEarned.ToString();
		}
		public void ClosePanelInApp(){
				PanelInApp.SetActive(false);
				ShowContinuePanel();
		}
		void NOSFiller(){
			if(!InputControlButton.isNOSPressed){
			if(NOSPercent<100){
				NOSPercent = NOSPercent + NOSGOLEVEL;
				if(NOSPercent > 100){
					NOSPercent = 100f;
				}
			}
		}
	}
		public void Purchase50Coins(){
				if(sfxObj){
						SFXManager.instance.PlayButton();
				}
				if(PlayerPrefs.GetInt(GameData.PREFS_IAP_50_COINS,0) == 0){
				if(plugObj){
						MyPluginManager.instance.InAppPurchaseItem("iap_smr_50coins");
				}
				}
		}

		public void Purchase200Coins(){
				if(sfxObj){
						SFXManager.instance.PlayButton();
				}
				if(PlayerPrefs.GetInt(GameData.PREFS_IAP_200_COINS,0) == 0){
				if(plugObj){
						MyPluginManager.instance.InAppPurchaseItem("iap_smr_200coins");
				}
				}
		}

		public void Purchase500Coins(){
				if(sfxObj){
						SFXManager.instance.PlayButton();
				}
				if(PlayerPrefs.GetInt(GameData.PREFS_IAP_500_COINS,0) == 0){
				if(plugObj){
						MyPluginManager.instance.InAppPurchaseItem("iap_smr_500coins");
				}
				}
		}
		public void HideBannerAds(){
				if(plugObj){
			MyPluginManager.instance.BannerHide();
			}
		}
		public void UpdateRewardCoins(int coins){
				int prevCoins = PlayerPrefs.GetInt("PREFS_TOT_REWARDCOINS",0);
				prevCoins = prevCoins + coins;
				PlayerPrefs.SetInt("PREFS_TOT_REWARDCOINS",prevCoins);
				totalRewardCoins.text = prevCoins.ToString();
				totalRewardCoinsInAppPanel.text = "Available Reward Coins: " + prevCoins.ToString();
				if(sfxObj){
					SFXManager.instance.PlayCoinsSound();
				}
		}
		public void CheckPurchasedItems(){
				if(PlayerPrefs.GetInt(GameData.PREFS_IAP_50_COINS,0) == 1){
						Button50C.transform.FindChild("Image_AP").gameObject.SetActive(true);
				}
				if(PlayerPrefs.GetInt(GameData.PREFS_IAP_200_COINS,0) == 1){
						Button200C.transform.FindChild("Image_AP").gameObject.SetActive(true);
				}
				if(PlayerPrefs.GetInt(GameData.PREFS_IAP_500_COINS,0) == 1){
						Button500C.transform.FindChild("Image_AP").gameObject.SetActive(true);
				}
		}
		public void UpdateThiefKills(){
				noOfThievesKilled = noOfThievesKilled + 1;
				totalArrestsSoFar++;
				PlayerPrefs.SetInt("PREFS_TOTAL_ARRESTS_SO_FAR",totalArrestsSoFar);
				labelThievesKilled.text = noOfThievesKilled.ToString();
				UpdateCashEarned(100);
		}
		public void UpdateVanThiefKills(){
				noOfThievesKilled = noOfThievesKilled + 1;
				labelThievesKilled.text = noOfThievesKilled.ToString();
				UpdateCashEarned(500);
				if(sfxObj){
						SFXManager.instance.PlayVanExplosionSound();
				}
		}

		public void UpdateMissionProgress(){
				float progVal = (dist - tempDist) / (enemyIntroDist - tempDist);
				pbPlayerProgress.value = progVal;
				pbEnemyProgress.value = 1.0f;
				if(isTargetVehicleInstantiated){
						pbPlayerProgress.gameObject.SetActive(false);
						pbEnemyProgress.gameObject.SetActive(false);
				}else{
						pbPlayerProgress.gameObject.SetActive(true);
						pbEnemyProgress.gameObject.SetActive(true);
				}
		}

		public void SetMaxTraffiVehs(int vehCnt){
				maxTrafficVehs = vehCnt;
		}

		public void ResetToNormalTraffic(){
				tempDist = dist;
				enemyIntroDist = dist + UnityEngine.Random.Range(1f,2f);
		    ChangeToRearCam();
				isTargetVehicleInstantiated = false;
				vehScript.SetMiddleAttackPointFree(true);
				vehScript.SetLeftAttackPointFree(true);
				vehScript.SetRightAttackPointFree(true);
				StartCoroutine(DelayAndDestroy());
		}

		IEnumerator DelayAndDestroy(){
				yield return new WaitForSeconds(0.5f);
				StartCoroutine (FadeOut (0.5f));
						GameObject[] trafficVehs = GameObject.FindGameObjectsWithTag ("traffic_veh");
						for (int i = 0; i < trafficVehs.Length; i++) {
								InfRcaer_TrafficVeh trafficVehScript = trafficVehs [i].GetComponent<InfRcaer_TrafficVeh> ();
								if (!trafficVehScript.isVan) {
										Destroy (trafficVehs [i]);
								} else {
										trafficVehScript.isVan = false;
								}
						}
		}
		public void IncrementDriverHealth(){
				driverHealth = 1f;
				if(sfxObj){
						SFXManager.instance.PlayHealthCatchSound();
				}
		}
}
