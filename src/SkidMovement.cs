/*
 * Each frame the brake is held while doubled speed exceeds 50, a skid mark copy is placed at this
 * object's position and rotation.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;


public class SkidMovement : MonoBehaviour {
	public GameObject SkidMarks;
	InfRacer_GameManager gameManager;
	InfRacer_Car4W playerVehScrpt;


	// Use this for initialization
	void Start () {
		gameManager = GameObject.FindGameObjectWithTag ("GameM").GetComponent<InfRacer_GameManager> ();
		playerVehScrpt = GameObject.FindGameObjectWithTag ("Player").GetComponent<InfRacer_Car4W> ();
	}
	
	// Update is called once per frame
	void Update () {
		// At a speed of 30, 30*2 = 60 > 50, so marks spawn; 25 or less spawns none.
		if(InputControlButton.isBrakePressed && gameManager.curSpeed*2>50){
			Instantiate(SkidMarks,transform.position,transform.rotation);
		}
			
	}
}
