/*
 * On click, asks the GarageManager found through the GarageM tag in Start to unlock the vehicle,
 * and does nothing when that object has no GarageManager.
 */
using UnityEngine;

public class UnlockVehYesButton : MonoBehaviour {
		private GarageManager garageMngr;

		void Start(){
				garageMngr = GameObject.FindGameObjectWithTag("GarageM").GetComponent<GarageManager>();
		}

		void OnClick(){
				if(garageMngr){
						garageMngr.UnlockVehicle();
				}
		}
				
}
