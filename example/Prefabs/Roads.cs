// Prefabs MyEnvi1..3/Chunk1..3: each stage's road chunks, laid ahead and moved back by
// PlatformManager. Chunk1 has the traffic signal and an obstacle, Chunk2 a road animal and a parked
// enemy vehicle, Chunk3 is plain; each has road edges (left/right) and side barriers (LSideCol/RSideCol).
using UnityEngine;

public static class Roads
{
	public static void RegisterPrefabs()
	{
		for (int envi = 1; envi <= 3; envi++)
			for (int kind = 1; kind <= 3; kind++)
			{
				int k = kind;
				Engine.RegisterPrefab("MyEnvi" + envi + "/Chunk" + k, () => Chunk(k));
			}
	}

	static GameObject Chunk(int kind)
	{
		GameObject g = B.Obj("Chunk" + kind, null, "envi");
		Transform t = g.transform;
		PlatformChunk chunk = g.AddComponent<PlatformChunk>();
		chunk.EnableObjs = new GameObject[0];
		Vector3 along = new Vector3(1, 2, PlatformChunk.chunkLength);
		foreach (string side in new[] { "left", "right" })
		{
			float s = side == "left" ? -1 : 1;
			B.Box(B.Obj(side, t, side), new Vector3(7.2f * s, 1, 0), along, true);
			string barrier = side == "left" ? "LSideCol" : "RSideCol";
			B.Box(B.Obj(barrier, t, barrier), new Vector3(8.5f * s, 1, 0), along, true);
		}
		if (kind == 1)
		{
			chunk.isSignalAvailable = true;
			chunk.Signal = B.Obj("Signal", t, "traffic_sig");
			B.Box(chunk.Signal, new Vector3(0, 2, 190), new Vector3(16, 4, 1));
			chunk.matSignal = B.Material("matSignal");
			chunk.signalRed = B.Texture("signalRed");
			chunk.signalGreen = B.Texture("signalGreen");
			chunk.EntryTrigger = B.Obj<TrafficSignalEntryTrigger>("EntryTrigger", t).gameObject;
			B.Box(chunk.EntryTrigger, new Vector3(0, 1, 150), new Vector3(16, 2, 1), true);
			chunk.EntryTrigger.GetComponent<TrafficSignalEntryTrigger>().SignalChunk = chunk;
			chunk.ExitTrigger = B.Obj<TrafficSignalExitTrigger>("ExitTrigger", t).gameObject;
			B.Box(chunk.ExitTrigger, new Vector3(0, 1, 200), new Vector3(16, 2, 1), true);
			chunk.ExitTrigger.GetComponent<TrafficSignalExitTrigger>().SignalChunk = chunk;
			InfRcaer_TrafficObs obstacle = B.Obj<InfRcaer_TrafficObs>("Obstacle", t);
			obstacle.transform.localPosition = new Vector3(-5.25f, 0.15f, 100);
			obstacle.explosion = B.Obj("explosion", obstacle.transform, null, false);
		}
		else if (kind == 2)
		{
			RoadAnimal animal = B.Obj<RoadAnimal>("EnableObjs0", t, null, false);
			animal.gameObject.AddComponent<Animation>();
			animal.idleAnimName = "idle";
			animal.runAnimName = "run";
			animal.transform.localPosition = new Vector3(-1.75f, 0, -150);
			animal.transform.localRotation = Quaternion.Euler(0, 180, 0);
			chunk.EnableObjs = new[] { animal.gameObject };
			EnemyVeh enemy = B.Obj<EnemyVeh>("EnemyVeh", t);
			enemy.gameObject.AddComponent<Animation>();
			enemy.transform.localPosition = new Vector3(9, 0, -50);
			B.Box(enemy.gameObject, new Vector3(-9, 1, 0), new Vector3(16, 2, 1), true);
		}
		return g;
	}
}
