/*
 * Reports the player's entry into this trigger to the game manager as a close call, then ignores
 * further entries for three seconds.
 */
using UnityEngine;
using System.Collections;

public class CloseCallsDetector : MonoBehaviour {

	private InfRacer_GameManager gameManager;
	private bool isUpdating = false;

	void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameM").GetComponent<InfRacer_GameManager>();
	}

	void OnTriggerEnter (Collider col) {
		if (col.transform.CompareTag("Player") && !isUpdating) {
			// The coroutine sets the lockout flag before its first wait, so the flag is already
			// set when the manager is called.
			StartCoroutine(DelayAndUpdate());
			gameManager.UpdateCloseCalls(transform.position);
		}
	}

	IEnumerator DelayAndUpdate () {
		isUpdating = true;
		yield return new WaitForSeconds(3.0f);
		isUpdating = false;
	}
}
