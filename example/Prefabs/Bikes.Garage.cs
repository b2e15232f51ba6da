// The bikes' garage parts: MyVehicleProp (name, id, price, stats, extra cash, lives), the paint with
// five textures, two horns, what hides in the garage or in the race, a shadow, and InfRacer_Car4W
// with its Rigidbody and BoxCollider (GarageManager turns the car off in the garage).
using UnityEngine;

public static partial class Bikes
{
	static readonly string[] names = { "STREET 150", "SPORT 250", "RACER 600", "SUPER 1000", "HYPER 1300" };
	static readonly int[] prices = { 5000, 15000, 30000, 60000, 120000 };
	// Stats in fifths of what the garage shows (GameData.MAX_* are the shown maximums).
	static readonly float[,] stats = { { 8, 8, 8, 9 }, { 9, 8, 9, 10 }, { 10, 9, 10, 11 }, { 11, 10, 11, 12 }, { 12, 11, 12, 13 } };
	static readonly float[] extraCash = { 0, 5, 10, 15, 20 };
	static readonly int[] lives = { 1, 1, 2, 2, 3 };

	static partial void GarageParts(GameObject bike, int id)
	{
		int i = id - 1;
		MyVehicleProp prop = bike.AddComponent<MyVehicleProp>();
		prop.vehName = names[i];
		prop.vehId = id;
		prop.price = prices[i];
		prop.maxSpeed = stats[i, 0];
		prop.power = stats[i, 1];
		prop.brake = stats[i, 2];
		prop.handling = stats[i, 3];
		prop.extraCashPercent = extraCash[i];
		prop.lives = lives[i];
		prop.isColorChangeable = true;
		prop.vehMaterial = B.Material("vehMaterial" + id);
		prop.vehTextures = new Texture[5];
		for (int t = 0; t < 5; t++) prop.vehTextures[t] = B.Texture("MyBike" + id + "Decal" + (t + 1));
		prop.vehMaterial.mainTexture = prop.vehTextures[0];
		prop.colorId = 1;
		prop.hornId = 1;
		prop.hornObjs = B.Objs("hornObjs", 2, bike.transform);
		prop.hornObjs[1].SetActive(false);
		prop.HideInGarage = B.Objs("HideInGarage", 1, bike.transform);
		prop.HideInGame = B.Objs("HideInGame", 1, bike.transform);
		prop.shadow = B.Obj("shadow", bike.transform);
		bike.AddComponent<InfRacer_Car4W>();
		bike.AddComponent<Rigidbody>();
		B.Box(bike, new Vector3(0, 0.6f, 0), new Vector3(0.8f, 1.2f, 2));
	}
}
