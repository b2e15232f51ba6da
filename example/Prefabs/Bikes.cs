// Prefabs MyBikes/MyBike1..5: the player's bikes, shown in the garage and raced.
using UnityEngine;

public static partial class Bikes
{
	public static void RegisterPrefabs()
	{
		for (int id = 1; id <= 5; id++)
		{
			int vehId = id;
			Engine.RegisterPrefab("MyBikes/MyBike" + vehId, () => Bike(vehId));
		}
	}

	static GameObject Bike(int id)
	{
		GameObject bike = B.Obj("MyBike" + id, null, "Player");
		GarageParts(bike, id);
		RaceParts(bike, id);
		return bike;
	}

	/// <summary>What the garage uses: MyVehicleProp, the paint, horns, InfRacer_Car4W, Rigidbody, BoxCollider.</summary>
	static partial void GarageParts(GameObject bike, int id);
	/// <summary>What the race adds: wheels, rider, cameras, guns, sparks and skids, wired into InfRacer_Car4W.</summary>
	static partial void RaceParts(GameObject bike, int id);
}
