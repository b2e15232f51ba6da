/*
 * Per-vehicle data set in the Inspector: identity, price and unlock state, driving stats, fitted
 * upgrades, colour and horn choice, materials and textures, objects to hide in game or garage, the
 * rider, lives and on-screen text meshes. It has no behaviour of its own.
 */
using UnityEngine;

public class MyVehicleProp : MonoBehaviour {
		public string vehName;
		public int vehId;
		public int price;
		public bool isUnlocked;
		public float extraCashPercent;

		/// <summary>
		/// These initializers are only starting values; values saved on the component in a scene or
		/// prefab replace them.
		/// </summary>
		public float maxSpeed = 5;
		public float power = 5;
		public float brake = 6;
		public float handling = 6;

		public bool isABSEnabled;
		public bool isAntiRollBarEnabled;
		public bool isCrossPlyTyresEnabled;
		public bool isFogLampEnabled;
		public bool isRacingECUEnabled;
		public bool isCustomExhaustEnabled;
		public bool isNOS;
		public GameObject body;
		public int colorId;
		public int hornId;
		public GameObject shadow;
		public Material vehMaterial;
		public Material extraVehMaterial;
		public Texture[] vehTextures;
		public Texture[] extraVehTextures;
		public bool isColorChangeable;
		public GameObject[] HideInGame;
		public GameObject[] HideInGarage;
		public GameObject[] hornObjs;
		public GameObject HeadLightProjector;
		public MyBikeRider bikeRider;
		public int lives = 1;

		public TextMesh tmSpeed;
		public TextMesh tmDist;
		public TextMesh tmGear;
		public GameObject colCam;
}
