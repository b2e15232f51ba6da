/*
 * Start is empty, so this component does nothing at runtime.
 */
using UnityEngine;

public class GPGS_Init : MonoBehaviour {

	void Start () {
	}

}
