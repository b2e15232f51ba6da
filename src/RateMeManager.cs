/*
 * Counts app launches in PlayerPrefs and, on each Start, randomly opens a rate prompt or an ads
 * panel after a short delay. One random draw from 0 to 9 picks the branch: unrated players from
 * the third launch on get the rate panel on 0 to 7, otherwise the ads panel if isShowAds is set.
 * From the fourth launch a draw of 0 to 5 also starts the ads panel, so both panels can open, for
 * example on launch 4 with a draw of 3. The button handlers close the rate panel, and only Rate
 * Now stops future prompts.
 */
using UnityEngine;
using System.Collections;

using System;

public class RateMeManager : MonoBehaviour {

	public GameObject PanelRate;
	public GameObject PanelAds ;

	public bool isShowAds ;
	GameObject sfxObj ;
	public GameObject PanelDailyBonus ;

	// Use this for initialization
	void Start() {
		sfxObj = GameObject.FindGameObjectWithTag("sfx") ;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 120 ;
		
		int isRated = PlayerPrefs.GetInt (GameData.PREFS_IS_RATED , 0) ;
		int played = PlayerPrefs.GetInt(GameData.PREFS_PLAYED_CNT , 0) ;
		// The count is saved right away, so the first launch stores 1 and the third stores 3,
		// which is the first launch that passes played > 2.
		played = played +1 ;
		PlayerPrefs.SetInt (GameData.PREFS_PLAYED_CNT, played) ;
		
		
		int random = UnityEngine.Random.Range(0, 10) ;
		if(isRated == 0 && played > 2) {
			if (random < 8) {
				StartCoroutine (RatePopUp());
				
			} else if (isShowAds == true ) {
				StartCoroutine(AdsPopUp()) ;
			}
		}
		
		if (played > 3 && isShowAds == true && random <= 5) {
			StartCoroutine(AdsPopUp()) ;
		}

	}
	
	IEnumerator RatePopUp() {
		
		yield return new WaitForSeconds(1.5f);
		// The rate panel stays hidden if the daily bonus panel is open when the 1.5 second delay
		// ends.
		if (!PanelDailyBonus.activeSelf) {
			PanelRate.SetActive (true);
		}
		
	}

	IEnumerator AdsPopUp() {
		yield return new WaitForSeconds(0.5f);
		if (PanelAds) {
			PanelAds.SetActive(true);
		}
		
	}
	
	
	public void LaterButtonClicked () {
		if(sfxObj) {
			SFXManager.instance.PlayButton () ;
		}
		PanelRate.SetActive (false);
	}
	
	public void FeedbackButtonClicked () {
		if(sfxObj) {
			SFXManager.instance.PlayButton () ;
		}
		PanelRate.SetActive (false);
	}
	
	
	public void RateNowButtonClicked () {
		if(sfxObj) {
			SFXManager.instance.PlayButton () ;
		}
		
		Application.OpenURL (GameData.androidRatingURL) ;
		// Once this flag is 1, later launches never start RatePopUp, although the ads check at the
		// end of Start still applies.
		PlayerPrefs.SetInt (GameData.PREFS_IS_RATED, 1) ;
		
		PanelRate.SetActive (false);
	}
}
