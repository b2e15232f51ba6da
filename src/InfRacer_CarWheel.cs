/*
 * Spins the wheel about its x axis each frame by the manager's current speed in degrees; it does
 * nothing without a "GameM" object.
 */
using UnityEngine;

public class InfRacer_CarWheel : MonoBehaviour {

	private InfRacer_GameManager gameManager;

	void Start()
	{
		GameObject gameM = GameObject.FindGameObjectWithTag ("GameM");
		if (gameM) {
			gameManager = gameM.GetComponent<InfRacer_GameManager> ();
		}
	}

	void Update () {
		if (gameManager) {
			transform.Rotate (Vector3.right * gameManager.curSpeed);
		}
	}
}
