/*
 * Drives the home menu: it opens and closes the exit, rate, login, redeem, settings and credits
 * panels, saves volume and control choices to PlayerPrefs, and starts scene loads for the game
 * modes. Start finds the music, sound-effect and plugin objects by tag, and each later call into
 * BGMManager, SFXManager or MyPluginManager is skipped when its tagged object was not found.
 * PlayerPrefs is the shared state: Start reads the volumes, the first-time flag and the purchase
 * flags, and the click handlers write values back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HomeManager : MonoBehaviour
{
		public GameObject PanelHome;
		public GameObject PanelExit;
		public GameObject PanelRate;
		public GameObject PanelLogin;
		public GameObject PanelRedeem;
		public GameObject PanelSettings;
		public GameObject PanelCredits;
		public  Text textLoginMsg;
		public  Slider sfxVolumeSlider;
		public  Slider bgmVolumeSlider;
		public 	Button[] controlButtons;
		GameObject bgmObj;
		GameObject sfxObj;		
		/// <summary>
		/// Read only in Start, so a value saved later in the same visit has no effect until this
		/// scene starts again.
		/// </summary>
		int isFirstTime;
		public 	InputField ipUserId;
		public 	InputField ipPassword;
		GameObject plugObj;
		public 	GameObject buttonRemAds;
		private AsyncOperation async;
		public Text loadingProgress;
	
		void Start(){
			bgmObj = GameObject.FindGameObjectWithTag("bgm");	
			sfxObj = GameObject.FindGameObjectWithTag("sfx");				
			plugObj = GameObject.FindGameObjectWithTag("plug");		
			PanelExit.SetActive(false);		
			// Music starts only when it isn't already playing, so coming back to this scene keeps
			// the running loop.
			if(bgmObj && !BGMManager.instance.isPlaying()){
				BGMManager.instance.PlayGameIntroLoop();
			}
			if(plugObj){
				MyPluginManager.instance.BannerHide();
			}
			// Both volumes default to 1 when they have never been saved.
			sfxVolumeSlider.value = PlayerPrefs.GetFloat("PREFS_SFX_VOL",1f);
			bgmVolumeSlider.value = PlayerPrefs.GetFloat("PREFS_BGM_VOL",1f);			
			isFirstTime = PlayerPrefs.GetInt("PREFS_FIRST_TIME",0);			
					
			int isRemAds = PlayerPrefs.GetInt(GameData.PREFS_IAP_REMADS,0);
			int isPurchasedOnce = PlayerPrefs.GetInt(GameData.PREFS_IS_PURCHASEDONEONCE,0);
			// Either a remove-ads purchase or any earlier purchase hides the remove-ads button.
			if(isRemAds == 1 || isPurchasedOnce == 1){
				buttonRemAds.SetActive(false);
			}
			HighLightCurrentControl(controlButtons);		
		}

		void Update(){
			// GetKey is true on every frame the key is held, so this only keeps the exit panel
			// active; it stays shut while the rate panel is open.
			if(Input.GetKey(KeyCode.Escape) && !PanelRate.activeSelf){
				PanelExit.SetActive(true);
			}	
		}

		public void OnExitButtonClicked() {
			if(sfxObj){
				SFXManager.instance.PlayButton();
			}
			PanelExit.SetActive(true);
		}

		public void LoadTrafficRace(){
			if(sfxObj){
				SFXManager.instance.PlayButton();
			}		
			// The mode and the first-time flag are stored before the load starts, so they are
			// already saved when the next scene begins.
			PlayerPrefs.SetInt(GameData.PREFS_GAME_MODE, GameData.MODE_TRAFFIC_RACE);
			PlayerPrefs.SetInt("PREFS_FIRST_TIME",1);
			StartCoroutine( LoadALevel( GameData.SCENE_LOADING_GAMEMODE));		
		}

		public void LoadChallenges(){
			// Challenges stay locked until a Traffic Race has been started once and this scene has
			// run Start again, since LoadTrafficRace does not refresh isFirstTime. Unlike that
			// path, this one loads synchronously and plays no button sound.
			if(isFirstTime == 1){
				PlayerPrefs.SetInt(GameData.PREFS_GAME_MODE, GameData.MODE_CHALLENGES);
				Application.LoadLevel(GameData.SCENE_LOADING_GAMEMODE);	
			}
		}

		public void ExitGame(){
			if(sfxObj){
				SFXManager.instance.PlayButton();
			}		
			Application.Quit();		
		}	

		public void CancelExit(){
			if(sfxObj){
				SFXManager.instance.PlayButton();
			}					
			PanelExit.SetActive(false);	
		}

		public void CancelRateMe(){
			if(sfxObj){
				SFXManager.instance.PlayButton();
			}	
			PanelRate.SetActive(false);		
			PanelHome.SetActive(true);	
		}
	
		public void OpenGameUrl(string url){
			if(sfxObj){
				SFXManager.instance.PlayButton();
			}	
			Application.OpenURL(url);
		}

		public void ShowSettingsPanel(){
			if(sfxObj){
				SFXManager.instance.PlayButton();
			}	
			PanelSettings.SetActive(true);
		}

		public void CloseSettingsPanel(){
			if(sfxObj){
				SFXManager.instance.PlayButton();
			}		
			PanelSettings.SetActive(false);
		}

		public void SFXVolumeChange(){
			if(sfxObj)
				SFXManager.instance.SetVolume(sfxVolumeSlider.value);
			PlayerPrefs.SetFloat("PREFS_SFX_VOL",sfxVolumeSlider.value);
		}

		public void BGMVolumeChange(){
			if(bgmObj)
				BGMManager.instance.SetVolume(bgmVolumeSlider.value);
			PlayerPrefs.SetFloat("PREFS_BGM_VOL",bgmVolumeSlider.value);
		}
		
		public void ShowLeaderboardButtonClicked(){
			if(sfxObj){
				SFXManager.instance.PlayButton();
			}	
			if(plugObj){
				MyPluginManager.instance.ShowLeaderboards();		
			}
		}
		
		public void ShowAchievementsButtonClicked(){
			if(sfxObj){
				SFXManager.instance.PlayButton();
			}				
			if(plugObj){
				MyPluginManager.instance.ShowAchievements();	
			}
		}
		

		public void OnSplUserClicked(){
			PanelLogin.SetActive (true);
		}

		public void OnCloseSplUser(){
			PanelLogin.SetActive (false);
		}

		public void OnCloseRedeem(){
			PanelRedeem.SetActive(false);
		}

		public void OnCreditsButtonClicked(){
			if (sfxObj) {
				SFXManager.instance.PlayButton ();
			}
			PanelCredits.SetActive(true);
		}

		public void OnCreditsBackClicked(){
			if (sfxObj) {
				SFXManager.instance.PlayButton ();
			}
			PanelCredits.SetActive(false);
		}


		public void OnLoginClicked(){
			// The message is cleared first so an old error disappears on success; a wrong id and a
			// wrong password give the same text.
			textLoginMsg.text = string.Empty;
			if (ipUserId.text.Equals ("<SPECIAL_USER_ID>")) {				
				if (ipPassword.text.Equals ("<SPECIAL_USER_PASSWORD>")) {
					PanelLogin.SetActive (false);
					PanelRedeem.SetActive (true);
				} else {
					textLoginMsg.text = "Invalid UserId/Password!";	
				}
			} else {
				textLoginMsg.text = "Invalid UserId/Password!";
			}
		}

		public void SetPlayerControl(int ctrlID){
			if(sfxObj){
				SFXManager.instance.PlayButton();
			}				
			// The choice is stored first, then HighLightCurrentControl reads it back from
			// PlayerPrefs to recolour the buttons.
			PlayerPrefs.SetInt(GameData.PREFS_PLAYER_CONTROL_INF,ctrlID);
			HighLightCurrentControl(controlButtons);
		}
		
	
		/// <summary>
		/// Only the first two buttons are coloured: control ID n turns index n-1 green and the
		/// other white, e.g. ID 2 gives index 0 white and index 1 green, and an ID other than 1 or
		/// 2 leaves both white. GameData.CONTROL_TILT_ID is used when nothing is saved.
		/// </summary>
		private void HighLightCurrentControl(Button[] controlButtons){
			int currentControl = PlayerPrefs.GetInt(GameData.PREFS_PLAYER_CONTROL_INF,GameData.CONTROL_TILT_ID);
			for(int i=0;i<2;i++){
				if(i == currentControl-1){
					controlButtons[i].image.color = Color.green;
				}else{
					controlButtons[i].image.color = Color.white;
				}
			}
		}

		public void PurchaseItem(string sku){
			// The purchase is forwarded only when the plugin object exists; otherwise the call
			// does nothing.
			if(plugObj){
				MyPluginManager.instance.InAppPurchaseItem(sku);
			}
		}



		/// <summary>
		/// The operation is kept in the async field, and yielding it resumes the coroutine once the
		/// scene load finishes.
		/// </summary>
		IEnumerator LoadALevel(string levelName)
		{	
			async = Application.LoadLevelAsync(levelName);
			yield return async;         
		}
}
