using System.Collections.Generic;
using UnityEngine;

namespace NorvaVia {
	/// <summary>
	/// Gun controller: This Controller class controls all the functionality of the gun.
	/// Various gun functionalities, such as firing, switching and reloading can be controlled from this class.
	/// </summary>
	public class GunController : MonoBehaviour {
		[SerializeField] private bool fps = false;
		[SerializeField] private CameraController cameraController;

		[SerializeField] private GunType primaryGun;
		[SerializeField] private GunType secondaryGun;
		[SerializeField] private List<Gun> guns;
		[SerializeField] private LayerMask targetLayer;

		private Gun gun;

		[SerializeField] private GunLevel level = GunLevel.Level_1;

		/// <summary>
		/// Initializes the guns and cross hair
		/// </summary>
		private void Start() {
			if(fps) {
				cameraController.StartFPS();
			}

			// Both guns get ammo and a level before the first selection, so the view shows loaded
			// values.
			InitializeGun(primaryGun);
			InitializeGun(secondaryGun);

			// gun is still null here, so the primary gun is raised with no delay.
			SelectGun(primaryGun);

		}

		private void Update() {
			if(fps) {
				// Holding the mouse button calls fire every frame, and Gun.Fire throttles it by
				// recoil time; other keys are read only while the trigger is not held.
				if(Input.GetKey(KeyCode.Mouse0)) {
					TriggerPressed();
				}
				else if(Input.GetKeyDown(KeyCode.R)) {
					Reload();
				}
				else if(Input.GetKeyDown(KeyCode.Tab)) {
					SwitchGuns();
				}
				else if(Input.GetKeyDown(KeyCode.B)) {
					BuyAmmo(20);
				}
			}
		}

		/// <summary>
		/// Switches the guns between primary and secondary guns
		/// </summary>
		public void SwitchGuns() {
			// Any gun that is not the primary switches to the primary.
			if(gun.GetGunType() == primaryGun) {
				SelectGun(secondaryGun);
			}
			else {
				SelectGun(primaryGun);
			}
		}

		/// <summary>
		/// Takes the gunt type and selects the corrosponding gun from the game object
		/// </summary>
		/// <param name="gunType">The type of gun that needs to be switched</param>
		private void SelectGun(GunType gunType) {
			float delay = 0.0f;

			if(gun != null) {
				// Switching is refused while the current gun is busy.
				if(!gun.IsAvailable) return;
				// The new gun rises only after the old one's lowering time.
				delay = gun.Down();
			}

			// If no gun in the list has this type, the current gun is still lowered and stays
			// selected.
			foreach(Gun item in guns) {
				if(item.GetGunType() == gunType) {
					gun = item;
					gun.gameObject.SetActive(true);
					gun.Up(delay);
					break;
				}
			}
		}

		/// <summary>
		/// Initializes the guns
		/// </summary>
		/// <param name="gunType"></param>
		private void InitializeGun(GunType gunType) {
			foreach(Gun item in guns) {
				if(item.GetGunType() == gunType) {
					InitializeGun(item);
					break;
				}
			}
		}

		/// <summary>
		/// Sets properties of the gun
		/// </summary>
		/// <param name="gun">The gun that needs to be set with properties</param>
		private void InitializeGun(Gun gun) {
			// Each gun starts with 100 spare ammo, which LoadLevel then moves into the magazine.
			gun.SetAmmo(100);
			gun.LoadLevel(level);
			gun.SetTargetLayer(targetLayer);
		}

		/// <summary>
		/// Reloads the gun as soon as the player clicks on the reload button
		/// </summary>
		public void Reload() {
			gun.Reload();
		}

		/// <summary>
		/// Fires the gun as soon as the player clicks the fire button
		/// </summary>
		public void TriggerPressed() {
			gun.Fire();
		}

		/// <summary>
		/// Buys ammo
		/// </summary>
		/// <param name="ammo">The amount of ammo that is being bought by the player</param>
		public void BuyAmmo(int ammo) {
			Debug.Log("Buy Ammo");
			gun.SetAmmo(ammo);
		}
	}
}
