/*
 * Scrolls a UI element upward at 150 units per second and jumps it back to initYPos once its local
 * y passes endYPos.
 */
using UnityEngine;

public class CreditsLoop : MonoBehaviour 
{
	private Vector3 initPos;

	public float initYPos = -200;
	public float endYPos = 1100;
	private float speed = 150f;

	// Use this for initialization
	void Start () 
	{
		initPos = new Vector3(0, initYPos, 0);
		gameObject.GetComponent<RectTransform>().localPosition = initPos;
	}

	/// <summary>
	/// OnEnable runs before Start on first activation, when initPos is still zero; later re-enables
	/// restart the scroll from initYPos.
	/// </summary>
	void OnEnable()
	{
		gameObject.GetComponent<RectTransform>().localPosition = initPos;
	}

	void FixedUpdate () 
	{
		if(gameObject.GetComponent<RectTransform>().localPosition.y > endYPos)
		{
			gameObject.GetComponent<RectTransform>().localPosition = initPos;
		}
		gameObject.GetComponent<RectTransform>().Translate(Vector3.up*Time.fixedDeltaTime*speed);
	}
}
