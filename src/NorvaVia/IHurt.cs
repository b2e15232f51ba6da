using UnityEngine;

namespace NorvaVia {

	/// <summary>
	/// Anything a gun's ray can damage.
	/// </summary>
	public interface IHurt {
		void CauseHurt(float damage, Vector3 point);
	}
}
