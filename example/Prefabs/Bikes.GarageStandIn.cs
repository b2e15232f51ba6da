// TEMPORARY until the garage branch lands: the least of the bikes' garage parts that the race reads
// (MyVehicleProp values, two horns, the paint, InfRacer_Car4W, Rigidbody, BoxCollider).
// The garage helper's Bikes.Garage.cs replaces this file at merge.
using UnityEngine;

public static partial class Bikes
{
	static partial void GarageParts(GameObject bike, int id)
	{
		MyVehicleProp prop = bike.AddComponent<MyVehicleProp>();
		prop.vehId = id;
		prop.isUnlocked = id == 1;
		prop.maxSpeed = 4 + id;
		prop.lives = id < 3 ? 1 : 2;
		prop.extraCashPercent = 5 * (id - 1);
		prop.isColorChangeable = true;
		prop.vehMaterial = B.Material("vehMaterial");
		prop.vehTextures = new Texture[5];
		for (int i = 0; i < 5; i++) prop.vehTextures[i] = B.Texture("vehTextures" + i);
		prop.hornObjs = B.Objs("hornObjs", 2, bike.transform);
		prop.HideInGame = B.Objs("HideInGame", 1, bike.transform);
		bike.AddComponent<InfRacer_Car4W>();
		bike.AddComponent<Rigidbody>();
		B.Box(bike, new Vector3(0, 0.6f, 0), new Vector3(0.8f, 1.2f, 2));
	}
}
