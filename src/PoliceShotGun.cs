/*
 * Shoots from a camera screen point: plays the gun sound if an sfx-tagged object was found at
 * Start, then kills the first-hit VanThief unless it is already dead.
 */
using UnityEngine;
using System.Collections;

public class PoliceShotGun : MonoBehaviour {

	private GameObject sfxObj;

	void Start () {
		sfxObj = GameObject.FindGameObjectWithTag("sfx");
	}

	public void ShootAtTarget(Camera cam, Vector2 screenPoint){
		if (sfxObj) {
			SFXManager.instance.PlayGunFireSound();
		}
		Ray ray = cam.ScreenPointToRay(new Vector3(screenPoint.x, screenPoint.y, 0));
		RaycastHit hit;

		if (Physics.Raycast (ray, out hit)) {
			VanThief thief = hit.collider.GetComponent<VanThief>();
			if (thief && !thief.isDead) {
				thief.KillThief();
			}
		}
	}
}
