using UnityEngine;

namespace NorvaVia {
  /// <summary>
  /// * Switch guns: This class wires a Button click function to switch gun functionality of GunContorller.
  /// </summary>
  public class SwitchGuns : MonoBehaviour {
    [SerializeField] private GunController gunController;

    /// <summary>
    /// Used as a UI Button click handler that forwards to the controller's gun switch.
    /// </summary>
    public void Pressed() {
      gunController.SwitchGuns();
    }
  }
}
