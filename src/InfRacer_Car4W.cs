/*
 * Steers a car sideways between two limits and tilts its body, steering wheel and driver camera to
 * match. Speed, braking, boost and game-over handling go to the InfRacer_GameManager found by the
 * "GameM" tag. Start reads the control mode, lives and per-vehicle handling from saved prefs, and
 * Update then waits 2.5 seconds before acting on input. Tilt mode reads the accelerometer every
 * frame; touch mode calls MoveLeft or MoveRight, and the isMovingLeft/isMovingRight flags they set
 * drive ChangeCarRotation. Traffic collisions cost lives, and wall triggers push the car back and
 * brake it. A set of attack-point flags and attacker references is kept for enemy cars to claim.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class InfRacer_Car4W : MonoBehaviour {
	public bool isEnemy;
	/// <summary>
	/// sideTargetPoint is a half-width: both control modes keep transform x between
	/// -sideTargetPoint and +sideTargetPoint.
	/// </summary>
	public float sideSpeed = 5f, turnSpeed = 5f, maxTurnAngle = 10f, boostSpeed = 1.2f , sideTargetPoint;
	public int health = 3;

	[HideInInspector]
	public bool isMovingLeft, isMovingRight;
	private bool isSensorMoving;
   
	/// <summary>
	/// sideSpringFactor is the roll in degrees for touch steering: MoveRight aims the body's z
	/// angle at -4 and MoveLeft at +4.
	/// </summary>
	private float sideSpringFactor = -4f, sideSpringSpeed = 5f, AccelerometerUpdateInterval = 1.0f / 60.0f, 
			 LowPassKernelWidthInSeconds = 1.0f, LowPassFilterFactor = 0.08f;

	public float minEngineSoundPitch = 0.75f,  maxEngineSoundPitch = 1.75f;

	private Vector3 dir, lowPassValue = Vector3.zero;
	private float initZPos, accel;

	public GameObject FullBody, CarBody; //Core body that is hidden in Respawn effect
	public GameObject[] Weapons;
	public GameObject[] SrcPoints;
	public GameObject[] Heroes;
	private InfRacer_GameManager gameManager;
	bool isShooting;
	float defSpeed;
	public GameObject hitEffect, NOS;
	private GameObject bgmObj, vfxObj;

	MyVehicleProp myVehProp;

	AudioSource carAudio;

	private int playerControl = 1;

	public GameObject DriverCam;

	private float roundedAccelValue;

	//Changable handling by vehicle
	private float handlingFactor = 2f;
	private float baseAdditionalHandling = 0.1f;

	public GameObject LSkidEmitter, RSkidEmitter, LSparkEmitter, RSparkEmitter, CollisionSpark;
	private float myVehHandling;
	private int VehId;

	public GameObject BrakeLight;

	//Variables for EnemyRacer AI cars
	private bool isLeftAttackPointFree, isRightAttackPointFree, isMiddleAttackPointFree;
	public float lowestSpeedAtSteer = 45f,lowSpeedSteerAngle = 32f, highSpeedSteerAngle = 1f;
	private GameObject leftAttacker, rightAttacker, middleAttacker;
	//DriverCamInitialRotation
	Vector3 driverCamInitRot;

	public GameObject steerWheel;
	private float steerWheelRotateFactor = 1f;
	private Quaternion rot;
	 float oldAngle, newAngle, timer, angleChangeTimer, steerwheelOffset;
	public float steerWheelAngle;
	private bool isReadyToUseSensor;

	void Start () {
		bgmObj = GameObject.FindGameObjectWithTag ("bgm");
		vfxObj = GameObject.FindGameObjectWithTag ("vfx");

		myVehProp = gameObject.GetComponent<MyVehicleProp> ();


		playerControl = PlayerPrefs.GetInt (GameData.PREFS_PLAYER_CONTROL_INF, GameData.CONTROL_TILT_ID);

		VehId = GetComponent<MyVehicleProp> ().vehId;

		health = myVehProp.lives;
		
		//Loading Car Handlings
		float[] arrHandlings = PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_HANDLING);
		// VehId is 1-based, so vehicle 1 reads element 0; the saved array must hold at least VehId
		// entries.
		myVehHandling = arrHandlings [VehId-1];
		// For example, a handling value of 50 gives 2 + (50 / 10) * 0.1 = 2.5. This raises both
		// the touch steering speed and the tilt yaw.
		handlingFactor = handlingFactor + ((myVehHandling / 10f) * baseAdditionalHandling);

		initZPos = transform.position.z;
		gameManager = GameObject.FindGameObjectWithTag ("GameM").GetComponent<InfRacer_GameManager> ();
		for(int i=0; i<Heroes.Length; i++)
		{
			Heroes [i].SetActive (true);
		}
		// gameManager has to be found above before its speed can be captured here.
		defSpeed = gameManager.speed;
		// Seeds the low-pass filter with the current tilt, so the first filtered reading does not
		// start from zero.
		lowPassValue = Input.acceleration;

		if (LSkidEmitter) {
			LSkidEmitter.SetActive (true);
		}
		if(RSkidEmitter)
		{
			RSkidEmitter.SetActive (true);	
		}
		//Steerwheel
		rot = steerWheel.transform.rotation;

		//DriverCamerInitRot
		driverCamInitRot = DriverCam.transform.localEulerAngles;

		//Initializing Attack points of EnemyRacer's AI
		SetLeftAttackPointFree(true);
		SetRightAttackPointFree(true);
		SetMiddleAttackPointFree(true);

		// Until this coroutine sets isReadyToUseSensor, Update returns at once.
		StartCoroutine(AllowSensorValuesAfterDelay());
	}

	IEnumerator AllowSensorValuesAfterDelay()
	{
		yield return new WaitForSeconds (2.5f);
		isReadyToUseSensor = true;
	}

	void Update () {
		// Skips all steering while paused (time scale 0), while the continue panel is up, or
		// before the start delay has passed.
		if (Time.timeScale == 0f || InfRacer_GameManager.isContinuePanelOn || !isReadyToUseSensor)
			return;

		if (playerControl == GameData.CONTROL_TILT_ID)
		{
			dir.x = Input.acceleration.x;

			// Only x is ever set, so normalizing here clamps the tilt reading to the range -1 to
			// 1.
			if (dir.sqrMagnitude > 1)
				dir.Normalize();

			// For example, tilt 0.5, sideSpeed 5, accelFactor 1 and a 0.016 s frame give 0.5 *
			// 0.016 * 5 * 4 * 2 = 0.32 units of sideways movement this frame.
			dir *= Time.deltaTime * sideSpeed * 4 * (gameManager.accelFactor * 2); 
		
			if (gameManager.curSpeed > 0) {
				transform.Translate (dir.x, 0, 0);
			}
			// At either limit the car is snapped back onto the limit, and the body eases back to
			// an unrotated world orientation.
			if (transform.position.x >= sideTargetPoint) {
				transform.position = new Vector3 (sideTargetPoint, transform.position.y, transform.position.z);
				CarBody.transform.rotation = Quaternion.Slerp (CarBody.transform.rotation, Quaternion.Euler (0f, 0f, 0f), Time.deltaTime * turnSpeed);
			} else if (transform.position.x <= -sideTargetPoint) {
				transform.position = new Vector3 (-sideTargetPoint, transform.position.y, transform.position.z);
				CarBody.transform.rotation = Quaternion.Slerp (CarBody.transform.rotation, Quaternion.Euler (0f, 0f, 0f), Time.deltaTime * turnSpeed);
			} else {
				// For example, handlingFactor 2.5, maxTurnAngle 10 and tilt 0.5 give 12.5, which
				// is clamped to a 2.5 degree yaw; the roll is -5 * 10 * 0.5 = -25 degrees.
				float clampAccel = Mathf.Clamp (handlingFactor * maxTurnAngle * Input.acceleration.x, -2.5f, 2.5f);
				CarBody.transform.localRotation = Quaternion.Slerp (CarBody.transform.localRotation, Quaternion.Euler (CarBody.transform.localEulerAngles.x, clampAccel, (-5f * maxTurnAngle * Input.acceleration.x)), Time.deltaTime * sideSpringSpeed);
				steerWheel.transform.localRotation = Quaternion.Slerp (steerWheel.transform.localRotation, Quaternion.Euler (0f, 10f * maxTurnAngle * Input.acceleration.x, 0f), Time.deltaTime * 10f);
				DriverCam.transform.localRotation = Quaternion.Slerp (DriverCam.transform.localRotation, Quaternion.Euler (driverCamInitRot.x, 0f, -5f * maxTurnAngle * Input.acceleration.x), Time.deltaTime * 12f);
			}
		}
		else if (playerControl ==  GameData.CONTROL_TOUCH_ID) //Control with onscreen buttons
		{
			if (InputControlButton.isLeftPressed) 
			{
				MoveLeft();			
			}
			else if(InputControlButton.isRightPressed)
			{
				MoveRight ();
			}
			else
			{
				// With no button held, the body's roll eases back to 0 and both flags clear, so
				// ChangeCarRotation straightens the car.
				CarBody.transform.localRotation = Quaternion.Slerp (CarBody.transform.localRotation, Quaternion.Euler (CarBody.transform.localEulerAngles.x, CarBody.transform.localEulerAngles.y, 0f), Time.deltaTime * sideSpringSpeed);
				isMovingLeft = false;
				isMovingRight = false;
           	
			}

			// Yaw follows the move flags only above a speed of 1.
			if (gameManager.curSpeed > 1) {
				ChangeCarRotation ();
			}
		}
	}
	public void ApplyNOS()
	{
		gameManager.boostSpeed = boostSpeed;
		gameManager.TurnONNOSEffect ();
	}
	public void StopNOS()
	{
		gameManager.boostSpeed = 1f;
		gameManager.TurnOffNOSEffect ();
	}

	public void MoveRight()
	{
		// Because the test uses <=, the flag stays set at the limit while MoveTowards leaves the
		// position unchanged. MoveTowards never overshoots sideTargetPoint.
		if(transform.position.x <= sideTargetPoint)
		{
			CarBody.transform.localRotation = Quaternion.Slerp (CarBody.transform.localRotation, Quaternion.Euler(CarBody.transform.localEulerAngles.x, CarBody.transform.localEulerAngles.y, sideSpringFactor), Time.deltaTime * sideSpringSpeed);
			isMovingLeft = false;
			isMovingRight = true;
			// The step per frame is sideSpeed * deltaTime * accelFactor * handlingFactor.
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(sideTargetPoint, transform.position.y, transform.position.z), sideSpeed * Time.deltaTime * (gameManager.accelFactor * handlingFactor));
		}
		else
		{
			isMovingLeft = false;
			isMovingRight = false;
		}
	}
	public void MoveLeft()
	{
		if(transform.position.x >= -sideTargetPoint)
		{
			CarBody.transform.localRotation = Quaternion.Slerp (CarBody.transform.localRotation, Quaternion.Euler(CarBody.transform.localEulerAngles.x, CarBody.transform.localEulerAngles.y, -sideSpringFactor), Time.deltaTime * sideSpringSpeed);
			isMovingLeft = true;
			isMovingRight = false;
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(-sideTargetPoint, transform.position.y, transform.position.z), sideSpeed * Time.deltaTime * (gameManager.accelFactor * handlingFactor));
		}
		else
		{
			isMovingLeft = false;
			isMovingRight = false;
		}
	}
    	
	/// <summary>
	/// Yaws the whole car toward -maxTurnAngle or +maxTurnAngle while a move flag is set, and
	/// otherwise back to straight. Each frame it covers a fraction of 2 * deltaTime of the
	/// remaining turn.
	/// </summary>
	private void ChangeCarRotation()
    	{
        	if (isMovingLeft)
        	{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler (0f, -maxTurnAngle, 0f), Time.deltaTime * 2f);
        	}
        	else if (isMovingRight)
        	{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler (0f, maxTurnAngle, 0f), Time.deltaTime * 2f);
        	}
        	else
        	{
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0f, 0f, 0f), Time.deltaTime * 2f);
        	}
  	}

	/// <summary>
	/// Follows the same pattern as ChangeCarRotation, but rolls only CarBody, to -8 or +8 degrees
	/// in world space.
	/// </summary>
	private void ChangeCarZRotation()
	{
		if (isMovingLeft)
		{
			CarBody.transform.rotation = Quaternion.Slerp(CarBody.transform.rotation, Quaternion.Euler (0f, 0f, -8f), Time.deltaTime * 2f);
		}
		else if (isMovingRight)
		{
			CarBody.transform.rotation = Quaternion.Slerp(CarBody.transform.rotation, Quaternion.Euler (0f, 0f, 8f), Time.deltaTime * 2f);
		}
		else
		{
			CarBody.transform.rotation = Quaternion.Lerp(CarBody.transform.rotation, Quaternion.Euler(0f, 0f, 0f), Time.deltaTime * 2f);
		}
	}    
	void OnCollisionEnter(Collision col)
	{
		foreach (ContactPoint contact in col.contacts) {
			// Spawns one spark per contact point, each placed at the first contact. Parenting the
			// spark to the car keeps it moving with the car.
			GameObject spark = Instantiate (CollisionSpark,col.contacts [0].point, CollisionSpark.transform.rotation) as GameObject;
			spark.transform.parent = this.transform;
		}
		// Vans and objects not tagged as traffic cost no life.
		if ((col.transform.CompareTag ("traffic_veh")) && col.gameObject.GetComponent<InfRcaer_TrafficVeh>().isVan==false) 
		{
			health = health - 1;	
			// Only the hit that takes health to exactly 0 ends the run, or in FreeRide shows an ad
			// and respawns. Any other hit slows the game to accelFactor 0.1 and flashes the car;
			// this includes later FreeRide hits that take health below 0.
			if (health == 0)
			{
				if (gameManager.challengeType == InfRacer_GameManager.InfiniteRacer_ChallengeType.FreeRide) {
					gameManager.FreeRideRandomAd ();
					gameManager.accelFactor = 0.1f;
					StartCoroutine (ReSpawnEffect ());
				} else {
					gameManager.GameOver ();
				}

			}
			else
			{
				gameManager.accelFactor = 0.1f;
				StartCoroutine (ReSpawnEffect ());
			}
		}
	}
	void OnTriggerStay(Collider col)
	{
		// While the car is inside a "left" wall trigger, it is pushed 0.1 units right on each
		// physics step and braked, with sparks on that side. "right" works the same way in the
		// other direction.
		if (col.transform.CompareTag ("left")) {
			gameManager.OnBrakeApplied ();
			this.transform.position = new Vector3 (this.transform.position.x + 0.1f, this.transform.position.y, this.transform.position.z);
			LSparkEmitter.SetActive (true);
		}
		else if (col.transform.CompareTag ("right")) {
			gameManager.OnBrakeApplied ();
			this.transform.position = new Vector3 (this.transform.position.x - 0.1f, this.transform.position.y, this.transform.position.z);
			RSparkEmitter.SetActive (true);
		}
		else
		{
			// Staying in any other trigger releases the brake and hides both spark emitters.
			gameManager.OnBrakeReleased();
			LSparkEmitter.SetActive (false);
			RSparkEmitter.SetActive (false);
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.transform.CompareTag ("left")) {
			gameManager.OnBrakeReleased();
			LSparkEmitter.SetActive (false);
		}
		if (col.transform.CompareTag ("right")) {
			gameManager.OnBrakeReleased();
			RSparkEmitter.SetActive (false);
		}
	}
		
	/// <summary>
	/// Blinks FullBody six times, 0.1 s off and 0.1 s on, about 1.2 s in all, and leaves it
	/// visible.
	/// </summary>
	IEnumerator ReSpawnEffect()
	{
		for (int i = 0; i < 6; i++) {
			FullBody.SetActive (false);
			yield return new WaitForSeconds (0.1f);
			FullBody.SetActive (true);
			yield return new WaitForSeconds (0.1f);
		}
		FullBody.SetActive (true);
	}   

	void OnTriggerEnter(Collider col)
	{
		// Touching either side boundary ends the game at once, whatever health remains.
		if (col.transform.CompareTag ("RSideCol")) {
			gameManager.GameOver ();
		} else if (col.transform.CompareTag ("LSideCol")) {
			gameManager.GameOver ();
		}

	}
	IEnumerator PlayHitEffect()
	{
		hitEffect.SetActive (true);
		yield return new WaitForSeconds (0.4f);
		hitEffect.SetActive (false);
	}
	Vector3 LowPassFilterAccelerometer() 
	{
		// Moves 8% of the way toward the new reading on each call, which smooths out jitter.
		lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
		return lowPassValue;
	}

	/// <summary>
	/// The id is compared with GameData's tilt and touch ids in Update; any other value makes
	/// Update skip steering.
	/// </summary>
	public void SetControl(int ctrl)
	{
		playerControl = ctrl;
	}

	public void TurnOnBrakeLights() {
	}

	public void TurnOffBrakeLights() {
	}

	//Methods for EnemeyRacer attackpoints
	public void SetLeftAttackPointFree(bool val)
	{
		// Enemy cars read and write these flags and attacker references, and Start marks all three
		// points free.
		isLeftAttackPointFree = val;
	}
	public bool IsLeftAttackPointFree()
	{
		return isLeftAttackPointFree;
	}

	public void SetRightAttackPointFree(bool val)
	{
		isRightAttackPointFree = val;
	}
	public bool IsRightAttackPointFree()
	{
		return isRightAttackPointFree;
	}
	public void SetRightAttacker(GameObject attacker)
	{
		rightAttacker = attacker;
	}
	public GameObject GetRightAttacker()
	{
		return rightAttacker;
	}
	public void SetLeftAttacker(GameObject attacker)
	{
		leftAttacker = attacker;
	}
	public GameObject GetLeftAttacker()
	{
		return leftAttacker;
	}
	/// <summary>
	/// Overrides the health value that Start took from the vehicle's lives.
	/// </summary>
	public void SetLives(int val)
	{
		health = val;
	}
	//Methods for EnemeyRacer attackpoints
	public void SetMiddleAttackPointFree(bool val)
	{
		isMiddleAttackPointFree = val;
	}
	public bool IsMiddleAttackPointFree()
	{
		return isMiddleAttackPointFree;
	}
	public void SetMiddleAttacker(GameObject attacker)
	{
		middleAttacker = attacker;
	}
	public GameObject GetMiddleAttacker()
	{
		return middleAttacker;
	}
	/// <summary>
	/// Destroys the left and right attacker objects whose points are marked taken; the middle
	/// attacker is not handled here.
	/// </summary>
	public void KillAttackers()
	{
		if (IsLeftAttackPointFree () == false) 
		{
			Destroy (leftAttacker);
		}
		if (IsRightAttackPointFree () == false) 
		{
			Destroy (rightAttacker);
		}
	}
	/// <summary>
	/// Turns the wheel to plus or minus 10 degrees and rolls the driver camera plus or minus 5
	/// degrees, following the move flags, and eases both back when neither flag is set.
	/// </summary>
	void SteerWheelControl()
	{
		if(isMovingLeft)
		{
			steerWheel.transform.localRotation = Quaternion.Slerp (steerWheel.transform.localRotation, Quaternion.Euler (0f, -10f, 0f), Time.deltaTime * 12f);
			DriverCam.transform.localRotation  = Quaternion.Slerp (DriverCam.transform.localRotation, Quaternion.Euler (driverCamInitRot.x, 0f, 5f), Time.deltaTime * 10f);
		}
		else if(isMovingRight)
		{
			steerWheel.transform.localRotation = Quaternion.Slerp (steerWheel.transform.localRotation, Quaternion.Euler (0f, 10f, 0f), Time.deltaTime * 12f);
			DriverCam.transform.localRotation  = Quaternion.Slerp (DriverCam.transform.localRotation, Quaternion.Euler (driverCamInitRot.x, 0f, -5f), Time.deltaTime * 10f);
		}
		else
		{
			steerWheel.transform.localRotation = Quaternion.Slerp (steerWheel.transform.localRotation, Quaternion.Euler (0f, 0f, 0f), Time.deltaTime * 5f);
			DriverCam.transform.rotation = Quaternion.Slerp (DriverCam.transform.rotation, Quaternion.Euler (driverCamInitRot.x, 0f, 0f), Time.deltaTime * 10f);
		}
	}
}
