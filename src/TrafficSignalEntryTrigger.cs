/*
 * When a collider tagged Player enters, tells the assigned PlatformChunk to change its signal.
 */
using UnityEngine;

public class TrafficSignalEntryTrigger : MonoBehaviour
{
		public PlatformChunk SignalChunk;

		void OnTriggerEnter(Collider col){
			if (col.transform.CompareTag ("Player")) {
				SignalChunk.ChangeSignal();
			}
		}
}
