// The one mission catalogue, the three airplane prefabs and WeaponManager's five weapons that the
// menus and the mission scenes share. They agree with src/Resources (missions, planes, weapons).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the game's fixed tables (four missions, three planes, five weapons) and turns them into
/// the game's components on request. Missions become fresh Mission components on every call, either
/// on a given object for a live scene or all at once under an inactive holder for the menus. Plane
/// prefabs are built once and cached in planes, so every PlaneManager shares one list. Weapons take
/// their prefab from CombatPrefabs.Weapon by index, so WeaponNames, the Weapon calls and
/// CombatPrefabs' weapons array must keep the same index order. Plane ids and the "plane"+id
/// texture names come from positions in PlaneSpecs.
/// </summary>
public static class Catalogue
{
	/// <summary>
	/// A plain data row that AddMission copies field by field into a Mission component.
	/// </summary>
	public sealed class MissionSpec
	{
		public int id;
		public string name, scene, typeText, description;
		public MissionType type;
		public Difficult difficult;
		/// <summary>
		/// Ids of other entries in Missions; here each mission lists the one before it, giving the
		/// chain 0, 1, 2, 3. The table never leaves it null, which matters because AddMission
		/// copies it into a List.
		/// </summary>
		public int[] prerequisite;
		/// <summary>
		/// timeLimitSec stays 0 in every entry that does not set it; only the last mission sets it,
		/// to 180.
		/// </summary>
		public int reward, timeLimitSec;
		public bool endGame;
		/// <summary>
		/// One entry per BriefingMessage; AddMission gives each entry its own quarter of the
		/// briefing texture.
		/// </summary>
		public string[] briefing;
	}

	/// <summary>
	/// In every entry, id equals the array index, and scene is the key that MissionByScene matches
	/// on.
	/// </summary>
	public static readonly MissionSpec[] Missions =
	{
		new MissionSpec { id = 0, name = "Mission 1", scene = "Mission1", type = MissionType.ATTACK, difficult = Difficult.EASY,
			typeText = "Air superiority", description = "Clear the sky over the air base.", prerequisite = new int[0], reward = 1000,
			briefing = new[] { "Enemy fighters are over our air base.", "Shoot them all down." } },
		new MissionSpec { id = 1, name = "Mission 2", scene = "Mission2", type = MissionType.ATTACK, difficult = Difficult.MEDIUM,
			typeText = "Ground attack", description = "Stop the convoy before it reaches the bridge.", prerequisite = new[] { 0 }, reward = 2000,
			briefing = new[] { "A bunker and a ship guard the bridge.", "Destroy the marked targets." } },
		new MissionSpec { id = 2, name = "Mission 3", scene = "Mission3", type = MissionType.DEFEND, difficult = Difficult.MEDIUM,
			typeText = "Escort", description = "Escort the transport to the harbour.", prerequisite = new[] { 1 }, reward = 3000,
			briefing = new[] { "Our transport heads for the harbour.", "Keep it alive until it arrives." } },
		new MissionSpec { id = 3, name = "Mission 4", scene = "Mission4", type = MissionType.ATTACK, difficult = Difficult.HARD,
			typeText = "Strike", description = "Strike the enemy headquarters before time runs out.", prerequisite = new[] { 2 }, reward = 5000,
			timeLimitSec = 180, endGame = true,
			briefing = new[] { "The headquarters must fall today.", "You have three minutes." } },
	};

	/// <summary>
	/// A linear scan that returns the first spec whose scene equals the argument, or null if none
	/// does. The comparison is ordinal and case-sensitive, so "Mission3" gives id 2 and "mission3"
	/// gives null.
	/// </summary>
	public static MissionSpec MissionByScene(string scene)
	{
		foreach (MissionSpec m in Missions)
			if (m.scene == scene) return m;
		return null;
	}

	// A Mission component with the catalogue's values; the mission scenes add their own enemies and targets.
	public static Mission AddMission(GameObject go, MissionSpec s)
	{
		Mission m = go.AddComponent<Mission>();
		m.missionID = s.id;
		m.missionName = s.name;
		m.description = s.description;
		m.scene = s.scene;
		m.type = s.type;
		m.difficult = s.difficult;
		m.typeText = s.typeText;
		m.reward = s.reward;
		m.timeLimitSec = s.timeLimitSec;
		// Copies the spec's array into a new list, so changes to the component's list never reach
		// the static table.
		m.prerequisite = new List<int>(s.prerequisite);
		// These lists start empty rather than null.
		m.freePrerequisite = new List<int>();
		m.objectives = new List<Objective>();
		m.targets = new List<DamageReceiver>();
		m.enemies = new List<EnemyContainer>();
		// The texture name is built from the scene, e.g. "briefing_Mission2".
		m.briefingSlides = Make.Tex("briefing_" + s.scene);
		m.briefingMessages = new BriefingMessage[s.briefing.Length];
		for (int i = 0; i < s.briefing.Length; i++)
		{
			m.briefingMessages[i] = new BriefingMessage();
			m.briefingMessages[i].msg = s.briefing[i];
			// i % 2 picks the column and (i / 2) % 2, using integer division, picks the row of a
			// 2x2 sheet. i=0 gives (0,0), 1 gives (0.5,0), 2 gives (0,0.5), 3 gives (0.5,0.5), and
			// 4 wraps back to (0,0).
			m.briefingMessages[i].textureOffset = new Vector2(0.5f * (i % 2), 0.5f * (i / 2 % 2));
		}
		return m;
	}

	// The whole catalogue as Mission components on an inactive holder, for the menus (not live).
	public static List<Mission> MissionHolders()
	{
		GameObject holder = Make.Obj("Missions");
		// The holder is deactivated before any Mission is added, so each component is created
		// under an already inactive parent.
		holder.SetActive(false);
		List<Mission> list = new List<Mission>();
		// Each child is named after its mission, and the list follows the order of Missions, so
		// list[i].missionID is i.
		foreach (MissionSpec s in Missions) list.Add(AddMission(Make.Obj(s.name, holder), s));
		return list;
	}

	public sealed class PlaneSpec
	{
		public string name, description;
		public float price, agility, speed, boostSpeed, defense;
		/// <summary>
		/// ammoLimit has five entries in WeaponManager's weapon order; e.g. the Trainer carries at
		/// most 10 guided missiles and 20 rockets.
		/// </summary>
		public int[] prerequisite, ammoLimit;
		public Airplane.Generation generation;
	}

	public static readonly PlaneSpec[] PlaneSpecs =
	{
		new PlaneSpec { name = "Trainer", description = "A light trainer, quick to turn.", price = 0, agility = 60, speed = 150,
			boostSpeed = 300, defense = 100, prerequisite = new int[0], ammoLimit = new[] { 10, 4, 6, 4, 20 }, generation = Airplane.Generation.FIRST },
		new PlaneSpec { name = "Fighter", description = "A fighter with more armour and speed.", price = 15000, agility = 70, speed = 180,
			boostSpeed = 400, defense = 150, prerequisite = new int[0], ammoLimit = new[] { 12, 6, 8, 6, 30 }, generation = Airplane.Generation.SECOND },
		new PlaneSpec { name = "Interceptor", description = "The fastest plane of the air force.", price = 40000, agility = 80, speed = 220,
			boostSpeed = 600, defense = 200, prerequisite = new[] { 1 }, ammoLimit = new[] { 16, 8, 10, 8, 40 }, generation = Airplane.Generation.THIRD },
	};

	/// <summary>
	/// Null until the first Planes call; after that it holds the prefab list for the rest of the
	/// program.
	/// </summary>
	static List<GameObject> planes;

	// The airplane prefabs, built once: Airplane.id equals the list index.
	public static List<GameObject> Planes()
	{
		// Returning the cached list keeps the prefabs from being built twice, and every caller
		// gets the same list instance.
		if (planes != null) return planes;
		planes = new List<GameObject>();
		for (int i = 0; i < PlaneSpecs.Length; i++) planes.Add(EngineHost.Prefab(Plane(i, PlaneSpecs[i])));
		return planes;
	}

	/// <summary>
	/// Builds one plane hierarchy: a root carrying the Airplane, empty child transforms for the
	/// control surfaces and trails, two missile launch points, two cannon muzzles and a flame
	/// exhaust.
	/// </summary>
	static GameObject Plane(int id, PlaneSpec s)
	{
		GameObject root = Make.Obj(s.name);
		Airplane a = root.AddComponent<Airplane>();
		a.id = id;
		a.pName = s.name;
		a.description = s.description;
		a.generation = s.generation;
		a.isAvailable = true;
		a.price = s.price;
		a.agility = s.agility;
		a.speed = s.speed;
		a.boostSpeed = s.boostSpeed;
		// Boost time and cooldown are the same for every plane and are not taken from the spec.
		a.boostTime = 3;
		a.boostCooldown = 4;
		a.defense = s.defense;
		a.missionPreRequisite = s.prerequisite;
		a.missionFreePreRequisite = new int[0];
		a.ammoLimit = s.ammoLimit;
		// For id 0 this gives "plane0.png" and the texture "plane0"; PlaneInfos builds the same
		// name from the same index, so the two stay in step.
		a.storeTextureName = "plane" + id + ".png";
		a.storeTexture = Make.Tex("plane" + id);
		a.body = Make.Obj("body", root);
		a.aileronL = Make.Obj("aileronL", root).transform;
		a.aileronR = Make.Obj("aileronR", root).transform;
		a.rudder = Make.Obj("rudder", root).transform;
		a.elevator = Make.Obj("elevator", root).transform;
		a.LeftTrail = Make.Obj("LeftTrail", root);
		a.RightTrail = Make.Obj("RightTrail", root);
		// Both points sit at local (x, -0.5, 1), 3 units to the left and right of the root; the
		// muzzles sit at 2 units.
		a.missileLaunchPos = new[] { Side(root, "missileL", -3), Side(root, "missileR", 3) };
		a.cannonPos = new[] { Muzzle(root, "cannonL", -2), Muzzle(root, "cannonR", 2) };
		GameObject flames = Make.Obj("FlameExaustor", root);
		FlameExaustor f = flames.AddComponent<FlameExaustor>();
		GameObject flame = Make.Obj("flame", flames);
		// Make.Anim reads name and length pairs: growOut 0.3 s, idle 1 s, growIn 0.3 s.
		Make.Anim(flame, "growOut", 0.3f, "idle", 1f, "growIn", 0.3f);
		f.flames = new[] { flame };
		a.flameExaustor = f;
		a.startAnimName = "";
		a.endAnimName = "";
		return root;
	}

	static Transform Side(GameObject root, string name, float x)
	{
		GameObject go = Make.Obj(name, root);
		// The position is set after parenting, so it is relative to root.
		go.transform.localPosition = new Vector3(x, -0.5f, 1f);
		return go.transform;
	}

	static Transform Muzzle(GameObject root, string name, float x)
	{
		// Same placement as Side, plus a MuzzleController on that point.
		Transform t = Side(root, name, x);
		MuzzleController m = t.gameObject.AddComponent<MuzzleController>();
		m.scaleFactor = 1.5f;
		m.rotationFactor = 90;
		return t;
	}

	/// <summary>
	/// Builds the light info entries without building any prefab. Entry i mirrors plane i's name,
	/// generation and store texture name.
	/// </summary>
	public static AirplaneInfo[] PlaneInfos()
	{
		AirplaneInfo[] infos = new AirplaneInfo[PlaneSpecs.Length];
		for (int i = 0; i < infos.Length; i++)
		{
			infos[i] = new AirplaneInfo();
			infos[i].storeTextureName = "plane" + i + ".png";
			infos[i].pName = PlaneSpecs[i].name;
			infos[i].generation = PlaneSpecs[i].generation;
		}
		return infos;
	}

	// PlaneManager with the catalogue's prefabs.
	public static PlaneManager PlaneManager()
	{
		// Each call makes a new PlaneManager object, but all of them point at the one cached
		// prefab list.
		PlaneManager pm = Make.Obj("PlaneManager").AddComponent<PlaneManager>();
		pm.airplanes = Planes();
		pm.freeAirplanes = new List<GameObject>();
		pm.airplanesInfos = PlaneInfos();
		return pm;
	}

	/// <summary>
	/// The index is the weapon id. Weapon() and the hangar's ammo entries both read their names
	/// from here.
	/// </summary>
	public static readonly string[] WeaponNames = { "Guided Missiles", "Multi-Missiles", "Bomb", "AGM-65", "Unguided Rockets" };

	// WeaponManager's five weapons, in the order of the store and the HUD. Kept across scenes by
	// WeaponManager itself; a second one destroys itself.
	public static WeaponManager WeaponManager()
	{
		WeaponManager wm = Make.Obj("WeaponManager").AddComponent<WeaponManager>();
		wm.weapons = new[]
		{
			Weapon(0, "Guided missiles lock on one target.", AmmoType.GUIDED_MISSILE, TargetType.NONE, 10, 1, 100, 1f, false, false),
			Weapon(1, "Four missiles for up to four locked enemies.", AmmoType.GUIDED_MISSILE, TargetType.NONE, 4, 4, 400, 3f, true, false),
			Weapon(2, "A bomb for a locked ground target.", AmmoType.BOMB, TargetType.GROUND, 6, 1, 250, 1f, false, true),
			Weapon(3, "An air-to-ground missile.", AmmoType.GUIDED_MISSILE, TargetType.GROUND, 4, 1, 300, 1f, false, true),
			Weapon(4, "Rockets fly straight ahead.", AmmoType.UNGUIDED_MISSILE, TargetType.NONE, 20, 1, 20, 0.3f, false, false),
		};
		return wm;
	}

	/// <summary>
	/// i sets the id, the name, the "weapon"+i texture and the prefab. Outside 0..4, WeaponNames[i]
	/// throws IndexOutOfRangeException.
	/// </summary>
	static CAmmoContainer Weapon(int i, string text, AmmoType type, TargetType target, int max, int hitable, int price,
		float cooldown, bool multi, bool camera)
	{
		CAmmoContainer c = new CAmmoContainer();
		c.id = i;
		c.aName = WeaponNames[i];
		c.discription = text;
		c.type = type;
		c.targetType = target;
		c.maxAmount = max;
		c.hitableAmount = hitable;
		c.price = price;
		c.cooldown = cooldown;
		c.isMulti = multi;
		c.usesCamera = camera;
		c.storeTexture = Make.Tex("weapon" + i);
		// The first call here makes CombatPrefabs build all its prefabs.
		c.prefab = CombatPrefabs.Weapon(i);
		return c;
	}
}
