/*
 * Holds a message string on an object, empty unless set in the inspector.
 */
using UnityEngine;

public class DestinationInfo : MonoBehaviour {

	public string msg = string.Empty;
}
