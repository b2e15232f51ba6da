/*
 * Moves a skid mark backward each frame at the game manager's speed times accelFactor, and
 * destroys it one second after it starts.
 */
using UnityEngine;
using System.Collections;

public class Skid : MonoBehaviour
{
		InfRacer_GameManager gameManager;

		void Start(){
			gameManager = GameObject.FindGameObjectWithTag("GameM").GetComponent<InfRacer_GameManager>();
			StartCoroutine(AutoDestroy());
		}
	
		void Update(){
			transform.Translate(-Vector3.forward * gameManager.speed * Time.deltaTime * gameManager.accelFactor);
		}

		IEnumerator AutoDestroy(){
			yield return new WaitForSeconds(1);
			Destroy(gameObject);
		}
}
