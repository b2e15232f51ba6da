/*
 * Drives an AI traffic vehicle relative to the player. Each frame a forward raycast slows it or
 * lets it recover speed, it may drift one lane when the player gets close, and it scrolls along z
 * with the world speed. A vehicle with a driver character can latch onto the player's left or
 * right attack point on trigger contact, follow it and deduct driver health in a loop until a
 * collision kills it. A van takes the middle point instead. Death frees the occupied side point
 * and runs a short dash before the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class InfRcaer_TrafficVeh : MonoBehaviour {
	private GameObject playerVeh;
	private float distBuffer = 20f;
	/// <summary>
	/// This is a fraction of world speed, not an absolute speed. It is picked in Start, lowered by
	/// DriveBasedOnTraffic and blended into the scroll term in Update.
	/// </summary>
	private float speed = 5f;
	public GameObject explosion;
	public GameObject fullBody;
	private bool isLaneSwitchable = true;
	private bool isDamaged;

	private InfRacer_GameManager gameManager;
	public bool isShootable;
	private float initXPos;
	public GameObject[] indicators;

	/// <summary>
	/// Lane-change progress per second. At 0.01, t in SwitchToTargetLane takes about 100 seconds to
	/// reach 1, but because each frame lerps from the current position, most of the move happens
	/// much sooner.
	/// </summary>
	private float switchSpeed = 0.01f;
	private GameObject bgmObj;
	private GameObject vfxObj;
	private int currentWeaponId;

	public GameObject matBody;
	public Material[] myMaterials;
	public GameObject sensorTransmitter;
	private float sensorLength = 120f;
	private float defSpeed;

	private float speedFactor = 0.5f;

	private bool isTwoWayMode;
	private bool isFreeRideMode;
	private bool isDamageReady;

	/// <summary>
	/// Sign of the world-speed term in Update. At -1 that term matches the backward scroll of the
	/// road chunks. SetDirection can change it.
	/// </summary>
	private int dir=-1;

	/// <summary>
	/// Lowered by DeductHealth. OnCollisionEnter sets it to zero for vehicles with a driver
	/// character.
	/// </summary>
	private float health=100;
	public GameObject driverChar;

	/// <summary>
	/// Records which player attack point this vehicle holds: "LT", "RT", "MT", or empty when none.
	/// </summary>
	private string attackPos = string.Empty;
	private bool isFollowModeOn;
	private Transform targetAttackPoint;
	private InfRacer_Car4W playerScript;
	private MyBikeRider myBikeRiderScript;
	[HideInInspector]
	public bool isDead;
	private bool isAlreadyDead;
	private bool isBikeDashAnim;
	private GameObject fireExplosion;
	public bool isVan;
	private bool isGivewayMode;

	void Start () {
		bgmObj = GameObject.FindGameObjectWithTag ("bgm");
		vfxObj = GameObject.FindGameObjectWithTag ("vfx");

		if (myMaterials.Length>0) {
			matBody.GetComponent<Renderer>().material=myMaterials[Random.Range(0,myMaterials.Length)];
		}

		playerVeh = GameObject.FindGameObjectWithTag ("Player");

		gameManager = GameObject.FindGameObjectWithTag ("GameM").GetComponent<InfRacer_GameManager> ();
		playerScript = playerVeh.GetComponent<InfRacer_Car4W> ();

		// defSpeed keeps this starting fraction as the ceiling that raycast recovery clamps back
		// to.
		speed = Random.Range (0.1f, 0.25f);
		defSpeed = speed;

		initXPos = transform.position.x;

		// Random.Range(0,10) returns 0 to 9, so only 8 and 9 pass, a 20% chance of a lane switch.
		// Two-way roads turn it off just below.
		if (Random.Range (0, 10) > 7) {
			isLaneSwitchable = true;
		} else {
			isLaneSwitchable=false;
		}

		if (gameManager.dirType == InfRacer_GameManager.InfiniteRacer_DirType.TwoWay) {
			isLaneSwitchable=false;
		}

		// If any indicators are assigned, at least two are required here.
		if (indicators.Length>0) {
			indicators[0].SetActive(false);
			indicators[1].SetActive(false);
		}

		if (gameManager.dirType == InfRacer_GameManager.InfiniteRacer_DirType.TwoWay) {
			isTwoWayMode=true;
		} else {
			isTwoWayMode=false;
		}

		if (gameManager.challengeType == InfRacer_GameManager.InfiniteRacer_ChallengeType.FreeRide) {
			isFreeRideMode=true;
		} else {
			isFreeRideMode=false;
		}

		if (driverChar) {
			myBikeRiderScript=driverChar.GetComponent<MyBikeRider>();
		}
	}

	void Update () {
		// Freezes the vehicle completely while the continue panel or pause panel is up or the time
		// scale is zero.
		if (InfRacer_GameManager.isContinuePanelOn || Time.timeScale==0 || gameManager.PanelPause.activeSelf) {
			return;
		}
		// Vans are exempt from both distance culls: more than 20 units behind the player, or more
		// than 180 units away.
		if (!isVan) {
			if (transform.position.z < playerVeh.transform.position.z - distBuffer) {
				Destroy (gameObject);
			}
		}

		if (!isVan) {
			if (Vector3.Distance (playerVeh.transform.position, transform.position) > 180f) {
				Destroy (gameObject);
			}
		}

		if (isDamageReady) {
			return;
		}

		// A vehicle that touched a van steers toward lane 0 at 5 units per second and skips all
		// other movement while this flag stays set.
		if (isGivewayMode) {
			isLaneSwitchable=false;
			isFollowModeOn=false;
			transform.position=Vector3.MoveTowards(transform.position,new Vector3(gameManager.LanePoints[0],transform.position.y,transform.position.z),Time.deltaTime*5);
			return;
		}

		// The raycast speed control stops once follow mode starts.
		if (!isFollowModeOn) {
			DriveBasedOnTraffic ();
		}


		// Within 100 units a van enters follow mode. It only tracks the player once OnTriggerEnter
		// has set targetAttackPoint; until then it falls through to plain scrolling.
		if (isVan) {
			if(Vector3.Distance(playerVeh.transform.position,transform.position)<100f)
			{
				isFollowModeOn=true;
			}
		}

		// Runs once, when the player's z passes 60 below this vehicle's z. For example, a vehicle
		// at z=100 switches lanes when the player passes z=40.
		if (isLaneSwitchable) {
			if(playerVeh.transform.position.z>transform.position.z-60f)
			{
				isLaneSwitchable=false;
				StartCoroutine(SwitchToTargetLane());
			}
		}

		// During the death dash the vehicle rushes at 30 units per second toward a point 10 units
		// behind its attack point, jittering its rotation.
		if (isBikeDashAnim && targetAttackPoint) {
			transform.position=Vector3.MoveTowards(transform.position,new Vector3(targetAttackPoint.position.x,transform.position.y,targetAttackPoint.position.z-10)
			                                       ,Time.deltaTime*30);
			transform.rotation=Quaternion.Euler(Random.rotation.x,Random.rotation.y,0);
		} else {
			if (isDead && !isAlreadyDead) {
				PerformDeath();
				isAlreadyDead=true;
			} else {
				// A side attacker holds 1.5 units left or right of the player's x at the attack
				// point's z. A van centers on x=0.
				if (isFollowModeOn && targetAttackPoint) {
					if (!isVan) {
						if (attackPos.Equals ("LT")) {
							transform.position = Vector3.MoveTowards (transform.position, new Vector3 (playerVeh.transform.position.x -1.5f, transform.position.y, targetAttackPoint.position.z), Time.deltaTime * 20);
						} else if (attackPos.Equals ("RT")) {
							transform.position = Vector3.MoveTowards (transform.position, new Vector3 (playerVeh.transform.position.x + 1.5f, transform.position.y, targetAttackPoint.position.z), Time.deltaTime * 20);
						}
					} else {
						transform.position = Vector3.MoveTowards (transform.position, new Vector3 (0, transform.position.y, targetAttackPoint.position.z), Time.deltaTime * 20);
					}
				} else {
					// Velocity is dir*W + (1-accelFactor)*W*speed, where W is world speed times
					// boost. With W=10, accelFactor=1 and dir=-1 it is -10, matching the road.
					// With accelFactor=0 and speed 0.2 it is +2, so the vehicle pulls ahead.
					transform.Translate (Vector3.forward * (dir * gameManager.speed * gameManager.playerBoostSpeed 
					                                        * gameManager.accelFactor + (1 - gameManager.accelFactor) * gameManager.speed * gameManager.playerBoostSpeed * speed) * Time.deltaTime);
				}
			}
		}
	}

	/// <summary>
	/// Waits one frame, then changes lane only if a 2.5-unit sphere overlaps at most three
	/// colliders. An edge lane always moves inward, and an inner lane picks either neighbour with
	/// even odds. This needs four LanePoints and an initXPos equal to one of them. If none matches,
	/// the target stays at x=0.
	/// </summary>
	IEnumerator SwitchToTargetLane()
	{
		yield return null;
		Collider[] hitColliders = Physics.OverlapSphere(transform.position,2.5f);
		if (hitColliders.Length<=3) {
			float targetXPos = 0;
			
			if (initXPos == gameManager.LanePoints[0]) {
				targetXPos = gameManager.LanePoints [1];
			} else if (initXPos == gameManager.LanePoints [1]) {
				if (Random.Range (0, 10) < 5) {
					targetXPos = gameManager.LanePoints [0];
				} else {
					targetXPos = gameManager.LanePoints [2];
				}
			} else if (initXPos == gameManager.LanePoints [2]) {
				if (Random.Range (0, 10) < 5) {
					targetXPos = gameManager.LanePoints [1];
				} else {
					targetXPos = gameManager.LanePoints [3];
				}
			} else if (initXPos == gameManager.LanePoints [3]) {
				targetXPos = gameManager.LanePoints [2];
			}
			
			float t = 0;
			// Each frame lerps from the current position by a growing t, so the approach speeds
			// up. The coroutine ends only when t reaches 1.
			while (t<1) {
				transform.position=Vector3.Lerp(transform.position
				                                ,new Vector3(targetXPos,transform.position.y,transform.position.z),t);
				yield return null;
				t+=Time.deltaTime*switchSpeed;
			}
		}
	}

	/// <summary>
	/// Awards 50 points, swaps the body for the explosion, then destroys the object after 0.3
	/// seconds.
	/// </summary>
	IEnumerator DestroyObjs(){
		gameManager.UpdateScore (50);
		fullBody.SetActive (false);
		explosion.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		StopAllCoroutines ();
		Destroy (gameObject);
	}

	/// <summary>
	/// Casts a 10-unit ray ahead from the sensor. A traffic vehicle in the way eases speed toward
	/// zero, and a signal stops it outright except on two-way roads. On a clear path speed regains
	/// 0.2 per second up to defSpeed, for example from 0 back to 0.25 in 1.25 seconds.
	/// </summary>
	void DriveBasedOnTraffic()
	{
		RaycastHit hit;
		hit=new RaycastHit();
		Vector3 sensorStartPos=sensorTransmitter.transform.position;

		if (Physics.Raycast (sensorStartPos, transform.forward, out hit, 10)) {
			if (hit.transform.tag == "traffic_veh") {
				speed=Mathf.Lerp(speed,0,Time.deltaTime*10);
			} else if(hit.transform.tag == "traffic_sig" && !isTwoWayMode)
			{
				speed=0;
			}
			Debug.DrawLine(sensorStartPos,hit.point,Color.white);
		}
		else
		{
			speed+=0.01f*Time.deltaTime*20;
			speed=Mathf.Clamp(speed,0,defSpeed);
		}
	}

	/// <summary>
	/// Only vehicles with a driver character die on contact with traffic or the player. The
	/// thief-kill count rises only when the player is within 2 units.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{
		if(col.transform.CompareTag("traffic_veh") || col.transform.CompareTag("Player"))
		{
			if(driverChar){
				health=0;
				if(Vector3.Distance(transform.position,playerVeh.transform.position) < 2f)
				{
					gameManager.UpdateThiefKills();
				}
				PerformDeath();
			}
		}
	}

	public void SetDirection(int di)
	{
		dir = di;
	}

	/// <summary>
	/// A driver vehicle at or right of the player's x takes RT, otherwise LT. It does so only if
	/// that point is free and no target vehicle exists. It then parents itself to the point,
	/// disables its sphere trigger so it cannot claim again, and starts the hit loop.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if(col.transform.CompareTag("Player") && driverChar)
		{
			if(transform.position.x >= playerVeh.transform.position.x)
			{
				if(playerScript.IsRightAttackPointFree() && !gameManager.isTargetVehicleInstantiated)
				{
					isFollowModeOn=true;
					GetComponent<SphereCollider>().enabled=false;
					targetAttackPoint=playerVeh.transform.FindChild("RT");
					transform.parent=targetAttackPoint;
					StartCoroutine(HitAnimLoop("RT"));
					attackPos="RT";
					playerScript.SetRightAttacker(gameObject);
					playerScript.SetRightAttackPointFree(false);
				}
			}
			else
			{
				if(playerScript.IsLeftAttackPointFree() && !gameManager.isTargetVehicleInstantiated)
				{
					isFollowModeOn=true;
					GetComponent<SphereCollider>().enabled=false;
					targetAttackPoint=playerVeh.transform.FindChild("LT");
					transform.parent=targetAttackPoint;
					StartCoroutine(HitAnimLoop("LT"));
					attackPos="LT";
					playerScript.SetLeftAttacker(gameObject);
					playerScript.SetLeftAttackPointFree(false);
				}
			}
		}else if(col.transform.CompareTag("Player") && isVan){
			// A van claims MT without parenting itself or starting a hit loop.
			if(playerScript.IsMiddleAttackPointFree())
			{
				isFollowModeOn=true;
				GetComponent<SphereCollider>().enabled=false;
				targetAttackPoint=playerVeh.transform.FindChild("MT");
				attackPos="MT";
				playerScript.SetMiddleAttacker(gameObject);
				playerScript.SetMiddleAttackPointFree(false);
			}
		}

		else if(col.transform.CompareTag("traffic_veh"))
		{
			// Traffic that touches a van gives way by moving to lane 0 in Update.
			if(col.GetComponent<InfRcaer_TrafficVeh>().isVan)
			{
				isGivewayMode=true;
			}
		}
	}

	public void DeductHealth(int val){health=health-val;	}
	public float GetHealth(){return health;}

	/// <summary>
	/// Every 1.5 seconds until death, deducts 0.05 driver health and plays a hit or a kick with
	/// even odds. A rider on the player's left plays the right-hand animations, and one on the
	/// right plays the left-hand ones.
	/// </summary>
	IEnumerator HitAnimLoop(string dir){
		while(!isDead){
			yield return new WaitForSeconds(1.5f);
			int rand=Random.Range(0,10);
			if(dir.Equals("LT")){
				gameManager.DeductDriverHealth(0.05f);
				if(rand<5){
					myBikeRiderScript.PlayRightHitAnim();
				}else{
					myBikeRiderScript.PlayRightKickAnim();
				}
			}else if(dir.Equals("RT")){
				gameManager.DeductDriverHealth(0.05f);
				if(rand<5){
					myBikeRiderScript.PlayLeftHitAnim();
				}else{
					myBikeRiderScript.PlayLeftKickAnim();
				}
			}
		}
	}

	/// <summary>
	/// Unparents the vehicle and sets both death flags so Update will not call this again. It
	/// releases the LT or RT point on the player's car so another vehicle can claim it.
	/// </summary>
	public void PerformDeath(){
		transform.parent = null;
		isDead = true;
		isAlreadyDead = true;
		if (attackPos.Equals ("RT")) {
			playerScript.SetRightAttackPointFree(true);
		} else if (attackPos.Equals ("LT")) {
			playerScript.SetLeftAttackPointFree(true);
		}
		StartCoroutine (DeathSequence ());
	}

	/// <summary>
	/// Plays the death animation for 0.2 seconds, then the Update dash runs for 1.5 seconds before
	/// destruction. This depends on myBikeRiderScript, which Start sets only when driverChar
	/// exists.
	/// </summary>
	IEnumerator DeathSequence(){
		myBikeRiderScript.PlayDeatheAnim ();
		yield return new WaitForSeconds (0.2f);
		isBikeDashAnim = true;
		yield return new WaitForSeconds (1.5f);
		Destroy (gameObject);
	}

	/// <summary>
	/// Clearing follow mode makes Update resume raycast driving and plain scrolling.
	/// </summary>
	public void ResetToNormalTrafficVeh(){
		isVan = false;
		isFollowModeOn = false;
	}
}
