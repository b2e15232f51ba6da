/*
 * Keeps throwing barrel instances from this object's position and rotation toward Target.
 */
using UnityEngine;
using System.Collections;

public class TestRigidbody : MonoBehaviour
{

	public GameObject prefabBarrel;
	public GameObject Target;

	// Use this for initialization
	void Start ()
	{
	
		StartCoroutine (ThrowBarrel ());
	
	}

	/// <summary>
	/// Each loop waits 0.5 s, throws one barrel, then waits 4 s. So the first throw comes half a
	/// second after Start, and later throws come 4.5 s apart.
	/// </summary>
	public IEnumerator ThrowBarrel ()
	{
		while (true) {
			yield return new WaitForSeconds (0.5f);
			GameObject barrel = Instantiate (prefabBarrel, transform.position, transform.rotation) as GameObject;
			// The direction is normalized, so the force of 3000 does not depend on how far away
			// Target is.
			Vector3 shoot = (Target.transform.position - barrel.transform.position).normalized;
			barrel.GetComponent<Rigidbody> ().AddForce (shoot * 3000);
			yield return new WaitForSeconds (4);
		}

	}
}
