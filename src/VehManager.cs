/*
 * Finishes the garage intro: when the first intro step is showing, OK grants 25000 coins and 10
 * reward coins, hides that step and the truck panel, and saves the garage-done flag. Because the
 * step is then hidden, repeated clicks grant nothing.
 */
using UnityEngine;

public class VehManager : MonoBehaviour
{
		public GameObject PanelTruckManager;
		public GameObject[] IntroSeq;
		public UnityEngine.UI.InputField inpName;
		GarageManager garageManager;
	
		void Start(){
			garageManager = GameObject.FindGameObjectWithTag("GarageM").GetComponent<GarageManager>();
		}

		public void OnIntroOkClicked(){
			if(IntroSeq[0].activeSelf){
				garageManager.UpdateCoins(25000);
				garageManager.UpdateRewardCoins(10);
				IntroSeq[0].SetActive(false);
				PlayerPrefs.SetInt(GameData.PREFS_IS_GARAGE_DONE,1);
				PanelTruckManager.SetActive(false);
			}
		}
}
