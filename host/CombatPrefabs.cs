// The weapon, bullet and enemy prefabs the mission scenes use, built once, and the layers of
// the project's physics settings they sit on.
using UnityEngine;

/// <summary>
/// Builds every combat prefab in one lazy pass: the first use of Weapon(i) or any property runs
/// Build, which fills all the static fields and uses weapons as its built flag. Build's order
/// matters. The explosion comes first because every other builder stores it, the guided missile
/// comes before the multi-missile that fires it, and the enemy missile comes before the enemy
/// planes that carry it. Each prefab also gets a layer and a hit mask. LayerMatrix then sets which
/// layer pairs collide, so that each side's weapons skip their own side.
/// </summary>
public static class CombatPrefabs
{
	// Layers (Water is layer 4 of the engine's names; the HUD's sprites lie on UILayer).
	public const int Water = 4, UILayer = 8, Ground = 9, PlayerLayer = 10, PlayerHit = 11, EnemyLayer = 12, PlayerWeapon = 13,
		EnemyWeapon = 14, Zones = 15;

	/// <summary>
	/// Shift binds tighter than |, so this is 4096 + 512 + 16 = 4624: enemies, ground and water.
	/// </summary>
	public const int PlayerWeaponMask = 1 << EnemyLayer | 1 << Ground | 1 << Water;
	/// <summary>
	/// 2048 + 512 + 16 = 2576. Enemy weapons test the PlayerHit layer, not the player's body layer.
	/// </summary>
	public const int EnemyWeaponMask = 1 << PlayerHit | 1 << Ground | 1 << Water;
	/// <summary>
	/// 512 + 16 = 528. Enemy planes use it as their ground-touch mask.
	/// </summary>
	public const int GroundMask = 1 << Ground | 1 << Water;

	/// <summary>
	/// Indexed like Catalogue's weapon ids. It stays null until Build runs, and Build checks it to
	/// run only once.
	/// </summary>
	static Transform[] weapons;
	static Transform explosion, playerBullet, enemyBullet, enemyMissile, fighter, bomber, bunker, ship, enemyBomb;

	// The prefab fired by weapon i of the catalogue.
	public static Transform Weapon(int i)
	{
		Build();
		// An index outside 0..4 throws IndexOutOfRangeException.
		return weapons[i];
	}

	public static Transform Explosion { get { Build(); return explosion; } }
	public static Transform PlayerBullet { get { Build(); return playerBullet; } }
	public static Transform EnemyBullet { get { Build(); return enemyBullet; } }
	public static Transform Fighter { get { Build(); return fighter; } }
	public static Transform Bomber { get { Build(); return bomber; } }
	public static Transform Bunker { get { Build(); return bunker; } }
	public static Transform Ship { get { Build(); return ship; } }
	public static Transform EnemyBomb { get { Build(); return enemyBomb; } }

	// The layer collision matrix: weapons pass through their own side and the trigger zones,
	// which only the player's body meets.
	public static void LayerMatrix()
	{
		// Layers not listed here, such as UILayer, keep whatever collision settings they already
		// have.
		int[] all = { 0, Water, Ground, PlayerLayer, PlayerHit, EnemyLayer, PlayerWeapon, EnemyWeapon, Zones };
		foreach (int layer in all)
		{
			// For every listed layer, including Zones itself, the pair is ignored unless that
			// layer is PlayerLayer.
			Physics.IgnoreLayerCollision(Zones, layer, layer != PlayerLayer);
			// In the same way, PlayerHit meets EnemyWeapon only.
			Physics.IgnoreLayerCollision(PlayerHit, layer, layer != EnemyWeapon);
		}
		// Both weapon layers skip the player's body and every weapon layer, their own included.
		foreach (int layer in new[] { PlayerLayer, PlayerWeapon, EnemyWeapon })
		{
			Physics.IgnoreLayerCollision(PlayerWeapon, layer);
			Physics.IgnoreLayerCollision(EnemyWeapon, layer);
		}
		// Enemy weapons also skip enemies. Player weapons still meet EnemyLayer, Ground, Water and
		// layer 0.
		Physics.IgnoreLayerCollision(EnemyWeapon, EnemyLayer);
	}

	static void Build()
	{
		if (weapons != null) return;
		explosion = Prefab(Boom("Explosion"));
		// The guided missile serves twice: as weapons[0] and as the multi-missile's cartridge. Its
		// arguments are speed 600, lifetime 6 s and damage 100.
		Transform guided = Prefab(Missile("GuidedMissile", false, 600, 6, 100));
		// Arguments are speed, range and damage: player bullets use 800, 1500 and 4, enemy bullets
		// 600, 1200 and 2.
		playerBullet = Prefab(Bullet("PlayerBullet", PlayerWeapon, BulletType.Player, 800, 1500, 4));
		enemyBullet = Prefab(Bullet("EnemyBullet", EnemyWeapon, BulletType.Enemy, 600, 1200, 2));
		enemyMissile = Prefab(EnemyMissilePrefab());
		// The order follows the weapon ids: guided missile, multi-missile, bomb, AGM, then a
		// free-flight rocket with speed 700, lifetime 4 s and damage 40.
		weapons = new[] { guided, Prefab(Multi(guided)), Prefab(GuidedBomb()), Prefab(Agm()), Prefab(Missile("Rocket", true, 700, 4, 40)) };
		// Arguments are hit points and reward: the fighter has 100 and 100, the bomber 150 and
		// 150.
		fighter = Prefab(Plane("Fighter", 100, 100));
		bomber = Prefab(Plane("Bomber", 150, 150));
		bunker = Prefab(BunkerPrefab("Bunker"));
		ship = Prefab(ShipPrefab());
		enemyBomb = Prefab(EnemieBombPrefab());
	}

	static Transform Prefab(GameObject go) { return EngineHost.Prefab(go).transform; }

	/// <summary>
	/// Agm later finds this child by its name "Mesh".
	/// </summary>
	static GameObject Mesh(GameObject parent) { GameObject m = Make.Obj("Mesh", parent); m.AddComponent<MeshRenderer>(); return m; }

	static AudioSource Audio(GameObject go, string clip, float length)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		a.clip = Make.Clip(clip, length);
		return a;
	}

	/// <summary>
	/// Tagged "Particle". It gets an AudioSource with no clip, two explosion clips and a 3 s
	/// timeToDestroy.
	/// </summary>
	static GameObject Boom(string name)
	{
		GameObject go = Make.Obj(name);
		go.tag = "Particle";
		go.AddComponent<AudioSource>();
		ExplosionController e = go.AddComponent<ExplosionController>();
		e.farSound = Make.Clip("explosion_far", 1f);
		e.nearSound = Make.Clip("explosion_near", 1f);
		e.distance = 300;
		e.timeToDestroy = 3;
		return go;
	}

	/// <summary>
	/// The shared base for missile-like weapons. It sets velocityAdd 400, minAimDistance 40 and the
	/// player's mask, and callers override these where they differ.
	/// </summary>
	static T Rocket<T>(string name, int layer, string clip) where T : MissileController
	{
		GameObject go = Make.Obj(name);
		go.layer = layer;
		Audio(go, clip, 1f);
		Mesh(go);
		T m = go.AddComponent<T>();
		m.explosionPrefab = explosion;
		m.velocityAdd = 400;
		m.minAimDistance = 40;
		m.mask = PlayerWeaponMask;
		return m;
	}

	static GameObject Missile(string name, bool free, float speed, float life, float damage)
	{
		// free selects the rocket sound; guided missiles get the missile sound.
		MissileController m = Rocket<MissileController>(name, PlayerWeapon, free ? "rocket_launch" : "missile_launch");
		m.isFreeFlight = free;
		m.maxSpeed = speed;
		m.lifetime = life;
		m.damage = damage;
		return m.gameObject;
	}

	static GameObject Multi(Transform cartridge)
	{
		MultiMissileController m = Rocket<MultiMissileController>("MultiMissile", PlayerWeapon, "multi_launch");
		// The explosion that Rocket set is cleared; this weapon instead launches 4 cartridges, 0.5
		// s apart.
		m.explosionPrefab = null;
		m.cartrigePrefab = cartridge;
		m.amount = 4;
		m.dispatchTime = 0.5f;
		return m.gameObject;
	}

	static GameObject Agm()
	{
		AirToGroundController m = Rocket<AirToGroundController>("AGM65", PlayerWeapon, "agm_launch");
		m.maxSpeed = 500;
		m.velocityAdd = 300;
		m.lifetime = 10;
		m.damage = 200;
		m.explosionRadius = 150;
		// This relies on the "Mesh" child that Rocket made. If that child were renamed, Find would
		// return null and .gameObject would throw.
		m.missile = m.transform.Find("Mesh").gameObject;
		m.camObj = Make.Obj("Cam", m.gameObject);
		m.camObj.transform.localPosition = new Vector3(0, 3, -12);
		// The rect is given in pixels, not percent, and matches the bomb camera's rect.
		m.camObj.AddComponent<Camera>().pixelRect = new Rect(724, 468, 280, 210);
		return m.gameObject;
	}

	static GameObject EnemyMissilePrefab()
	{
		MissileControllerAI m = Rocket<MissileControllerAI>("EnemyMissile", EnemyWeapon, "enemy_missile");
		m.maxSpeed = 300;
		m.velocityAdd = 120;
		m.lifetime = 8;
		m.minAimDistance = 60;
		m.damage = 15;
		// Rocket set the player's mask, so it is switched here so that this missile tests
		// PlayerHit.
		m.mask = EnemyWeaponMask;
		return m.gameObject;
	}

	static GameObject GuidedBomb()
	{
		GameObject go = Make.Obj("Bomb");
		go.layer = PlayerWeapon;
		go.AddComponent<AudioSource>();
		Rigidbody body = go.AddComponent<Rigidbody>();
		// A kinematic body with no gravity and a trigger of radius 3.
		body.isKinematic = true;
		body.useGravity = false;
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.isTrigger = true;
		c.radius = 3;
		Bomb b = go.AddComponent<Bomb>();
		b.explosionPref = explosion;
		b.camHeigth = 150;
		b.explosionRadius = 60;
		b.damage = 300;
		b.animName = "open";
		b.animObj = Make.Obj("Fins", go);
		// The animation has one 0.5 s clip, and its name matches animName.
		Make.Anim(b.animObj, "open", 0.5f);
		b.launchSound = Make.Clip("bomb_launch", 1f);
		GameObject cam = Make.Obj("BombCam", go);
		cam.AddComponent<Camera>().pixelRect = new Rect(724, 468, 280, 210);
		b.camObj = cam.transform;
		return go;
	}

	static GameObject Bullet(string name, int layer, BulletType type, float speed, float range, float damage)
	{
		GameObject go = Make.Obj(name);
		go.tag = "tiro";
		go.layer = layer;
		// A kinematic body paired with a trigger sphere of radius 1.
		go.AddComponent<Rigidbody>().isKinematic = true;
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.isTrigger = true;
		c.radius = 1;
		BulletController b = go.AddComponent<BulletController>();
		b.bulletSpeed = speed;
		b.maxDist = range;
		b.damage = damage;
		b.bulletType = type;
		return go;
	}

	// An enemy's killable root: tag, layer, collider, the hit points and the wreck.
	static GameObject Enemy(string name, float radius, GameObject root)
	{
		// When root is given, as ShipPrefab does, that object is used and name is ignored.
		GameObject go = root ?? Make.Obj(name);
		go.tag = "Enemy";
		go.layer = EnemyLayer;
		go.AddComponent<SphereCollider>().radius = radius;
		GameObject model = Make.Obj("Model", go);
		model.AddComponent<MeshRenderer>();
		GameObject cam = Make.Obj("EnemyCam", go);
		EnemyController ec = cam.AddComponent<EnemyController>();
		ec.camObj = Make.Obj("Cam", cam);
		ec.camObj.transform.localPosition = new Vector3(0, 5, -40);
		Camera c = ec.camObj.AddComponent<Camera>();
		c.pixelRect = new Rect(150, 320, 200, 150);
		// ~(1 << 8) keeps every layer except UILayer. The camera starts disabled.
		c.cullingMask = ~(1 << UILayer);
		c.enabled = false;
		return go;
	}

	/// <summary>
	/// Debris children start inactive, each with a Rigidbody.
	/// </summary>
	static void Wreck(GameObject go, GameObject baseMesh, int pieces)
	{
		CustomDeath death = go.AddComponent<CustomDeath>();
		death.baseMesh = baseMesh;
		death.bigExplosion = explosion;
		death.destroyTime = 3;
		death.pieces = new Debris[pieces];
		for (int i = 0; i < pieces; i++)
		{
			GameObject piece = Make.Obj("Debris" + (i + 1), go);
			piece.AddComponent<Rigidbody>();
			piece.SetActive(false);
			Debris d = new Debris();
			d.piece = piece;
			d.explosion = explosion;
			// Piece 0 is pushed along (-0.5, 0.5, 1) and every other piece along (0.5, 0.5, 1), so
			// two pieces split left and right.
			d.forceDir = new Vector3(i == 0 ? -0.5f : 0.5f, 0.5f, 1);
			d.force = 10;
			d.torqueRot = new Vector3(1, 1, 0);
			d.torque = 5;
			death.pieces[i] = d;
		}
	}

	static DamageReceiver Hits<T>(GameObject go, float hitPoints) where T : DamageReceiver
	{
		T d = go.AddComponent<T>();
		d.hitPoints = hitPoints;
		d.explosion = explosion;
		return d;
	}

	// An enemy plane: seeks the player, attacks with bullets and missiles, breaks up when shot down.
	static GameObject Plane(string name, float hitPoints, int reward)
	{
		GameObject go = Enemy(name, 10, null);
		Audio(go, "enemy_gun", 1f).loop = true;
		AirplaneAI ai = go.AddComponent<AirplaneAI>();
		State_SeekTarget seek = go.AddComponent<State_SeekTarget>();
		State_Attacking attack = go.AddComponent<State_Attacking>();
		State_Maneuvering maneuver = go.AddComponent<State_Maneuvering>();
		Maneuver_GainAltitude climb = go.AddComponent<Maneuver_GainAltitude>();
		ai.type = TargetType.AIR;
		ai.reward = reward;
		ai.velo = 160;
		ai.movementAgility = 45;
		ai.controlAgility = 1.5f;
		ai.groundTouchMask = GroundMask;
		// This finds the EnemyController that Enemy put on the EnemyCam child, so it must run
		// after Enemy.
		ai.controller = go.GetComponentInChildren<EnemyController>();
		ai.st_seekTarget = seek;
		ai.st_attack = attack;
		ai.st_maneuvering = maneuver;
		ai.planeTransf = go.transform.Find("Model");
		seek.airplane = ai;
		seek.engageAngle = 40;
		seek.engageDistance = 2000;
		seek.minAltitude = 80;
		attack.airplane = ai;
		attack.cannonInterval = 0.2f;
		attack.missileInterval = 10;
		attack.attackAngle = 20;
		attack.desingageAngle = 140;
		attack.desingageDistance = 2500;
		attack.cannonDistance = 600;
		attack.missileDistance = 1500;
		attack.missilePrefab = enemyMissile;
		maneuver.airplane = ai;
		// The plane has no regular maneuvers, only the climb.
		maneuver.maneuversList = new Maneuver[0];
		maneuver.gainAltitude = climb;
		climb.airplane = ai;
		Hits<DamageReceiver>(go, hitPoints);
		// The wreck's base mesh is the Model child that Enemy created.
		Wreck(go, ai.planeTransf.gameObject, 2);
		return go;
	}

	static GameObject BunkerPrefab(string name)
	{
		GameObject go = Enemy(name, 15, null);
		Bunker b = go.AddComponent<Bunker>();
		b.type = TargetType.GROUND;
		b.reward = 150;
		b.controller = go.GetComponentInChildren<EnemyController>();
		// 300 hit points, on a MissionTarget marked as a mission target.
		Hits<MissionTarget>(go, 300).isMissionTarget = true;
		Wreck(go, go.transform.Find("Model").gameObject, 2);
		return go;
	}

	// The ship sinks instead of breaking up; its sinking takes the root away.
	static GameObject ShipPrefab()
	{
		GameObject root = Make.Obj("ShipRoot");
		// The enemy parts go on the Ship child, but the root is returned, so the prefab is
		// ShipRoot.
		GameObject go = Enemy("Ship", 25, Make.Obj("Ship", root));
		Bunker b = go.AddComponent<Bunker>();
		b.type = TargetType.GROUND;
		b.reward = 200;
		b.controller = go.GetComponentInChildren<EnemyController>();
		Hits<MissionTarget>(go, 300).isMissionTarget = true;
		ShipSink sink = go.AddComponent<ShipSink>();
		sink.baseMesh = go.transform.Find("Model").gameObject;
		// A single 4 s sink clip, named to match animName.
		Make.Anim(sink.baseMesh, "sink", 4f);
		sink.animName = "sink";
		sink.bigExplosion = explosion;
		sink.rootGameObject = root;
		// The ship has no debris pieces.
		sink.pieces = new Debris[0];
		return root;
	}

	// A bomb the bombers have let go over the defended unit's route: it falls and hits it.
	static GameObject EnemieBombPrefab()
	{
		GameObject go = Make.Obj("EnemyBomb");
		go.layer = EnemyWeapon;
		// A non-kinematic body with a solid, non-trigger collider of radius 2.
		go.AddComponent<Rigidbody>();
		go.AddComponent<SphereCollider>().radius = 2;
		Mesh(go);
		EnemieBomb b = go.AddComponent<EnemieBomb>();
		b.targetTag = "DefendTarget";
		b.damage = 25;
		b.explosion = explosion;
		// Both effects use the same explosion prefab.
		b.fire = explosion;
		b.useFlash = true;
		return go;
	}
}
