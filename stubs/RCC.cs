// Stand-in for Realistic Car Controller (RCC_CarControllerV3, RCC_Camera, RCC_Settings): a plain
// kinematic car. While isVehReady, held Up/Down arrows speed it up / brake it (speed in km/h,
// driven along `direction`: 1 forward, -1 reverse), Left/Right (and the tilt, when the settings
// ask for the accelerometer) turn it; it moves its own transform every frame. A kinematic Rigidbody
// holds it still, as physics would.
using System;
using UnityEngine;

public class RCC_Settings : SA.Common.Pattern.Singleton<RCC_Settings>
{
	public bool useAccelerometerForSteering;
	public bool useSteeringWheelForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
	const float MaxSpeed = 120f;		// km/h
	const float Acceleration = 25f;		// km/h per second, Up held
	const float Braking = 60f;			// km/h per second, Down held
	const float Rolling = 8f;			// km/h per second, no pedal
	const float TurnRate = 60f;			// degrees per second at full lock

	/// <summary>
	/// Whether the player's car takes input; shared by every car, as the scripts use it.
	/// </summary>
	public static bool isVehReady;

	/// <summary>
	/// 1 drives forward, -1 in reverse.
	/// </summary>
	public int direction = 1;

	/// <summary>
	/// km/h, never negative.
	/// </summary>
	public float speed;

	/// <summary>
	/// 0 while stopped, 1 while moving.
	/// </summary>
	public int currentGear;

	public bool headLightsOn;

	public void TurnOnHeadLights ()
	{
		headLightsOn = true;
	}

	public void TurnOffHeadLights ()
	{
		headLightsOn = false;
	}

	void Update ()
	{
		float dt = Time.deltaTime;
		Rigidbody body = GetComponent<Rigidbody> ();
		if (body != null && body.isKinematic) {
			speed = 0f;
			currentGear = 0;
			return;
		}

		if (isVehReady && Input.GetKey (KeyCode.UpArrow)) {
			speed = Mathf.Min (MaxSpeed, speed + Acceleration * dt);
		} else if (isVehReady && Input.GetKey (KeyCode.DownArrow)) {
			speed = Mathf.Max (0f, speed - Braking * dt);
		} else {
			speed = Mathf.Max (0f, speed - Rolling * dt);
		}

		if (isVehReady) {
			float steer = 0f;
			if (Input.GetKey (KeyCode.LeftArrow)) {
				steer -= 1f;
			}
			if (Input.GetKey (KeyCode.RightArrow)) {
				steer += 1f;
			}
			if (RCC_Settings.Instance.useAccelerometerForSteering) {
				steer += Input.acceleration.x;
			}
			steer = Mathf.Clamp (steer, -1f, 1f);
			if (steer != 0f) {
				transform.Rotate (0f, steer * TurnRate * dt, 0f);
			}
		}

		if (speed > 0f) {
			transform.position = transform.position + transform.forward * (direction * speed / 3.6f * dt);
		}
		currentGear = speed > 0f ? 1 : 0;
	}
}

/// <summary>
/// Follows playerCar from behind, `height` above it.
/// </summary>
public class RCC_Camera : MonoBehaviour
{
	const float Distance = 6f;

	public Transform playerCar;
	public float height = 2.5f;

	void LateUpdate ()
	{
		if (playerCar == null) {
			return;
		}
		transform.position = playerCar.position - playerCar.forward * Distance + Vector3.up * height;
		transform.LookAt (playerCar);
	}
}
