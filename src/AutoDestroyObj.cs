/*
 * Obstacles remove themselves 1.5 seconds after Start. If the player hits one first, it plays an
 * explosion sound, costs driver health, spawns the explosion prefab and hides at once.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroyObj : MonoBehaviour {

	private InfRacer_GameManager gameManager;
	public GameObject explosionPrefab;
	private GameObject sfxObj;

	void Start () {
		sfxObj = GameObject.FindGameObjectWithTag("sfx");
		gameManager = GameObject.FindGameObjectWithTag("GameM").GetComponent<InfRacer_GameManager>();
		StartCoroutine(AutoDestroy()); 
	}

	public IEnumerator AutoDestroy () {
		yield return new WaitForSeconds(1.5f);
		Destroy(gameObject);
	}

	public void DestroyObj () {
		if (sfxObj) {
			SFXManager.instance.PlayExplosionSound();
		}
		gameManager.DeductDriverHealth(0.5f);
		Instantiate (explosionPrefab, transform.position ,transform.rotation);
		// Hiding the object at once stops further collisions, and the delayed Destroy removes it
		// 0.6 seconds later.
		Destroy(gameObject, 0.6f); 
		gameObject.SetActive(false); 
	}

	IEnumerator DelayAndDestroy () {
		yield return new WaitForSeconds(0.6f);
		Destroy(gameObject);
	}

	void OnCollisionEnter (Collision col) {
		if (col.transform.CompareTag("Player")) {
			DestroyObj();
		}
	}
}
