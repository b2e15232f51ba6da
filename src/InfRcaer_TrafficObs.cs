/*
 * Moves an obstacle backward along z every frame. A non-static obstacle uses a random whole speed
 * from 10 to 19, and a static one uses the game manager's speed captured at Start. Once health
 * reaches zero it shows its explosion for 0.2 seconds and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class InfRcaer_TrafficObs : MonoBehaviour {
	private GameObject playerVeh;
	private float distBuffer = 20f;
	public GameObject explosion;
	private float speed = 10f;
	private int health = 3;
	private bool isDamaged;
	public bool isStaticObs;
	private InfRacer_GameManager gameManager;

	void Start () {
		playerVeh = GameObject.FindGameObjectWithTag ("Player");
		gameManager = GameObject.FindGameObjectWithTag ("GameM").GetComponent<InfRacer_GameManager> ();

		if (!isStaticObs) {
			// The int overload of Random.Range excludes its maximum, so the result is 10 to 19.
			speed=Random.Range(10,20);
		} else {
			speed = gameManager.speed;
		}
	}

	void Update () {

		if (transform.position.z < playerVeh.transform.position.z - distBuffer) {
			Destroy (gameObject);
		}

		// isDamaged makes the destroy coroutine start only once. Only that first frame skips the
		// translate, and the else branch keeps it moving until it is destroyed.
		if (health <= 0 && !isDamaged) {
			isDamaged=true;
			StartCoroutine(DestroyObjs());
		} else {
			transform.Translate (-Vector3.forward * speed * Time.deltaTime);
		}

	}
	IEnumerator DestroyObjs()
	{
		if (explosion) {
			explosion.SetActive (true);
		}
		yield return new WaitForSeconds (0.2f);
		Destroy(gameObject);
	}
}
