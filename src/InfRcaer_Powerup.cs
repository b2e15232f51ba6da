/*
 * Moves a pickup backward along z each frame at the same product of game manager speeds the road
 * chunks use, so it keeps its place on the road. When the player touches it, it spawns particles
 * and raises driver health, and it destroys itself once it is 20 units behind the player.
 */
using UnityEngine;

public class InfRcaer_Powerup : MonoBehaviour {
	private GameObject playerVeh;
	private InfRacer_GameManager gameManager;
	private float distBuffer=20f;
	public GameObject powerupParticles;

	private float speed=10f;

	void Start () {
		playerVeh = GameObject.FindGameObjectWithTag ("Player");
		gameManager = GameObject.FindGameObjectWithTag ("GameM").GetComponent<InfRacer_GameManager> ();
		speed = gameManager.speed;
	}

	void Update () {
		if (transform.position.z < playerVeh.transform.position.z - distBuffer) {
			Destroy (gameObject);
		}
		// Product of world speed, boost and accelFactor. The speed field set in Start is not read
		// here, so changes to the world speed take effect on the next frame.
		transform.Translate (-Vector3.forward * (gameManager.speed * gameManager.playerBoostSpeed * gameManager.accelFactor) * Time.deltaTime);
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.transform.CompareTag("Player"))
		{
			Instantiate(powerupParticles,transform.position,powerupParticles.transform.rotation);
			gameManager.IncrementDriverHealth();
		}
	}
}
