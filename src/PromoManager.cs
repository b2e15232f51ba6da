/*
 * Redeems promo codes for coins. Each slot from 1 to 5 has one code in each of three sets, and
 * claims are kept per set and slot as PlayerPrefsX bool arrays, so each code pays out once.
 * OpenRedeemPopup records the slot in curCode, then RedeemCode checks the typed text against that
 * slot's code in set 0, 1 and 2 in turn and credits redeemCoins for the slot through UpdateCoins.
 */
using UnityEngine;

public class PromoManager : MonoBehaviour {
		public int[] redeemCoins;
		public GameObject[] redeemButtons;
		public GameObject[] claimedImgs;
		public UnityEngine.UI.InputField ipPromoCode;
		public UnityEngine.UI.Text textError;
		public GameObject PanelRedeemPopup;
		private GameObject sfxObj;
		private int curCode;
		bool[] defBoolArray = new bool[5];
		
		string[] promocodes0 = new string[5]{"BBAAPR101","BBBBPR201","BBDAPR301","BBZKPR401","BBWZPR501"};
		string[] promocodes1 = new string[5]{"BBSAQP102","BBWERA202","BBOOCV302","BBUIYU402","BBMIVA502"};
		string[] promocodes2 = new string[5]{"BBSGLP103","BBXOFZ203","BBYYHJ303","BBTABR403","BBDEEK503"};

		void Awake(){
			// The claim arrays are written as all false only while PREFS_RESET_CODE is 0; setting
			// it to 1 afterwards keeps later launches from wiping the claims.
			int resetCode = PlayerPrefs.GetInt("PREFS_RESET_CODE",0);
			if(resetCode == 0){
				bool[] setClaimedStateCode0 = new bool[5];
				for(int i=0;i<redeemButtons.Length;i++){
					setClaimedStateCode0[i] = false;
				}
				PlayerPrefsX.SetBoolArray("PREFS_PROMOCODE0_CLAIMS",setClaimedStateCode0);
				
				bool[] setClaimedStateCode1 = new bool[5];
				for(int i=0;i<redeemButtons.Length;i++){
					setClaimedStateCode1[i] = false;
				}
				PlayerPrefsX.SetBoolArray("PREFS_PROMOCODE1_CLAIMS",setClaimedStateCode1);

				bool[] setClaimedStateCode2 = new bool[5];
				for(int i=0;i<redeemButtons.Length;i++){
					setClaimedStateCode2[i] = false;
				}
				PlayerPrefsX.SetBoolArray("PREFS_PROMOCODE2_CLAIMS",setClaimedStateCode2);
				PlayerPrefs.SetInt("PREFS_RESET_CODE",1);			
			}

		}

		void Start(){
			sfxObj = GameObject.FindGameObjectWithTag("sfx");
		}


		public void OpenRedeemPopup(int code){
			// Slots are 1-based: RedeemCode uses curCode-1 as the index into every array.
			curCode = code;
			PanelRedeemPopup.SetActive(true);		
		}
	
		public void CloseRedeemPopup(){
			PanelRedeemPopup.SetActive(false);
		}

		public void RedeemCode(){
			bool[] arrCode0 = PlayerPrefsX.GetBoolArray("PREFS_PROMOCODE0_CLAIMS");
			bool[] arrCode1 = PlayerPrefsX.GetBoolArray("PREFS_PROMOCODE1_CLAIMS");
			bool[] arrCode2 = PlayerPrefsX.GetBoolArray("PREFS_PROMOCODE2_CLAIMS");


			// Example: for slot 2, if the text equals promocodes1[1] and arrCode1[1] is false, the
			// next branch adds redeemCoins[1] and stores arrCode1[1] as true; entering the same
			// code again then falls through to the error.
			if(!arrCode0[curCode-1] && ipPromoCode.text.Equals(promocodes0[curCode-1])){
				textError.text = string.Empty;
				UpdateCoins(redeemCoins[curCode-1]);
				arrCode0[curCode-1] = true;
				PlayerPrefsX.SetBoolArray("PREFS_PROMOCODE0_CLAIMS",arrCode0);
				PanelRedeemPopup.SetActive(false);
			}else if(!arrCode1[curCode-1] && ipPromoCode.text.Equals(promocodes1[curCode-1])){
				textError.text = string.Empty;
				UpdateCoins(redeemCoins[curCode-1]);
				arrCode1[curCode-1] = true;
				PlayerPrefsX.SetBoolArray("PREFS_PROMOCODE1_CLAIMS",arrCode1);
				PanelRedeemPopup.SetActive(false);
			}else if(!arrCode2[curCode-1] && ipPromoCode.text.Equals(promocodes2[curCode-1])){
				textError.text = string.Empty;
				UpdateCoins(redeemCoins[curCode-1]);
				arrCode2[curCode-1] = true;
				PlayerPrefsX.SetBoolArray("PREFS_PROMOCODE2_CLAIMS",arrCode2);
				PanelRedeemPopup.SetActive(false);
			}else{
				textError.text = "Invalid PROMOCODE!";
			}

		}

		/// <summary>
		/// Reads, adds and writes back the stored total, e.g. 1000 plus 500 saves 1500; the coin
		/// sound plays only when an sfx-tagged object was found.
		/// </summary>
		public void UpdateCoins(int coins){
			int prevCoins = PlayerPrefs.GetInt("PREFS_TOT_COINS", 0);
			prevCoins = prevCoins + coins;
			PlayerPrefs.SetInt("PREFS_TOT_COINS", prevCoins);
			if(sfxObj){
				SFXManager.instance.PlayCoinsSound();		
			}
		}
}
