// The bikes' race parts: attack points, body and rider, driver and crash cameras, dashboard texts,
// wheels, skids and sparks, wired into the InfRacer_Car4W and MyVehicleProp the garage parts add.
using UnityEngine;

public static partial class Bikes
{
	static partial void RaceParts(GameObject bike, int id)
	{
		Transform t = bike.transform;
		MyVehicleProp prop = bike.GetComponent<MyVehicleProp>();
		InfRacer_Car4W car = bike.GetComponent<InfRacer_Car4W>();
		B.Obj("LT", t).transform.localPosition = new Vector3(-1.5f, 0, 0);
		B.Obj("RT", t).transform.localPosition = new Vector3(1.5f, 0, 0);
		B.Obj("MT", t).transform.localPosition = new Vector3(0, 0, 12);
		car.sideTargetPoint = 6.6f;
		car.Heroes = new GameObject[0];

		// FullBody blinks on a respawn; its three sources are the rider's hit and death sounds
		car.FullBody = B.Obj("FullBody", t);
		car.FullBody.AddComponent<PoliceShotGun>();
		for (int i = 0; i < 3; i++) B.Audio(car.FullBody, "riderClip" + i);
		car.CarBody = B.Obj("CarBody", car.FullBody.transform);
		car.steerWheel = B.Obj("steerWheel", car.CarBody.transform);
		prop.bikeRider = B.Obj<MyBikeRider>("bikeRider", car.CarBody.transform);
		prop.bikeRider.gameObject.AddComponent<Animation>();
		prop.tmSpeed = B.Obj<TextMesh>("tmSpeed", car.CarBody.transform);
		prop.tmDist = B.Obj<TextMesh>("tmDist", car.CarBody.transform);
		prop.tmGear = B.Obj<TextMesh>("tmGear", car.CarBody.transform);
		foreach (string wheel in new[] { "FrontWheel", "RearWheel" }) B.Obj<InfRacer_CarWheel>(wheel, car.FullBody.transform);

		car.DriverCam = B.Obj("DriverCam", t);
		car.DriverCam.AddComponent<Camera>();
		car.DriverCam.transform.localPosition = new Vector3(0, 1.5f, 0.3f);
		prop.colCam = B.Obj("colCam", t, null, false);
		prop.colCam.AddComponent<Camera>();
		prop.colCam.AddComponent<Animation>();
		prop.HeadLightProjector = B.Obj("HeadLightProjector", t, null, false);

		car.LSkidEmitter = B.Obj("LSkidEmitter", t, null, false);
		car.RSkidEmitter = B.Obj("RSkidEmitter", t, null, false);
		car.LSparkEmitter = B.Obj("LSparkEmitter", t, null, false);
		car.RSparkEmitter = B.Obj("RSparkEmitter", t, null, false);
		car.CollisionSpark = Engine.Template(() => B.Obj<SparkAutoDestroy>("CollisionSpark").gameObject);
		// The skid marks follow the race only: the garage hides them before they start.
		SkidMovement skids = B.Obj<SkidMovement>("SkidMovement", prop.HideInGarage[0].transform);
		skids.transform.localPosition = new Vector3(0, 0, -0.9f);
		skids.SkidMarks = Engine.Template(() => B.Obj<Skid>("SkidMarks").gameObject);
	}
}
