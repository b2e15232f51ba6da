/*
 * An animal idles for two seconds, then looks up the player. Whenever the player is within 50
 * units, it plays its run animation and moves forward along its own facing at 7 units per second.
 * ResetPos puts it back at its starting pose in idle.
 */
using UnityEngine;
using System.Collections;

public class RoadAnimal : MonoBehaviour {

	public string idleAnimName;
	public string walkAnimName;
	public string runAnimName;
	public string attackAnimName; // not used now!

	private float speed = 7.0f;

	private GameObject playerVeh;
	private bool isFound;
	private Vector3 initPos;
	private Quaternion initRot;

	void Start () {
		isFound = false;
		initPos = transform.position;
		initRot = transform.rotation;
		GetComponent<Animation>().CrossFade(idleAnimName);
		StartCoroutine(DelayAndFind());
	}

	IEnumerator DelayAndFind () {
		yield return new WaitForSeconds(2.0f);
		isFound = true;
		playerVeh = GameObject.FindGameObjectWithTag("Player");
	}

	public void ResetPos () {
		GetComponent<Animation>().CrossFade(idleAnimName);
		transform.position = initPos;
		transform.rotation = initRot;
	}

	void Update () {
		// isFound stops playerVeh from being used before the delayed lookup has set it.
		if (isFound && (Vector3.Distance(transform.position, playerVeh.transform.position) < 50f) )
		{
			GetComponent<Animation>().CrossFade(runAnimName);
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
		}
	}
	
}
