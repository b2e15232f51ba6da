// SceneGuns: the NorvaVia gun kit (a pistol and a rifle on the main camera, the HUD buttons, the
// touch pad turning the camera, a target on the target layer) and the TestRayCast and
// TestRigidbody test scripts aimed at a second target.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using NorvaVia;
using UnityEngine;

public static class SceneGuns
{
	const int TargetLayer = 8;

	public static void Build()
	{
		Canvas canvas = B.Obj<Canvas>("Canvas");
		Transform ui = canvas.transform;
		BulletView view = B.Obj<BulletView>("bulletView", ui);
		view.roundsText = B.Label("roundsText", view.transform);
		view.ammoText = B.Label("ammoText", view.transform);
		TouchPad pad = B.Panel("touchPad", ui, true).AddComponent<TouchPad>();
		B.Set(pad, "canvas", canvas);

		GameObject cam = B.Obj("cameraController", null, "MainCamera");
		cam.AddComponent<Camera>();
		CameraController turn = cam.AddComponent<CameraController>();
		B.Set(turn, "touchPad", pad);

		GunController controller = B.Obj<GunController>("gunController", cam.transform);
		List<Gun> guns = new List<Gun>
		{
			MakeGun(0, GunType.Pistol, controller.transform, ui, view, 12, 20, 2, 1, 0.25f, true),
			MakeGun(1, GunType.Rifle, controller.transform, ui, view, 30, 10, 4, 3, 0.3f, false)
		};
		Wire(controller, "fps", true, "cameraController", turn, "primaryGun", GunType.Pistol, "secondaryGun", GunType.Rifle,
			"guns", guns, "targetLayer", (LayerMask)(1 << TargetLayer), "level", GunLevel.Level_1);
		foreach (Type t in new[] { typeof(NorvaVia.Reload), typeof(SwitchGuns), typeof(Trigger) })
			B.Set(B.Button(t.Name, ui).gameObject.AddComponent(t), "gunController", controller);

		GameObject enemy = Box("Enemy", new Vector3(0, 0, 10));
		enemy.layer = TargetLayer;
		enemy.AddComponent<Target>();

		GameObject target = Box("Target", new Vector3(20, 0, 10));
		TestRayCast ray = B.Obj<TestRayCast>("TestRayCast");
		ray.cam = B.Obj<Camera>("cam", ray.transform);
		ray.cam.transform.position = new Vector3(20, 0, 0);
		TestRigidbody thrower = B.Obj<TestRigidbody>("TestRigidbody");
		thrower.transform.position = new Vector3(25, 0, 0);
		thrower.Target = target;
		thrower.prefabBarrel = Engine.Template(() => { GameObject b = B.Obj("prefabBarrel"); b.AddComponent<Rigidbody>(); return b; });
	}

	/// <summary>A gun under the controller, its own crosshair on the canvas, sharing the HUD's bullet view.</summary>
	static Gun MakeGun(int index, GunType type, Transform parent, Transform ui, BulletView view,
		int rounds, float damage, float accuracy, int fireRate, float recoil, bool infinite)
	{
		GameObject g = B.Obj("guns" + index, parent, null, index == 0);
		g.transform.localPosition = new Vector3(0.3f, -0.3f, 0.5f);
		Gun gun = g.AddComponent<Gun>();
		B.Audio(g);
		GunProperties properties = g.AddComponent<GunProperties>();
		B.Set(properties, "properties", Levels(rounds, damage, accuracy, fireRate, recoil));

		CrossHair cross = B.Panel("crossHair", ui, true).AddComponent<CrossHair>();
		RectTransform rect = (RectTransform)cross.transform;
		rect.sizeDelta = new Vector2(40, 40);
		rect.localPosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Wire(cross, "crossHair", rect, "normalSize", new Vector2(50, 50), "targetLayer", (LayerMask)(1 << TargetLayer));

		MuzzleFlash flash = B.Obj<MuzzleFlash>("muzzleFlash", g.transform);
		B.Set(flash, "muzzleHolder", B.Obj("muzzleHolder", flash.transform));
		GameObject muzzle = B.Obj("muzzlePoint", g.transform);
		muzzle.transform.localPosition = new Vector3(0, 0, 0.4f);
		Bullet bullet = Engine.Template(() => B.Obj("bulletPrefab")).AddComponent<Bullet>();

		Wire(gun, "animator", g.AddComponent<Animator>(), "gunType", type, "crossHair", cross, "gunProperties", properties,
			"muzzlePoint", muzzle.transform, "bulletPrefab", bullet, "bulletParticles", B.Obj<ParticleSystem>("bulletParticles", g.transform),
			"smoke", B.Obj<ParticleSystem>("smoke", g.transform), "muzzleFlash", flash,
			"fireClip", B.Clip("fireClip", 0.2f), "reloadClip", B.Clip("reloadClip"), "ammoOutClip", B.Clip("ammoOutClip", 0.5f),
			"infiniteBullets", infinite, "reloadState", "Reload", "reloadTime", 1.5f, "upState", "Up", "downState", "Down",
			"upTime", 0.5f, "downTime", 0.5f, "bulletView", view, "maxAmmo", 100);
		return gun;
	}

	/// <summary>GunProperties' five level entries (its private Properties class), each a little stronger.</summary>
	static IList Levels(int rounds, float damage, float accuracy, int fireRate, float recoil)
	{
		Type entry = typeof(GunProperties).GetNestedType("Properties", BindingFlags.NonPublic);
		IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(entry));
		for (int i = 0; i < 5; i++)
		{
			object p = Activator.CreateInstance(entry, true);
			Wire(p, "rounds", rounds + 3 * i, "damage", damage + 5 * i, "accuracy", accuracy / (1 + i), "fireRate", fireRate,
				"recoilTime", recoil, "animationState", "Fire");
			list.Add(p);
		}
		return list;
	}

	static GameObject Box(string name, Vector3 position)
	{
		BoxCollider box = B.Obj<BoxCollider>(name);
		box.size = new Vector3(2, 2, 2);
		box.transform.position = position;
		return box.gameObject;
	}

	/// <summary>Sets fields by name, in pairs.</summary>
	static void Wire(object target, params object[] pairs)
	{
		for (int i = 0; i < pairs.Length; i += 2) B.Set(target, (string)pairs[i], pairs[i + 1]);
	}
}
