using UnityEngine;

namespace NorvaVia {

	/// <summary>
	/// A shootable target: loses health on each hurt and is destroyed when it reaches 0.
	/// </summary>
	public class Target : MonoBehaviour, IHurt {
		public float health = 100.0f;

		/// <summary>
		/// Takes the damage from the health, destroying the target at 0
		/// </summary>
		/// <param name="damage">Damage.</param>
		/// <param name="point">Hit point.</param>
		public void CauseHurt(float damage, Vector3 point) {
			// Hits after the health is gone, before the destroy takes effect, are ignored.
			if(health <= 0) return;

			health -= damage;

			if(health <= 0) {
				health = 0;
				Destroy(gameObject);
			}
		}
	}
}
