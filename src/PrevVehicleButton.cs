/*
 * On click, plays the button effect when a vfx-tagged object exists, then asks the GarageManager
 * on the GarageM-tagged object to load the previous vehicle.
 */
using UnityEngine;

public class PrevVehicleButton : MonoBehaviour {
		GameObject garageManager;
		GameObject vfxObj;

		void Awake(){
			vfxObj = GameObject.FindGameObjectWithTag("vfx");
		}

		void Start(){
			garageManager = GameObject.FindGameObjectWithTag("GarageM");
		}

		void OnClick(){
			if(vfxObj){
				VFXManager.instance.PlayButton();
			}				
			garageManager.GetComponent<GarageManager>().LoadPrevVeh();
		}
}
