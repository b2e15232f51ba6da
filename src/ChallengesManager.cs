/*
 * Runs the challenge selection screen. The coin total and each challenge's locked status come from
 * player prefs, and selecting a locked challenge opens a purchase popup. Confirming spends the
 * coins, saves the unlocked flag and refreshes the lock overlays. Challenge numbers start at one,
 * but the stored flags and prices start at index zero, so challenge 3 reads index 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengesManager : MonoBehaviour {

	public GameObject PanelUnlockPopup, PanelNotEnoughPopup;
	public GameObject[] EnviLocks;
	public Text[] enviPrice;

	public Text[] labelTotCoins;
	public Text labelUnlockAmt;
	private int curItemCode = -1, curEnviId = -1;

	void Start () {
		int coins = PlayerPrefs.GetInt("PREFS_TOT_COINS", 0);
		labelTotCoins[0].text = coins.ToString();
		RefreshEnviStatus();
	}
		
	public void OnBackPressed () {
		Application.LoadLevel(GameData.SCENE_HOME);
	}

	public void LoadChallenge (int challengeNum) {
		bool[] arrChallengesLocked = PlayerPrefsX.GetBoolArray(GameData.PREFS_CHALLENGES_UNLOCKEDSTATUS);
		// A true entry means the challenge is unlocked, despite the variable name.
		if (arrChallengesLocked[challengeNum-1]) // unlocked
		{
			PlayerPrefs.SetInt("PREFS_SEL_CHALLENGE", challengeNum);
			Application.LoadLevel("SceneLoadingChallenge");
		}
		else //locked
		{
			ShowUnlockChallengePopup(challengeNum);
		}
	}

	public void ShowUnlockChallengePopup (int enviId) {
		int pp = PlayerPrefs.GetInt("PREFS_TOT_COINS", 0);
		int itemPrice = GameData.CHALLENGES_PRICE[enviId-1];
		if (itemPrice <= pp)
		{
			labelUnlockAmt.text = "Would you like to Unlock\n this Challenge for ";
			labelUnlockAmt.text += itemPrice.ToString() + " coins ?";
			// OnUnlockYesClicked only acts once this code is set, so a Yes press before any popup
			// has opened does nothing.
			curItemCode = 102;
			curEnviId = enviId;
			PanelUnlockPopup.SetActive(true);
		}
		else
		{
			PanelNotEnoughPopup.SetActive(true);
		}
	}

	public void UnlockChallenge () {
		int pp = PlayerPrefs.GetInt("PREFS_TOT_COINS", 0);
		int itemPrice = GameData.CHALLENGES_PRICE[curEnviId-1];
		
		// The price is checked again at confirmation; if coins fall short, nothing happens and the
		// popup stays open.
		if (itemPrice <= pp)
		{
			pp -= itemPrice;
			PlayerPrefs.SetInt("PREFS_TOT_COINS", pp);
			labelTotCoins[0].text = pp.ToString();
			labelTotCoins[1].text = pp.ToString();

			bool[] boolArrayEnviLock = PlayerPrefsX.GetBoolArray(GameData.PREFS_CHALLENGES_UNLOCKEDSTATUS);
			boolArrayEnviLock[curEnviId-1] = true; // unlocked
			PlayerPrefsX.SetBoolArray(GameData.PREFS_CHALLENGES_UNLOCKEDSTATUS, boolArrayEnviLock);
			
			RefreshEnviStatus();

			PanelUnlockPopup.SetActive(false);
		}
	}
	
	public void RefreshEnviStatus () {

		bool[] boolArrayEnviLock = PlayerPrefsX.GetBoolArray(GameData.PREFS_CHALLENGES_UNLOCKEDSTATUS);
		// Each index needs a stored flag, a lock object and a price label, and the loop runs to
		// the length of the price table.
		for (int i=0; i<GameData.CHALLENGES_PRICE.Length; i++)
		{
			if (boolArrayEnviLock[i]) // unlocked
			{
				EnviLocks[i].SetActive(false);
			}
			else //locked
			{
				EnviLocks[i].SetActive(true);
				enviPrice[i].text = GameData.CHALLENGES_PRICE[i].ToString();
			}
		}
	}

	public void OnUnlockYesClicked () {
		if (curItemCode == 102)
		{
			UnlockChallenge();
		}
	}

	public void CloseUnlockPopup () {
		PanelUnlockPopup.SetActive(false);
	}
	
	public void CloseNotEnoughPopup () {
		PanelNotEnoughPopup.SetActive(false);
	}

}
