/*
 * Scrolls a road segment backward in FixedUpdate once the shared isReady flag is set, and asks
 * PlatformManager to reposition it after it passes -chunkLength. In Endless, TimerMode and
 * FreeRide the optional signal is hidden. In other challenge types the signal is shown, its entry
 * and exit triggers turn on after 2 seconds, and each reset picks red or green. ChangeSignal
 * starts a 5-second toggle, and StopSignalCoroutine cancels it and records a violation if the
 * light is red.
 */
using UnityEngine;
using System.Collections;

public class PlatformChunk : MonoBehaviour {

	public static float speed;
	public static bool isReady;
	
	/// <summary>
	/// Length of one segment along z. The manager spaces chunks by this value, and FixedUpdate
	/// recycles a chunk at its negative.
	/// </summary>
	public static float chunkLength=436;

	private InfRacer_GameManager gameManager;

	public bool isSignalAvailable;
	public GameObject Signal;
	public Material matSignal;
	public Texture signalRed;
	public Texture signalGreen;
	private bool isSignalRed;
	private GameObject playerVeh;
	/// <summary>
	/// Holds the SignalOnOff enumerator that ChangeSignal started, so StopSignalCoroutine can stop
	/// that same run.
	/// </summary>
	private IEnumerator couroutine;
	private bool isSignal;

	public GameObject EntryTrigger;
	public GameObject ExitTrigger;

	public GameObject[] EnableObjs;
	
	void Start () {
		gameManager = GameObject.FindGameObjectWithTag ("GameM").GetComponent<InfRacer_GameManager> ();

		if (gameManager.challengeType == InfRacer_GameManager.InfiniteRacer_ChallengeType.Endless 
		    || gameManager.challengeType == InfRacer_GameManager.InfiniteRacer_ChallengeType.TimerMode
		    || gameManager.challengeType == InfRacer_GameManager.InfiniteRacer_ChallengeType.FreeRide) {
			if(isSignalAvailable)
			{
				Signal.SetActive(false);
				matSignal.mainTexture=signalGreen;
				isSignal=false;
			}
		} else {
			if(isSignalAvailable)
			{
				// Triggers stay off for the first 2 seconds and are turned back on by
				// EnableAfterDelay.
				EntryTrigger.SetActive(false);
				ExitTrigger.SetActive(false);
				StartCoroutine(EnableAfterDelay());
				Signal.SetActive(true);
				isSignal=true;
			}
		}

		if (EnableObjs.Length > 0) {
			StartCoroutine(EnableObjects());
		}

		ResetSignal ();

		// Gives couroutine a value before any ChangeSignal call. It is not started here.
		couroutine = SignalOnOff ();
	}

	void FixedUpdate () {
		if (isReady) {
			transform.Translate (-Vector3.forward * gameManager.speed * gameManager.playerBoostSpeed * Time.fixedDeltaTime * gameManager.accelFactor);
		}

		// Checked every fixed step, even before isReady. For example, with four chunks the
		// recycled one is moved to z = 3*436 = 1308.
		if (transform.position.z <= -chunkLength) {
			PlatformManager.instance.RePosition (transform);
		}
	}

	IEnumerator EnableObjects()
	{
		// Objects in EnableObjs appear 4 seconds after the chunk starts.
		yield return new WaitForSeconds (4);
		for (int a=0; a<EnableObjs.Length; a++) {
			EnableObjs[a].SetActive(true);
		}
	}

	IEnumerator SignalOnOff()
	{
		yield return new WaitForSeconds(5);
		// An enabled collider means red. After 5 seconds the light flips to green and shows the go
		// popup, or flips to red, and the panel is hidden in both cases.
		if (Signal.GetComponent<BoxCollider> ().enabled) {
			Signal.GetComponent<BoxCollider> ().enabled = false;
			matSignal.mainTexture=signalGreen;
			isSignalRed=false;
			gameManager.ShowTrafficGreen();
			gameManager.ShowGoPopup();
		} else {
			Signal.GetComponent<BoxCollider> ().enabled = true;
			matSignal.mainTexture=signalRed;
			isSignalRed=true;
			gameManager.ShowTrafficRed();
		}
		gameManager.HideTrafficPanel ();
	}

	public void ChangeSignal()
	{
		// Does nothing on chunks without an active signal.
		if (!isSignal) {
			return;
		}
		gameManager.ShowTrafficPanel ();
		couroutine = SignalOnOff ();
		StartCoroutine (couroutine);
	}

	public void StopSignalCoroutine()
	{
		if (!isSignal) {
			return;
		}
		StopCoroutine (couroutine);
		gameManager.HideTrafficPanel ();
		if (isSignalRed) {
			gameManager.UpdateTrafficViolation();
		}
	}

	public void ResetObjs()
	{
		for (int a=0; a<EnableObjs.Length; a++) {
			// Every EnableObjs entry needs a RoadAnimal component.
			EnableObjs[a].GetComponent<RoadAnimal>().ResetPos();
		}
	}

	IEnumerator EnableAfterDelay(){
		yield return new WaitForSeconds(2f);
		EntryTrigger.SetActive(true);
		ExitTrigger.SetActive(true);
	}

	public void ResetSignal()
	{
		if (isSignalAvailable) {
			if (gameManager.challengeType == InfRacer_GameManager.InfiniteRacer_ChallengeType.Endless
				|| gameManager.challengeType == InfRacer_GameManager.InfiniteRacer_ChallengeType.TimerMode 
			    || gameManager.challengeType == InfRacer_GameManager.InfiniteRacer_ChallengeType.FreeRide) {
				if(isSignalAvailable)
				{
					Signal.SetActive(false);
					matSignal.mainTexture=signalGreen;
					isSignal=false;
				}
			} else {
				// Random.Range(0,10) < 3 gives green 30% of the time and red otherwise. The
				// collider blocks traffic only when red.
				if(Random.Range(0,10)<3)
				{
					Signal.GetComponent<BoxCollider> ().enabled = false;
					matSignal.mainTexture=signalGreen;
					gameManager.ShowTrafficGreen();
					isSignalRed=false;
				}else
				{
					Signal.GetComponent<BoxCollider> ().enabled = true;
					matSignal.mainTexture=signalRed;
					gameManager.ShowTrafficRed();
					isSignalRed=true;
				}
			}
		}
	}
}
