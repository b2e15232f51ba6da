/*
 * When a collider tagged Player enters this exit trigger, tells the assigned PlatformChunk to stop
 * its signal coroutine.
 */
using UnityEngine;

public class TrafficSignalExitTrigger : MonoBehaviour
{
		public PlatformChunk SignalChunk;
		
		void OnTriggerEnter(Collider col){
			if (col.transform.CompareTag ("Player")) {
				SignalChunk.StopSignalCoroutine();
			}
		}
}
