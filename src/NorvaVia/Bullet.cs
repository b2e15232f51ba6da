using UnityEngine;

namespace NorvaVia {

	/// <summary>
	/// A fired bullet: flies in a straight line to its target point and is destroyed on arrival.
	/// </summary>
	public class Bullet : MonoBehaviour {
		[SerializeField] private float speed = 200.0f;

		private Vector3 target;
		private bool flying = false;

		/// <summary>
		/// Sets the point the bullet flies to
		/// </summary>
		/// <param name="target">Target point.</param>
		public void SetTarget(Vector3 target) {
			this.target = target;
			flying = true;
		}

		private void Update() {
			if(!flying) return;

			Vector3 toTarget = target - transform.position;
			float step = speed * Time.deltaTime;

			// The last step lands exactly on the target instead of passing it.
			if(toTarget.magnitude <= step) {
				transform.position = target;
				flying = false;
				Destroy(gameObject);
				return;
			}

			transform.position = transform.position + toTarget.normalized * step;
		}
	}
}
