/*
 * Each frame, turns this object to face the object tagged destination, turning around the vertical
 * axis only; FindTarget repeats the lookup.
 */
using UnityEngine;

public class CarNaviArrowPointer : MonoBehaviour {
	
	private GameObject target;

	void Start () {
		target = GameObject.FindGameObjectWithTag("destination");
	}
	
	void Update () {
		if (target)
		{
			Vector3 targetPos = (target.transform.position - transform.position);
			// Setting y to zero keeps the arrow level.
			Quaternion _lookRotation = Quaternion.LookRotation(new Vector3(targetPos.x, 0f, targetPos.z));
			
			transform.rotation = _lookRotation;
		}
	}

	public void FindTarget () {
		target = GameObject.FindGameObjectWithTag("destination");
	}

}
