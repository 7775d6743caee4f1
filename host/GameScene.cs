// The scene that Unity would load, built in code, with the fields that the scripts read set as the inspector would.
using System.Collections.Generic;
using EZEffects;
using UnityEngine;
using UnityEngine.UI;

//------------------------------------------------------------
public static class GameScene
{
	//------------------------------------------------------------
	public static void build()
	{
		// Every object below is created after this reset; GameTests' constructor calls build
		// before each test.
		Engine.reset();
		GameObject singleton = new GameObject("Singleton");
		singleton.AddComponent<Singleton>();
		singleton.AddComponent<Option>();

		// Prefab templates sit under an inactive object: they take no part in the frame loop
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		// Children of the inactive Prefabs object are inactive in the hierarchy too.
		GameObject bullet = child(prefabs, "Bullet", Vector3.zero);
		bullet.AddComponent<Bullet>();
		// Both weapons share this flash pool, and both enemy templates share the impact pool.
		EffectMuzzleFlash muzzleFlash = new EffectMuzzleFlash();
		muzzleFlash.Template = child(prefabs, "MuzzleFlash", Vector3.zero);
		EffectImpact impact = new EffectImpact();
		impact.Template = child(prefabs, "Impact", Vector3.zero);

		GameObject player = new GameObject("Player");
		player.AddComponent<CharacterController>();
		player.AddComponent<MoveManager>();
		player.AddComponent<GravityController>();
		PlayerController playerController = player.AddComponent<PlayerController>();
		// The weapons are children of this camera, 1.6 m above the player's origin, so they turn
		// with it.
		GameObject camera = child(player, "Camera", new Vector3(0, 1.6f, 0));
		camera.AddComponent<CameraController>();
		playerController.CameraObject = camera;
		playerController.SingleWeaponObject = weapon(camera, "SingleWeapon", bullet, muzzleFlash);
		playerController.FullAutoWeaponObject = weapon(camera, "FullAutoWeapon", bullet, muzzleFlash);

		new GameObject("EnemyManager").AddComponent<EnemyManager>();
		GameObject pathManager = new GameObject("EnemyPathManager");
		pathManager.AddComponent<EnemyPathManager>();
		// A path key may recur across entries, but HashSet.Add returns false for a repeat, so each
		// key in S100_GenerateTable gets one path object.
		HashSet<string> keys = new HashSet<string>();
		foreach(EnemyGenerator.WaveInfo wave in EnemyGenerateData.S100_GenerateTable)
		{
			foreach(EnemyGenerator.GenerateInfo info in wave.GenerateInfoList)
			{
				if(keys.Add(info.MovePathKeyName)) path(pathManager, info.MovePathKeyName);
			}
		}
		EnemyGenerator generator = new GameObject("EnemyGenerator").AddComponent<EnemyGenerator>();
		generator.EnemySinglePrefab = enemy(prefabs, "EnemySingle", impact);
		generator.EnemyFullAutoPrefab = enemy(prefabs, "EnemyFullAuto", impact);
		new GameObject("AimingGameRule").AddComponent<AimingGameRule>();

		GameObject reloadSlider = new GameObject("ReloadSlider");
		reloadSlider.AddComponent<Slider>();
		reloadSlider.AddComponent<ReloadSlider>();
		GameObject bulletNum = new GameObject("BulletNum");
		bulletNum.AddComponent<Text>();
		bulletNum.AddComponent<UIBulletNum>();
	}

	//------------------------------------------------------------
	static GameObject child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		// Parenting comes first, so the local position that follows is measured from the parent.
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	//------------------------------------------------------------
	static GameObject weapon(GameObject camera, string name, GameObject bullet, EffectMuzzleFlash muzzleFlash)
	{
		// The weapon sits 0.3 m right, 0.3 m down and 0.5 m ahead of the camera; its muzzle is 0.4
		// m further along the weapon's z.
		GameObject go = child(camera, name, new Vector3(0.3f, -0.3f, 0.5f));
		WeaponController weaponController = go.AddComponent<WeaponController>();
		weaponController.BulletPrefab = bullet;
		weaponController.MuzzleTransform = child(go, "Muzzle", new Vector3(0, 0, 0.4f)).transform;
		weaponController.MuzzleEffect = muzzleFlash;
		// One curve serves four channels: 0 at time 0, a peak of 1 at 0.2, back to 0 at 1; the
		// single-shot test sees the weapon leave its rest position on a shot and return to it.
		AnimationCurve kick = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.2f, 1), new Keyframe(1, 0));
		weaponController.ShootMotion.TransXCurve = kick;
		weaponController.ShootMotion.TransYCurve = kick;
		weaponController.ShootMotion.TransZCurve = kick;
		weaponController.ShootMotion.RotXCurve = kick;
		weaponController.ShootMotion.TransPower = new Vector3(0, 0.02f, -0.08f);
		weaponController.ShootMotion.RotPower = new Vector3(-8, 0, 0);
		return go;
	}

	//------------------------------------------------------------
	// "L_1" walks from the left across z = 13, "R_1" from the right across z = 14.5, "F_*" towards the player; "2F_*" on the second floor
	static void path(GameObject pathManager, string key)
	{
		// The key needs a '_' and a whole number after the last one, or the index or int.Parse
		// throws. Traces: "L_1" runs (-6, 0, 13) to (6, 0, 13), "R_1" runs (6, 0, 14.5) to (-6, 0,
		// 14.5), and "F_2" runs (3, 0, 30) to (3, 0, 12); a leading "2F" sets y to 3.
		string[] parts = key.Split('_');
		int number = int.Parse(parts[parts.Length - 1]);
		char side = parts[parts.Length - 2][0];
		float y = parts[0] == "2F" ? 3 : 0;
		Vector3 from = side == 'F' ? new Vector3(3 * number - 3, y, 30) : new Vector3(side == 'L' ? -6 : 6, y, (side == 'L' ? 10 : 11.5f) + 3 * number);
		Vector3 to = side == 'F' ? new Vector3(from.x, y, 12) : new Vector3(-from.x, y, from.z);
		GameObject root = child(pathManager, key, Vector3.zero);
		// Points fall at t = 0, 0.5 and 1, e.g. x = -6, 0 and 6 on "L_0"; the wave test sees the
		// first enemy go from x = -6 to about -3 in 60 frames.
		for(int i = 0; i < 3; i++)
		{
			child(root, "Point" + i, Vector3.Lerp(from, to, i * 0.5f)).AddComponent<EnemyPathPoint>().ArriveTime = 2.0f;
		}
	}

	//------------------------------------------------------------
	static GameObject enemy(GameObject prefabs, string name, EffectImpact impact)
	{
		GameObject go = child(prefabs, name, Vector3.zero);
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 0.9f, 0);
		box.size = new Vector3(0.6f, 1.8f, 0.4f);
		EnemyController enemyController = go.AddComponent<EnemyController>();
		// The hit test traces these numbers: the first body hit scores nothing, the second scores
		// 10, and a head hit on a fresh enemy adds 15, which is 10 × 1.5.
		enemyController.Health = 2;
		enemyController.HeadShotScoreRate = 1.5f;
		enemyController.DieForce = new Vector3(0, 2, 4);
		enemyController.DieTorque = new Vector3(3, 0, 0);
		enemyController.RootPhysics = body;
		enemyController.ImpactEffect = impact;
		// The head spans 1.5 to 1.8 m and the body 0 to 1.5 m; the tests aim 1.0 m up for the body
		// and 1.65 m up for the head.
		enemyController.HeadObject = part(go, "Head", new Vector3(0, 1.65f, 0), new Vector3(0.3f, 0.3f, 0.3f), EnemyDefine.PARTS.HEAD);
		enemyController.BodyObject = part(go, "Body", new Vector3(0, 0.75f, 0), new Vector3(0.6f, 1.5f, 0.4f), EnemyDefine.PARTS.BODY);
		return go;
	}

	//------------------------------------------------------------
	static GameObject part(GameObject enemy, string name, Vector3 localPosition, Vector3 size, EnemyDefine.PARTS parts)
	{
		GameObject go = child(enemy, name, localPosition);
		// The collider keeps its default center, so it sits at the part's local position;
		// HitNotifyToParent gets the enemy root and the part kind.
		go.AddComponent<BoxCollider>().size = size;
		HitNotifyToParent notify = go.AddComponent<HitNotifyToParent>();
		notify.ParentObject = enemy;
		notify.Parts = parts;
		return go;
	}
}
