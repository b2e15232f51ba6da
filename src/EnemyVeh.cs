/*
 * When the player enters this trigger, crossfades to the door_open animation played at 2.5 times
 * normal speed.
 */
using UnityEngine;

public class EnemyVeh : MonoBehaviour {

	private Animation myAnim;

	void Start () {
		myAnim = GetComponent<Animation>();
	}
	
	void OnTriggerEnter (Collider col) {
		if (col.transform.CompareTag("Player")) {
			myAnim["door_open"].speed = 2.5f;
			myAnim.CrossFade("door_open");
		}
	}

}
