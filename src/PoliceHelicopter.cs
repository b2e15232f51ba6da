/*
 * Flies the helicopter in, drops a health pickup far ahead on the road and flies it away, first
 * after 30 seconds and then every 100 seconds.
 */
using UnityEngine;
using System.Collections;

public class PoliceHelicopter : MonoBehaviour
{
		Vector3 throwPoint; 
		Vector3 vanishPoint; 
		Vector3 initPoint;
		public GameObject prefabHealth;
		AudioSource myAudio;

		void Start(){
			myAudio = GetComponent<AudioSource>();
			initPoint = new Vector3(0, 6.5f,10);
			throwPoint = new Vector3(0,6.5f,35);
			vanishPoint = new Vector3(0,16.5f,60);
			InvokeRepeating("HelpPolice",30,100);
		}

		void HelpPolice(){
			StartCoroutine(ThrowHealthBars());		
			myAudio.Play();
		}
		
		IEnumerator ThrowHealthBars(){
			transform.position = initPoint;
			// Lerping from the current position with a growing t eases the motion; t gains 0.05
			// per second of game time, so each leg lasts about 20 seconds at any frame rate.
			for(float i = 0; i< 1; i+=Time.deltaTime*0.05f){
				transform.position = Vector3.Lerp(transform.position, throwPoint, i);
				yield return null;
			}
			// The integer overload of Range excludes its maximum, so X is a whole number from -4
			// to 3.
			float Xpos = Random.Range(-4,4);
			Instantiate(prefabHealth,new Vector3(Xpos,0,200),prefabHealth.transform.rotation);
			myAudio.Stop();
			for(float i = 0; i< 1; i+=Time.deltaTime*0.05f){
				transform.position = Vector3.Lerp(transform.position, vanishPoint, i);
				yield return null;
			}
		}
}
