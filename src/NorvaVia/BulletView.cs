using UnityEngine;
using UnityEngine.UI;

namespace NorvaVia {

	/// <summary>
	/// Shows the current gun's rounds and spare ammo on two Texts.
	/// </summary>
	public class BulletView : MonoBehaviour {
		public Text roundsText;
		public Text ammoText;

		/// <summary>
		/// Shows the rounds in the magazine
		/// </summary>
		/// <param name="rounds">Rounds.</param>
		public void SetRounds(int rounds) {
			roundsText.text = rounds.ToString();
		}

		/// <summary>
		/// Shows the spare ammo
		/// </summary>
		/// <param name="ammo">Ammo.</param>
		public void SetAmmo(int ammo) {
			ammoText.text = ammo.ToString();
		}
	}
}
