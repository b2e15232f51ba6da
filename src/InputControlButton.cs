/*
 * Turns a held UI button into per-frame game manager calls. Pointer down and pointer up set and
 * clear a pressing flag, and while it is set, Update calls the action matching inputT every frame.
 * The static pressed flags are shared by all buttons. Each button clears only its own flag when
 * not held, but every button sends the NOS, left and right release calls whenever those flags are
 * clear.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputControlButton : MonoBehaviour
		,IPointerDownHandler,IPointerUpHandler{
	public enum InputType
	{
		Accel,
		Brake,
		Left,
		Right,
		NOS
	}
	
	private bool pressing;
	private InfRacer_GameManager gameManager;
	public InputType inputT;
	public static bool isAccelPressed=false;
	public static bool isBrakePressed=false;
	public static bool isLeftPressed=false;
	public static bool isRightPressed=false;
	public static bool isNOSPressed=false;

	private bool isNOSAlreadyReleased;
	
	/// <summary>
	/// Each button's Start clears the shared flags, so they begin false whenever a scene with these
	/// buttons loads.
	/// </summary>
	void Start () {
		isAccelPressed = false;
		isBrakePressed = false;
		isLeftPressed = false;
		isRightPressed = false;
		isNOSPressed = false;

		gameManager = GameObject.FindGameObjectWithTag ("GameM").GetComponent<InfRacer_GameManager> ();
	}

	/// <summary>
	/// Ends a hold without a pointer-up event, which stops the per-frame OnInput calls.
	/// </summary>
	public void ResetPressingState()
	{
		pressing = false;
	}
	
	public void OnInput()
	{
		if (inputT == InputType.Accel) {
			gameManager.OnAccelApplied();
		} else if (inputT == InputType.Brake) {
			gameManager.OnBrakeApplied();
		} else if (inputT == InputType.Left) {
			gameManager.OnLeftControlPressed();
		} else if (inputT == InputType.Right) {
			gameManager.OnRightControlPressed();
		} else if (inputT == InputType.NOS) {
			gameManager.OnNOSApplied();
		}

	}

	public void OnPointerDown(PointerEventData eventData)
	{
		pressing = true;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		pressing = false;
	}

	void Update()
	{
		if (pressing) {
			OnInput ();
		} else {
			if (inputT == InputType.Accel) {
				isAccelPressed = false;
			} else if (inputT == InputType.Brake) {
				isBrakePressed = false;
			} else if (inputT == InputType.Left) {
				isLeftPressed = false;
			} else if (inputT == InputType.Right) {
				isRightPressed = false;
			} else if (inputT == InputType.NOS) {
				isNOSPressed=false;
			}
		}

		// These release calls go out every frame from every button while the flag is clear, not
		// once per release.
		if (!isNOSPressed) {
			gameManager.OnNOSReleased();
		}

		if (!isLeftPressed) {
			gameManager.OnLeftControlReleased();
		}

		if (!isRightPressed) {
			gameManager.OnRightControlReleased();
		}
	}
}
