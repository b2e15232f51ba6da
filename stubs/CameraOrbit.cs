// Stand-in for the garage's orbit camera (bl_CameraOrbit): keeps the target it is given; nothing
// is drawn, so it does not move the camera.
using System;
using UnityEngine;

public class bl_CameraOrbit : MonoBehaviour
{
	public Transform Target;
}
