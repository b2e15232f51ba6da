using UnityEngine;

namespace NorvaVia {

  /// <summary>
  /// Muzzle flash.
  /// </summary>
  public class MuzzleFlash : MonoBehaviour {
    private const float SHOW_TIME = 0.05f;

    [SerializeField] private GameObject muzzleHolder;

    private void Start() {
      // The flash starts hidden until the first Show.
      muzzleHolder.SetActive(false);
    }

    /// <summary>
    /// Shows this instance. This function is used to show a muzzle flash as soon as the player shoots. It status for 0.05f seconds 
    /// </summary>
    public void Show() {
      muzzleHolder.SetActive(true);
      // Each shot schedules its own hide 0.05 seconds later.
      Invoke("Hide", SHOW_TIME);
    }

    /// <summary>
    /// Hides the muzzle on the gun.
    /// </summary>
    private void Hide() {
      muzzleHolder.SetActive(false);
    }
  }
}
