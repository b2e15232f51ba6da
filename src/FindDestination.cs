/*
 * Counts how long this object stays within 3.5 units of the destination. Once that time passes
 * three seconds, it reports result 1 to the simulation manager a single time.
 */
using UnityEngine;

public class FindDestination : MonoBehaviour {

	private GameObject desti;
	private float parkingTime;
	private GameSimulationManager simulManager;
	private bool isFound = false;
	private float coolDownTime = 3.0f;

	void Start () {
		isFound = false;
		desti = GameObject.FindGameObjectWithTag("destination");
		simulManager = GameObject.FindGameObjectWithTag("SimulM").GetComponent<GameSimulationManager>();
	}
	
	void Update () {
		if (!isFound) {
			CheckParkingAccuracyAndDirection();
		}
	}

	void CheckParkingAccuracyAndDirection () {
		if (Vector3.Distance(transform.position, desti.transform.position) < 3.5f)
		{
			parkingTime += Time.deltaTime;
			if (parkingTime > coolDownTime)
			{
				simulManager.ShowResult (1);
				isFound = true;
			}
		}
		else
		{
			// Leaving the radius resets the timer, so the three seconds must be unbroken; at 60
			// frames per second that is about 181 frames.
			parkingTime = 0f;
		}
	}

	float AngleDir () {
		float angleBetween = Mathf.Abs(Vector3.Angle(transform.forward, desti.transform.forward));
		if (angleBetween >= 0 && angleBetween < 3)
		{
			return 1;
		}
		else if (angleBetween > 160 && angleBetween < 180)
		{
			return -1;
		}
		return 0;
	}
}
