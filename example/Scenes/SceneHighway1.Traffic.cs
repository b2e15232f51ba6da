// SceneHighway1's traffic prefabs (GameM.TrafficVehs): six cars with a close-call trigger, two
// thief bikes whose riders attack the player, and the police van with its barrel-throwing thief.
using UnityEngine;

public static partial class SceneHighway1
{
	/// <summary>
	/// The loop fills slots 0 to 7, picking Car or Thief by its counter against 6; the van always
	/// takes slot 8.
	/// </summary>
	static GameObject[] Traffic()
	{
		GameObject[] vehs = new GameObject[9];
		for (int i = 0; i < 8; i++)
		{
			// Declared inside the loop, so every lambda below captures its own name, such as
			// TrafficVehs3, rather than one shared variable.
			string name = "TrafficVehs" + i;
			vehs[i] = Engine.Template(() => i < 6 ? Car(name) : Thief(name));
		}
		// Van writes the name TrafficVehs8 itself, matching the slot it fills.
		vehs[8] = Engine.Template(Van);
		return vehs;
	}

	/// <summary>
	/// Every traffic prefab starts here, and positions come from size: for a car of 1.8 by 1.5 by 4
	/// the box centre is at y 0.75, and the sensorTransmitter is at y 0.75, z 2.2, which is 0.2
	/// ahead of the front half-length.
	/// </summary>
	static InfRcaer_TrafficVeh Vehicle(string name, Vector3 size)
	{
		InfRcaer_TrafficVeh v = B.Obj<InfRcaer_TrafficVeh>(name, null, "traffic_veh");
		B.Box(v.gameObject, new Vector3(0, size.y / 2, 0), size);
		v.sensorTransmitter = B.Obj("sensorTransmitter", v.transform);
		v.sensorTransmitter.transform.localPosition = new Vector3(0, size.y / 2, size.z / 2 + 0.2f);
		// These are empty, not null, for prefabs that never fill them; Car replaces both.
		v.myMaterials = new Material[0];
		v.indicators = new GameObject[0];
		return v;
	}

	static GameObject Car(string name)
	{
		InfRcaer_TrafficVeh car = Vehicle(name, new Vector3(1.8f, 1.5f, 4));
		car.matBody = B.Obj<MeshRenderer>("matBody", car.transform).gameObject;
		car.myMaterials = new[] { B.Material("myMaterials0"), B.Material("myMaterials1") };
		car.indicators = B.Objs("indicators", 2, car.transform);
		// wider than the car (a bike riding between the lanes passes through it), shorter (sensors meet the car first)
		B.Box(B.Obj<CloseCallsDetector>("CloseCallsDetector", car.transform).gameObject, new Vector3(0, 0.75f, 0), new Vector3(3.4f, 1.5f, 3), true);
		return car.gameObject;
	}

	static GameObject Thief(string name)
	{
		InfRcaer_TrafficVeh thief = Vehicle(name, new Vector3(0.8f, 1.2f, 2));
		for (int i = 0; i < 3; i++) B.Audio(thief.gameObject, "thiefClip" + i);
		// The trigger sphere has radius 2.5 and sits at y 0.6, half the bike's 1.2 height.
		SphereCollider reach = thief.gameObject.AddComponent<SphereCollider>();
		reach.center = new Vector3(0, 0.6f, 0);
		reach.radius = 2.5f;
		reach.isTrigger = true;
		// driverChar hangs under a Body child, not directly under the bike.
		thief.driverChar = B.Obj("driverChar", B.Obj("Body", thief.transform).transform);
		thief.driverChar.AddComponent<MyBikeRider>();
		thief.driverChar.AddComponent<Animation>();
		return thief.gameObject;
	}

	static GameObject Van()
	{
		InfRcaer_TrafficVeh van = Vehicle("TrafficVehs8", new Vector3(2.4f, 1.8f, 6));
		van.isVan = true;
		SphereCollider reach = van.gameObject.AddComponent<SphereCollider>();
		// Radius 10 at the default centre, four times the bike's 2.5.
		reach.radius = 10;
		reach.isTrigger = true;
		// the thief on the roof, wide enough for the driver camera's shot from any lane
		VanThief thief = B.Obj<VanThief>("VanThief", van.transform);
		thief.gameObject.AddComponent<Animation>();
		// Local y 2.8 is 1 above the 1.8 roof; z -2 is toward the rear, which is at -3.
		thief.transform.localPosition = new Vector3(0, 2.8f, -2);
		B.Box(thief.gameObject, Vector3.zero, new Vector3(14, 1.6f, 1.5f));
		thief.ThrowPoint = B.Obj("ThrowPoint", thief.transform);
		// The point is 1.5 behind the thief, at van-local z -3.5, half a metre past the rear.
		thief.ThrowPoint.transform.localPosition = new Vector3(0, 0, -1.5f);
		thief.prefabBlood = B.Obj("prefabBlood", thief.transform, null, false);
		thief.explosion = B.Obj("explosion", thief.transform, null, false);
		thief.prefabBarrel = Engine.Template(() =>
		{
			AutoDestroyObj barrel = B.Obj<AutoDestroyObj>("prefabBarrel");
			barrel.gameObject.AddComponent<Rigidbody>().mass = 20;
			B.Box(barrel.gameObject, Vector3.zero, new Vector3(0.6f, 0.8f, 0.6f));
			barrel.explosionPrefab = Engine.Template(() => B.Obj("explosionPrefab"));
			return barrel.gameObject;
		});
		return van.gameObject;
	}
}
