// Prefabs MyCarSim1..4: the simulation's trucks, one for each challenge (SceneSimulation's VehId).
// Odd trucks start loaded (goods shown), even ones empty. Truck 4 drives the one-destination level and
// carries FindDestination, whose single-destination check would end a longer level early.
using UnityEngine;

public static class Trucks
{
	public const int Count = 4, SingleDestination = 4;

	public static void RegisterPrefabs()
	{
		for (int id = 1; id <= Count; id++)
		{
			int vehId = id;
			Engine.RegisterPrefab("MyCarSim" + vehId, () => Truck(vehId));
		}
	}

	static GameObject Truck(int id)
	{
		GameObject truck = B.Obj("MyCarSim" + id, null, "Player");
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<RCC_CarControllerV3>();
		B.Obj<BoxCollider>("Body", truck.transform).size = new Vector3(2.5f, 3, 8);
		B.Obj("All Audio Sources", truck.transform).AddComponent<AudioSource>().clip = B.Clip("engineClip");
		MyVehicleElements elements = truck.AddComponent<MyVehicleElements>();
		elements.ContainerGoods = B.Obj("ContainerGoods", truck.transform, null, id % 2 == 1);
		elements.ArrowHolder = B.Obj("ArrowHolder", truck.transform);
		elements.ArrowHolder.transform.localPosition = new Vector3(0, 4, 0);
		elements.ArrowPointer = B.Obj<CarNaviArrowPointer>("ArrowPointer", elements.ArrowHolder.transform).gameObject;
		if (id == SingleDestination) truck.AddComponent<FindDestination>();
		return truck;
	}
}
