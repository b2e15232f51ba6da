/*
 * Calls OnTunnelEnter on the GameSimulationManager of the SimulM-tagged object when a collider
 * whose parent is tagged Player enters; colliders without a parent are ignored.
 */
using UnityEngine;

public class TunnelEntryTrigger : MonoBehaviour
{
		GameObject gameSimul;

		void Start(){
			gameSimul = GameObject.FindGameObjectWithTag("SimulM");
		}

		void OnTriggerEnter(Collider col){
			if (col.transform.parent && col.transform.parent.CompareTag ("Player")) {
				gameSimul.GetComponent<GameSimulationManager>().OnTunnelEnter();
			}
		}
}
