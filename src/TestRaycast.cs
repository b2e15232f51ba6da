/*
 * Casts a ray from the camera through the screen centre, up to 2000 units. It draws a debug line
 * to the first hit and logs the hit object's name.
 */
using UnityEngine;

public class TestRayCast : MonoBehaviour
{
	public Camera cam;
	void Start () {
	}

	public void ShootAtTarget(){
		Ray ray = cam.ScreenPointToRay(new Vector2(Screen.width/2, Screen.height/2));
		RaycastHit hit;

		if (Physics.Raycast (ray, out hit, 2000)) {
			Debug.DrawLine (ray.origin, hit.point);
			print(hit.transform.name);
		}
	}
}
