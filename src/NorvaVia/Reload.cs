using UnityEngine;

namespace NorvaVia {

	/// <summary>
	/// Reload: This class wires a Button click function to reload functionality of GunContorller.
	/// </summary>
	public class Reload : MonoBehaviour {
		[SerializeField] private GunController gunController;
		
		/// <summary>
		/// Used as a UI Button click handler that forwards to the controller's reload.
		/// </summary>
		public void Pressed() {
			gunController.Reload();
		}
	}
}
