/*
 * Shows the sprite for the saved environment id: id n picks gameModes[n-1], and 1 is the default.
 */
using UnityEngine;

public class SetUIBasedOnMode : MonoBehaviour {
		public UnityEngine.UI.Image gameModeImg;
		public Sprite[] gameModes;

		void Start () {
			int mode = PlayerPrefs.GetInt("PREFS_CUR_ENVIID",1);
			gameModeImg.sprite = gameModes[mode-1];
		}
}
