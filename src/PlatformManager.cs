/*
 * Builds and recycles the scrolling road. LoadEnvi loads an environment's chunk prefabs and spawns
 * minNoOfPlatform of them end to end, then sets PlatformChunk.isReady so they start moving. Each
 * chunk that falls behind comes back through RePosition to the far end, where it is either moved
 * and reset or replaced. FillGap then aligns two chunks. Meanwhile a coroutine periodically sways
 * the CurvedWorld bend left or right.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VacuumShaders.CurvedWorld;

public class PlatformManager : MonoBehaviour {

	public int minNoOfPlatform=4;
	/// <summary>
	/// Assigned in Awake, so it exists before any chunk's FixedUpdate calls RePosition.
	/// </summary>
	public static PlatformManager instance;
	public Vector3 startPos;
	public GameObject[] platform;
	/// <summary>
	/// Holds only the chunks spawned in GenerateInitialPlatforms. Instances created in RePosition
	/// are not added.
	/// </summary>
	public System.Collections.ArrayList platformArrayList;
	private int Count;
	private int zoneId;
	private int prevZoneId;

	public bool isRandomGen;

	private Vector3 newBend;
	private Vector3 prevBend;

	void Awake () {
		instance = this;
		newBend = new Vector3 (1, 1, 1);
		prevBend = new Vector3 (0, 0, 0);
	}

	void Start () {
		platformArrayList = new System.Collections.ArrayList ();

		prevZoneId = zoneId;

		GetComponent<CurvedWorld_Controller> ().SetBend (prevBend);

		StartCoroutine (SetRandomBend ());
	}

	/// <summary>
	/// Every 5 seconds, with even odds, ramps bend x out to prevBend.x plus or minus 0.75 and back.
	/// t rises by 0.5 per second to 3, so each half takes about 6 seconds. The loop condition is
	/// checked only between sways.
	/// </summary>
	IEnumerator SetRandomBend()
	{
		while (!InfRacer_GameManager.isContinuePanelOn) {
			yield return new WaitForSeconds (5f);

			if (Random.Range (0, 10) < 5) {
				for (float t=0;t<3;t+=Time.deltaTime*0.5f) {
					newBend = new Vector3 (prevBend.x + t/4, prevBend.y, prevBend.z);
					GetComponent<CurvedWorld_Controller> ().SetBend (newBend);
					yield return null;
				}
				
				for (float t=3;t>0;t-=Time.deltaTime*0.5f) {
					newBend = new Vector3 (prevBend.x + t/4, prevBend.y, prevBend.z);
					GetComponent<CurvedWorld_Controller> ().SetBend (newBend);
					yield return null;
				}
			} else {
				for (float t=0;t<3;t+=Time.deltaTime*0.5f) {
					newBend = new Vector3 (prevBend.x - t/4, prevBend.y, prevBend.z);
					GetComponent<CurvedWorld_Controller> ().SetBend (newBend);
					yield return null;
				}
				
				for (float t=3;t>0;t-=Time.deltaTime*0.5f) {
					newBend = new Vector3 (prevBend.x - t/4, prevBend.y, prevBend.z);
					GetComponent<CurvedWorld_Controller> ().SetBend (newBend);
					yield return null;
				}
			}
		}
	}

	public void LoadEnvi(int enviId)
	{
		// Loads every prefab under the Resources path MyEnvi plus the id, for example MyEnvi3.
		// Falls back to MyEnvi1 when that path yields none.
		platform = Resources.LoadAll<GameObject>("MyEnvi"+enviId);
		if (platform.Length <= 0) {
			platform = Resources.LoadAll<GameObject>("MyEnvi1");
		}

		if (isRandomGen) {
			// In random mode the zone advances every 20 seconds and wraps to 0 after the last
			// prefab.
			InvokeRepeating ("ChangeZones", 20f, 20f);
		}

		StartCoroutine (GenerateInitialPlatforms ());
	}

	void ChangeZones(){
		prevZoneId = zoneId;
		zoneId++;
		if (zoneId > platform.Length - 1) {
			zoneId=0;
		}
	}

	/// <summary>
	/// Spawns chunks at z = i*436, giving 0, 436, 872 and 1308 for four. Sequential mode takes the
	/// next prefab each time, while random mode repeats the current zone. isReady is set only after
	/// all chunks are placed, so nothing scrolls early.
	/// </summary>
	IEnumerator GenerateInitialPlatforms()
	{
		yield return new WaitForSeconds(1);
		for (int i=0; i<minNoOfPlatform; i++) 
		{
			if (zoneId >= platform.Length) {
				zoneId=0;
			}
			GameObject temp=(GameObject)Instantiate(platform[zoneId],new Vector3(0,0,(i*PlatformChunk.chunkLength)),Quaternion.identity);
			platformArrayList.Add(temp);
			if (!isRandomGen) {
				zoneId++;
			}
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.5f);
		StartCoroutine (FillGap ());

		PlatformChunk.isReady = true;
	}

	/// <summary>
	/// Snaps the first "envi"-tagged chunk to exactly one chunkLength before or after the second. t
	/// rises 30 per second up to 0.5, so this runs for only a frame or two. It needs at least two
	/// tagged chunks and depends on the order the search returns them.
	/// </summary>
	IEnumerator FillGap()
	{
		yield return new WaitForSeconds(0.5f);
		GameObject[] chunks = GameObject.FindGameObjectsWithTag ("envi");
		for (float t=0; t<0.5f; t+=Time.deltaTime*30) {
			if (chunks [0].transform.position.z < chunks [1].transform.position.z) {
				chunks [0].transform.position = chunks [1].transform.position - new Vector3(0,0,PlatformChunk.chunkLength);
			} else {
				chunks [0].transform.position = chunks [1].transform.position + new Vector3(0,0,PlatformChunk.chunkLength);
			}
			yield return null;
		}
	}

	/// <summary>
	/// Moves a chunk that has passed -chunkLength to z = (minNoOfPlatform-1)*chunkLength. In random
	/// mode the chunk is reused and reset until the first ChangeZones call. After that zoneId and
	/// prevZoneId differ unless there is a single prefab, so each chunk is replaced with the
	/// current zone's prefab. Sequential mode always replaces the chunk, cycling prefabs in order.
	/// </summary>
	internal void RePosition(Transform temp)
	{
		if (isRandomGen) {
			if (zoneId != prevZoneId) {
				Destroy (temp.gameObject);
				Instantiate (platform [zoneId], new Vector3 (0, 0, (minNoOfPlatform - 1) * PlatformChunk.chunkLength), Quaternion.identity);
			} else {
				temp.GetComponent<PlatformChunk> ().ResetSignal ();
				if(temp.GetComponent<PlatformChunk>().EnableObjs.Length>0){
					temp.GetComponent<PlatformChunk>().ResetObjs();
				}
				temp.position=new Vector3(0, 0, (minNoOfPlatform - 1) * PlatformChunk.chunkLength);
			}
		} else {
			if (zoneId >= platform.Length) {
				zoneId=0;
			}
			Destroy(temp.gameObject);
			Instantiate(platform[zoneId],new Vector3(0, 0, (minNoOfPlatform - 1) * PlatformChunk.chunkLength), Quaternion.identity);
			zoneId++;
		}
		StartCoroutine (FillGap ());
	}
}
