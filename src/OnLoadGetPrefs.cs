/*
 * Shows the saved coin total, default 0, once at Start; the label is not refreshed afterwards.
 */
using UnityEngine;

public class OnLoadGetPrefs : MonoBehaviour
{
		public UnityEngine.UI.Text labelTotCoins;

		void Start(){
			int initialCoins = PlayerPrefs.GetInt("PREFS_TOT_COINS", 0);
			labelTotCoins.text = initialCoins.ToString();
		}
}
