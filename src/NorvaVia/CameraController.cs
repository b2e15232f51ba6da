using UnityEngine;

namespace NorvaVia {

	/// <summary>
	/// Turns this object (the camera) by the touch pad's drag once FPS mode is started.
	/// </summary>
	public class CameraController : MonoBehaviour {
		private const float MAX_PITCH = 80.0f;

		[SerializeField] private TouchPad touchPad;
		[SerializeField] private float sensitivity = 0.2f;

		private bool fps = false;
		private float yaw;
		private float pitch;

		/// <summary>
		/// Starts turning the camera by the touch pad from its current orientation
		/// </summary>
		public void StartFPS() {
			Vector3 angles = transform.eulerAngles;
			yaw = angles.y;
			// Euler angles come in 0 to 360; 350 is a pitch of -10.
			pitch = angles.x > 180.0f ? angles.x - 360.0f : angles.x;
			fps = true;
		}

		private void Update() {
			if(!fps) return;

			Vector2 delta = touchPad.GetDelta();
			touchPad.ConsumeDelta();

			// Dragging right turns right; dragging up looks up.
			yaw += delta.x * sensitivity;
			pitch = Mathf.Clamp(pitch - delta.y * sensitivity, -MAX_PITCH, MAX_PITCH);
			transform.rotation = Quaternion.Euler(pitch, yaw, 0.0f);
		}
	}
}
