/*
 * A chase camera that, on each late update, eases its yaw toward the target's yaw. It sits
 * distance units behind the target along that yaw at a fixed world height and looks at the target.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {
	
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float xRotation = 20.0f;
	
	public void SetDist () {
		distance = 1f;
	}

	void LateUpdate () {	
		if (!target)
		return;
		
		var wantedRotationAngle = target.eulerAngles.y;
		var currentRotationAngle = transform.eulerAngles.y;
		// With rotationDamping 3 at 60 frames per second, each frame closes about 2.5 percent of
		// the remaining angle.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle,wantedRotationAngle,rotationDamping * Time.smoothDeltaTime * 0.5f);
		var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;		
		// Height is an absolute world y value, not an offset from the target.
		transform.position = new Vector3(transform.position.x,height,transform.position.z);		
		transform.LookAt (target);		  
	}
}
