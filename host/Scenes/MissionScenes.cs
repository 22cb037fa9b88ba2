// The four mission scenes of the catalogue: one shared builder for the player's plane, cameras,
// HUD, touch controls, pilot voice, debrief and game controller, and each mission's own world
// (enemies, targets, the defended transport, the time limit, the ending).
using System;
using UnityEngine;

/// <summary>
/// Each mission method is a scene entry, with Order 10 to 13. It passes Build its scene name, the
/// player's start point and a delegate that adds that mission's own world once the shared pieces
/// and the Mission object exist.
/// </summary>
public static class MissionScenes
{
	[Scene("Mission1", Order = 10)]
	static void Mission1()
	{
		// The player starts at (0, 500, 0), the same height as the Fighter placed 2600 ahead on z.
		Build("Mission1", new Vector3(0, 500, 0), delegate(Mission m, GameObject missions)
		{
			// The Fighter comes head-on; the Wingman, ahead and flying away, turns back to attack.
			Place(CombatPrefabs.Fighter, "Fighter", new Vector3(0, 500, 2600), 180);
			Place(CombatPrefabs.Fighter, "Wingman", new Vector3(500, 600, 2600), 0);
		});
	}

	[Scene("Mission2", Order = 11)]
	static void Mission2()
	{
		// The start here is lower, at 300, and both ground targets sit at y = 0, the top of the
		// Ground sphere.
		Build("Mission2", new Vector3(0, 300, 0), delegate(Mission m, GameObject missions)
		{
			Place(CombatPrefabs.Bunker, "Bunker", new Vector3(0, 0, 2200), 0);
			Place(CombatPrefabs.Ship, "ShipRoot", new Vector3(600, 0, 2700), 90);
			Radio("Targets marked: the bunker and the ship.", 1);
		});
	}

	[Scene("Mission3", Order = 12)]
	static void Mission3()
	{
		Build("Mission3", new Vector3(0, 500, 0), delegate(Mission m, GameObject missions)
		{
			// The transport's path reports its arrival to this same "missions" object, which holds
			// the mission's MissionManager.
			m.waitForEventToEnd = true;
			Transport(missions);
			Radio("Bombers inbound! Cover the transport.", 1);
			// Both bombers face heading 180, that is back toward the start, from 3000 and 3200
			// ahead on z.
			Place(CombatPrefabs.Bomber, "Bomber", new Vector3(-500, 600, 3000), 180);
			Place(CombatPrefabs.Bomber, "Bomber", new Vector3(500, 700, 3200), 180);
			// Dropped by the bombers onto the transport's route, as it passes below.
			Place(CombatPrefabs.EnemyBomb, "EnemyBomb", new Vector3(800, 320, -100), 0);
			Place(CombatPrefabs.EnemyBomb, "EnemyBomb", new Vector3(800, 720, 0), 0);
		});
	}

	[Scene("Mission4", Order = 13)]
	static void Mission4()
	{
		Build("Mission4", new Vector3(0, 500, 0), delegate(Mission m, GameObject missions)
		{
			Place(CombatPrefabs.Bunker, "Headquarters", new Vector3(0, 0, 2500), 0);
			// Both on one pass, so that a strike from the start can take them out together.
			Place(CombatPrefabs.Bunker, "Radar Station", new Vector3(-300, 0, 2800), 0);
			// The reinforcement container gets one fighter prefab per spawn point. The points sit
			// at x = ±1500, 3500 ahead, and both face back toward the start; the container is
			// added to the mission's enemies.
			EnemyContainer reinforcements = Make.Obj("Reinforcements").AddComponent<EnemyContainer>();
			reinforcements.prefabs = new[] { CombatPrefabs.Fighter, CombatPrefabs.Fighter };
			reinforcements.spawnPoints = new[] { Point("Spawn1", new Vector3(1500, 800, 3500), 180), Point("Spawn2", new Vector3(-1500, 800, 3500), 180) };
			m.enemies.Add(reinforcements);
			// The targets are counted and the reinforcements called 3 s after take-off.
			m.timeToStart = 3;
			m.spawnInterval = 5;
			Radio("Take out the headquarters and the radar station!", 1);
			// Only this mission adds a TimeCountDown and the ending sequence.
			Make.Obj("TimeCountDown").AddComponent<TimeCountDown>();
			Ending();
		});
	}

	/// <summary>
	/// Returns a bare marker transform. The heading is a yaw in degrees around the world y axis;
	/// pitch and roll stay zero.
	/// </summary>
	internal static Transform Point(string name, Vector3 position, float heading)
	{
		GameObject go = Make.Obj(name, position);
		go.transform.rotation = Quaternion.Euler(0, heading, 0);
		return go.transform;
	}

	/// <summary>
	/// Clones the prefab at the position with that yaw. Renaming the clone drops Unity's "(Clone)"
	/// suffix, so it can be found by these names. The callers in this file ignore the returned
	/// object.
	/// </summary>
	internal static GameObject Place(Transform prefab, string name, Vector3 position, float heading)
	{
		Transform t = UnityEngine.Object.Instantiate(prefab, position, Quaternion.Euler(0, heading, 0)) as Transform;
		t.name = name;
		return t.gameObject;
	}

	/// <summary>
	/// Every message built here lasts 2. Callers that need a priority message set priorityMsg on
	/// the returned object.
	/// </summary>
	internal static AvtMessage Msg(string text, AvtMessage.Icon icon)
	{
		AvtMessage m = new AvtMessage();
		m.msg = text;
		m.icon = icon;
		m.duration = 2;
		return m;
	}

	// A radio message the mission plays that many seconds after it starts.
	static void Radio(string text, float time)
	{
		// Each call makes its own "Radio" object, so one scene can hold several timed messages at
		// once.
		TimedMessage t = Make.Obj("Radio").AddComponent<TimedMessage>();
		t.message = Msg(text, AvtMessage.Icon.AWACS);
		t.time = time;
	}

	/// <summary>
	/// Wraps a single message into a group, as the pilot's message slots take groups.
	/// </summary>
	internal static MessageGroup Group(string text, AvtMessage.Icon icon)
	{
		MessageGroup g = new MessageGroup();
		g.messages = new[] { Msg(text, icon) };
		return g;
	}

	// A HUD button's place: from a corner, in percent of the screen's width and height, and its
	// size in percent of the screen's height.
	static UIScreenPosition Corner(bool right, bool bottom, float fromSide, float fromEdge, float size)
	{
		// Width and height are the same fraction of the screen's height. For a right-side button
		// the width is turned into a fraction of the screen's width through Screen.height /
		// Screen.width, so the button stays square. For example, at 1920×1080 with fromSide 4 and
		// size 15: x = 1 - 0.04 - 0.15·1080/1920 = 0.876, and a bottom edge of 4 gives y = 1 -
		// 0.04 - 0.15 = 0.81. The screen size is read once, while the scene is built.
		UIScreenPosition p = new UIScreenPosition();
		p.width = p.height = size / 100f;
		p.x = right ? 1 - fromSide / 100f - p.width * Screen.height / Screen.width : fromSide / 100f;
		p.y = bottom ? 1 - fromEdge / 100f - p.height : fromEdge / 100f;
		return p;
	}

	// A child in its parent's place (Make.Obj keeps the child where the world origin is).
	internal static GameObject Child(string name, GameObject parent)
	{
		GameObject go = Make.Obj(name, parent);
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	internal static ParticleSystem Particles(string name, GameObject parent)
	{
		return Child(name, parent).AddComponent<ParticleSystem>();
	}

	/// <summary>
	/// Places a camera as a child of the parent at a local offset, pitched about the local x axis
	/// by the given degrees.
	/// </summary>
	internal static Camera Cam(string name, GameObject parent, Vector3 position, float pitch)
	{
		GameObject go = Child(name, parent);
		go.transform.localPosition = position;
		go.transform.localRotation = Quaternion.Euler(pitch, 0, 0);
		return go.AddComponent<Camera>();
	}

	internal static UIToolkit Layer(string name)
	{
		return Make.Obj(name).AddComponent<UIToolkit>();
	}

	// The pieces a mission scene shares with the wave mission (WaveScene), in the order they are built.

	internal static GameObject Ground()
	{
		// A sphere with radius 100000, centred 100000 below the origin, has its top at y = 0.
		// Close to the origin it acts as flat ground, on the Ground layer and tagged "Terrain".
		GameObject ground = Make.Obj("Terrain");
		ground.tag = "Terrain";
		ground.layer = CombatPrefabs.Ground;
		SphereCollider earth = ground.AddComponent<SphereCollider>();
		earth.center = new Vector3(0, -100000, 0);
		earth.radius = 100000;
		return ground;
	}

	internal static UIManager UI()
	{
		UIToolkit text = Layer("UIText"), gameplay = Layer("UIGameplay"), hangarEnd = Layer("UIHangarEnd");
		UIManager ui = Make.Obj("UIManager").AddComponent<UIManager>();
		ui.uiText = text;
		ui.uiGameplay = gameplay;
		ui.uiHangarEnd = hangarEnd;
		ui.enemyNameColor = Color.white;
		ui.enemyLifeNormColor = Color.green;
		ui.enemyLifeDangerColor = Color.red;
		return ui;
	}

	internal static GameObject Mover(Vector3 start)
	{
		// The mover is kinematic and ignores gravity. Its aim-assist mask, 1 << EnemyLayer, has
		// only the enemy layer's bit set.
		GameObject mover = Make.Obj("Mover", start);
		Rigidbody moverBody = mover.AddComponent<Rigidbody>();
		moverBody.useGravity = false;
		moverBody.isKinematic = true;
		mover.AddComponent<AudioSource>();
		MoverController mc = mover.AddComponent<MoverController>();
		mc.aimAssistMask = 1 << CombatPrefabs.EnemyLayer;
		mc.boostAudio = Make.Clip("boost", 1f);
		return mover;
	}

	internal static GameObject Player(Vector3 start, GameObject mover)
	{
		// The plane has a solid sphere with radius 6 and, on a child, a larger trigger sphere with
		// radius 8. That trigger is tagged "DestructiveCollider" on the PlayerHit layer. The
		// plane's AirplaneMotion is given the mover as its target.
		GameObject player = Make.Obj("Player", start);
		player.tag = "Player";
		player.layer = CombatPrefabs.PlayerLayer;
		AudioSource engine = player.AddComponent<AudioSource>();
		engine.clip = Make.Clip("engine", 2f);
		engine.loop = true;
		player.AddComponent<Rigidbody>().useGravity = false;
		player.AddComponent<SphereCollider>().radius = 6;
		Child("Sounds", player).AddComponent<AudioSource>();
		AudioSource gun = Child("MachinegunAudio", player).AddComponent<AudioSource>();
		gun.clip = Make.Clip("machinegun", 1f);
		gun.loop = true;
		GameObject hitbox = Child("Hitbox", player);
		hitbox.tag = "DestructiveCollider";
		hitbox.layer = CombatPrefabs.PlayerHit;
		SphereCollider hitSphere = hitbox.AddComponent<SphereCollider>();
		hitSphere.isTrigger = true;
		hitSphere.radius = 8;
		AudioSource groundHit = Child("GroundHitSound", player).AddComponent<AudioSource>();
		groundHit.clip = Make.Clip("ground_hit", 1f);
		AirplaneMotion motion = player.AddComponent<AirplaneMotion>();
		motion.target = mover;
		motion.damp = 5;
		motion.explosion = CombatPrefabs.Explosion;
		// The same explosion prefab is used for both ground and water crashes.
		motion.waterExplosion = CombatPrefabs.Explosion;
		motion.damageSmoke = Particles("DamageSmoke", player);
		motion.damageFire = Particles("DamageFire", player);
		motion.metalHit = Particles("MetalHit", player);
		motion.groundHitParticle = Particles("GroundHit", player);
		motion.groundHitSound = groundHit;
		motion.hitParticleRange = new Vector3(2, 1, 4);
		AirplaneCombat combat = player.AddComponent<AirplaneCombat>();
		combat.switchAmmo = Make.Clip("switch_weapon", 0.3f);
		combat.noAmmo = Make.Clip("no_ammo", 0.3f);
		player.AddComponent<MachineGun>().fireRate = 20;
		return player;
	}

	internal static void Combat()
	{
		// The HUD, target lock, bullet pool, score and enemy camera exist once per scene. The lock
		// reaches targets within 3000 and 60 degrees, and locks at 40 degrees after 0.7.
		HUD hud = Make.Obj("HUD").AddComponent<HUD>();
		hud.lifeProp = Make.Pct(45, 1, 10, 10);
		hud.targetDestBottomProp = Make.Pct(30, 0, 40, 8);
		hud.targetDestY = 0.25f;
		hud.msgDuration = 2;
		hud.tgtStarttLifeCol = Color.green;
		hud.tgtEndLifeCol = Color.red;

		LockTarget locker = Make.Obj("LockTarget").AddComponent<LockTarget>();
		locker.maxDist = 3000;
		locker.maxAngle = 60;
		locker.lockAngle = 40;
		locker.lockTime = 0.7f;
		GameObject poolObj = Make.Obj("AmmoPool");
		poolObj.AddComponent<AudioSource>();
		AmmoPool pool = poolObj.AddComponent<AmmoPool>();
		pool.playerBulletPrefab = CombatPrefabs.PlayerBullet;
		pool.enemyBulletPrefab = CombatPrefabs.EnemyBullet;
		pool.hitSound = Make.Clip("bullet_hit", 0.2f);
		Make.Obj("ScoreManager").AddComponent<ScoreManager>();
		Make.Obj("EnemyCameraControl").AddComponent<EnemyCameraControl>();
	}

	internal static void Pilot()
	{
		// The pilot's three warnings each hold a single message. The avatar playback gets its own
		// AudioSource next to it.
		PilotMessages pilot = Make.Obj("PilotMessages").AddComponent<PilotMessages>();
		pilot.incomingMissile = Group("Missile incoming!", AvtMessage.Icon.AWACS);
		pilot.planeHit = Group("We're hit!", AvtMessage.Icon.PILOT);
		pilot.planeHitHard = Group("Heavy damage!", AvtMessage.Icon.PILOT);
		GameObject avatarObj = Make.Obj("AvatarPlayback");
		avatarObj.AddComponent<AudioSource>();
		AvatarPlayback avatar = avatarObj.AddComponent<AvatarPlayback>();
		avatar.imgPropRct = Make.Pct(2, 70, 10, 10);
		avatar.txtSpace = 0.2f;
		avatar.txtXSize = 4;
	}

	internal static EndMission Debrief()
	{
		// The debrief's six stat names and its five badge names and files are parallel lists:
		// badge name i pairs with badge file i.
		EndMission end = Make.Obj("EndMission").AddComponent<EndMission>();
		end.ejectedPilot = Make.Obj("EjectedPilot", new Vector3(0, 50, 0));
		end.backgroundRct = Make.Pct(10, 8, 80, 84);
		end.leftColumnProp = Make.Pct(18, 28, 40, 48);
		end.rightColumnProp = Make.Pct(62, 28, 22, 48);
		end.bgColor = new Color(0, 0, 0, 0.8f);
		end.textColor = Color.white;
		end.pointsColor = new Color(0.6f, 1, 0.6f);
		end.titleColor = Color.white;
		end.goldColor = new Color(1, 0.84f, 0);
		end.failingColor = Color.red;
		end.textProp = 0.004f;
		end.showStatsInterval = 0.4f;
		end.yOffset = 50;
		end.badgeProp = 0.08f;
		end.statsNames = new[] { "Enemies destroyed", "Mission score", "Killstreak", "Armor", "Mission reward", "Total" };
		end.badgesNames = new[] { "Cadet", "Lieutenant", "Captain", "Major", "Ace" };
		end.badgesFileNames = new[] { "badge0.png", "badge1.png", "badge2.png", "badge3.png", "badge4.png" };
		end.enemiesKilledBonus = 1000;
		end.killstreakBonus = 300;
		end.remainingArmorBonus = 1000;
		return end;
	}

	internal static MusicController Music()
	{
		// The music holds a single mission track plus one cue for success and one for failure.
		GameObject musicObj = Make.Obj("Music");
		musicObj.AddComponent<AudioSource>();
		MusicController music = musicObj.AddComponent<MusicController>();
		music.tracks = new[] { Make.Clip("music_mission", 120f) };
		music.successCue = Make.Clip("music_success", 4f);
		music.failureCue = Make.Clip("music_failure", 4f);
		return music;
	}

	// Everything a mission scene holds besides its own world, in the order the scripts need to
	// start: the plane and its weapons, the game controller that adds the profile's ammo to them,
	// then the HUD that shows them, and the HUD before the compass.
	static void Build(string scene, Vector3 start, Action<Mission, GameObject> content)
	{
		// The spec is looked up by the scene name, so each name passed in must match a catalogue
		// mission. The layer matrix and the catalogue managers are set up before any scene object
		// is made.
		Catalogue.MissionSpec spec = Catalogue.MissionByScene(scene);
		CombatPrefabs.LayerMatrix();
		Catalogue.PlaneManager();
		Catalogue.WeaponManager();

		Ground();
		UIManager ui = UI();
		UIToolkit text = ui.uiText, gameplay = ui.uiGameplay;
		GameObject mover = Mover(start);
		GameObject player = Player(start, mover);
		// Started after the plane's weapons and before the HUD, so that the HUD counts the
		// profile's ammo it merges into them.
		GameController game = Make.Obj("GameController").AddComponent<GameController>();

		GameObject rig = Make.Obj("CameraRig", start);
		FollowAirplane follow = rig.AddComponent<FollowAirplane>();
		Camera chase = Cam("ChaseCam", rig, new Vector3(0, 10, -40), 8);
		Camera cockpit = Cam("CockpitCam", rig, new Vector3(0, 1.5f, 4), 0);
		// The chase camera starts active and the cockpit camera inactive. Both are tagged
		// MainCamera and get a shake effect, and SwitchCamera is given both to swap between.
		cockpit.gameObject.SetActive(false);
		foreach (Camera c in new[] { chase, cockpit })
		{
			c.tag = "MainCamera";
			c.gameObject.AddComponent<ShakeEffect>();
		}
		Make.Anim(chase.gameObject, "cameraPilot", 4f, "cameraRotating", 10f);
		follow.target = player.transform;
		follow.cam1 = chase;
		follow.cameras = new[] { chase, cockpit };
		rig.AddComponent<SwitchCamera>().cameraList = new[] { chase.gameObject, cockpit.gameObject };
		MovementEffect lines = Child("SpeedLines", chase.gameObject).AddComponent<MovementEffect>();
		lines.inner = Child("Inner", lines.gameObject);
		lines.outer = Child("Outer", lines.gameObject);
		Make.Anim(lines.inner, "speedLines", 1f);
		Make.Anim(lines.outer, "speedLines", 1f);
		lines.animName = "speedLines";
		lines.startSpeed = 1;

		GameObject radarObj = Make.Obj("RadarCamera");
		RadarCamera radar = radarObj.AddComponent<RadarCamera>();
		radar.target = player.transform;
		// Pitching the radar camera 90 degrees makes it look straight down; the radar is given a
		// height of 3000.
		radar.targetCam = Cam("RadarCam", radarObj, Vector3.zero, 90);
		radar.height = 3000;
		GameObject mapObj = Make.Obj("MinimapCamera", new Vector3(0, 8000, 0));
		mapObj.transform.rotation = Quaternion.Euler(90, 0, 0);
		// The minimap draws into the middle 60% × 70% of the screen, measured in pixels when the
		// scene is built. For example, at 1920×1080 that is a rectangle at (384, 162) of size 1152
		// × 756.
		mapObj.AddComponent<Camera>().pixelRect = new Rect(0.2f * Screen.width, 0.15f * Screen.height, 0.6f * Screen.width, 0.7f * Screen.height);
		mapObj.AddComponent<MinimapCamera>();

		GameObject inputObj = Make.Obj("ScreenInput");
		UIToolkit icons = inputObj.AddComponent<UIToolkit>();
		// The screen input layer is created here rather than in UI(), and is then filled into the
		// UIManager's screenInput field.
		ui.screenInput = icons;
		ScreenInput input = inputObj.AddComponent<ScreenInput>();
		input.uiToolkitText = text;
		input.uiIcons = icons;
		input.uiGameplay = gameplay;
		input.radarPos = new Rect(0, 10, 180, 180);
		input.boostPos = Corner(true, true, 4, 4, 15);
		input.weaponsPos = Corner(true, true, 4, 22, 15);
		input.machinegunPos = Corner(true, true, 24, 4, 13);
		input.nextWeaponPos = Corner(true, true, 21, 22, 7);
		input.prevWeaponPos = Corner(true, true, 21, 31, 7);
		input.cameraPos = Corner(false, false, 4, 4, 9);
		input.pausePos = Corner(false, false, 4, 15, 9);
		// Only the ammo display's x and y are set; its width and height stay at the values
		// UIScreenPosition starts with.
		input.ammoPos = new UIScreenPosition();
		input.ammoPos.x = 0.8f;
		input.ammoPos.y = 0.1f;
		VirtualJoystickRegion stick = inputObj.AddComponent<VirtualJoystickRegion>();
		stick.region = new Rect(0, 0.2f, 0.45f, 0.8f);
		stick.radius = 100;

		Child("ArrowPointer", mover).AddComponent<ArrowPointerController>();

		Combat();
		Make.Obj("Flash").AddComponent<FlashFogAmbLight>().speed = 2;

		Pilot();

		EndMission end = Debrief();
		end.endGame = spec.endGame;

		Make.Obj("GameInput").AddComponent<GameInput>();
		MusicController music = Music();
		ConfirmDialog dialog = TitleScene.Dialog();
		AdjustAccelerometer calib = TitleScene.Calibration();

		// The mission area is a trigger sphere with radius 4000 on the Zones layer, centred where
		// Make.Obj puts it, and it carries its own looping alarm.
		GameObject areaObj = Make.Obj("MissionArea");
		areaObj.layer = CombatPrefabs.Zones;
		SphereCollider areaSphere = areaObj.AddComponent<SphereCollider>();
		areaSphere.isTrigger = true;
		areaSphere.radius = 4000;
		AudioSource alarm = areaObj.AddComponent<AudioSource>();
		alarm.clip = Make.Clip("alarm", 1f);
		alarm.loop = true;
		MissionArea area = areaObj.AddComponent<MissionArea>();
		area.alerts = new[] { Msg("You are leaving the mission area!", AvtMessage.Icon.AWACS), Msg("Turn back now!", AvtMessage.Icon.AWACS) };
		area.missionAborted = Msg("Mission aborted.", AvtMessage.Icon.AWACS);
		area.missionAborted.priorityMsg = true;
		area.timeToAlert = 5;

		GameObject missions = Make.Obj("Missions");
		// The mission is created under the "missions" object from the spec. It is the only entry
		// in the manager's list, at index 0, which is what missionIndex selects.
		Mission mission = Catalogue.AddMission(Make.Obj(spec.name, missions), spec);
		mission.msgOnEnd = true;
		mission.msgOnFailed = true;
		mission.successMessage = Msg("Mission accomplished! Return to base.", AvtMessage.Icon.AWACS);
		mission.failedMessage = Msg("Mission failed. Return to base.", AvtMessage.Icon.AWACS);
		MissionManager manager = missions.AddComponent<MissionManager>();
		manager.missions = new System.Collections.Generic.List<Mission> { mission };
		manager.missionIndex = 0;
		// The mission's own world is added only now, once the mission and its manager exist, so
		// the delegate can change the mission's fields and its enemies list.
		content(mission, missions);

		// The game controller's dialog, music and calibration fields are set last, after those
		// objects have been built above.
		game.confirmDial = dialog;
		game.music = music;
		game.adjustAccel = calib;
	}

	// The defended transport of the escort mission: it drives to the harbour along its route
	// and tells the mission when it arrives.
	static void Transport(GameObject missions)
	{
		// The transport drives from (800, 5, -300) through (800, 5, 0) to the harbour at (800, 5,
		// 300): 600 units of road at speed 25, with its height kept fixed.
		GameObject go = Make.Obj("Transport", new Vector3(800, 5, -300));
		go.tag = "DefendTarget";
		go.AddComponent<SphereCollider>().radius = 15;
		DeffendTarget d = go.AddComponent<DeffendTarget>();
		d.defendName = "Transport";
		d.life = 100;
		d.showMessage = true;
		// One message a fifth of the life, the first for the first hits (the lowest band plays the last).
		d.messages = new[]
		{
			Msg("Bombs falling near us!", AvtMessage.Icon.CAPTAIN), Msg("We're taking hits!", AvtMessage.Icon.CAPTAIN),
			Msg("Heavy damage on the transport!", AvtMessage.Icon.CAPTAIN), Msg("We can't take much more!", AvtMessage.Icon.CAPTAIN),
			Msg("The transport is burning!", AvtMessage.Icon.CAPTAIN),
		};
		d.deathMessage = Msg("The transport is lost!", AvtMessage.Icon.AWACS);
		d.deathMessage.priorityMsg = true;
		d.showParticle = true;
		// There are three smoke children, Smoke1 to Smoke3, for the 0.75, 0.5 and 0.25 thresholds.
		// Each starts inactive, with its own ParticleSystem.
		float[] below = { 0.75f, 0.5f, 0.25f };
		d.particles = new DamageParticles[below.Length];
		for (int i = 0; i < below.Length; i++)
		{
			d.particles[i] = new DamageParticles();
			d.particles[i].particle = Child("Smoke" + (i + 1), go);
			d.particles[i].particle.AddComponent<ParticleSystem>();
			d.particles[i].particle.SetActive(false);
			d.particles[i].percentage = below[i];
		}
		PathFollower path = go.AddComponent<PathFollower>();
		path.wpts = new[] { Point("Waypoint1", new Vector3(800, 5, 0), 0), Point("Harbour", new Vector3(800, 5, 300), 0) };
		path.speed = 25;
		path.smoothRotation = true;
		path.rotationDamping = 3;
		path.wptPrecision = 5;
		path.dontChangeY = true;
		// The arrival callback goes to the "missions" object, the one holding the MissionManager
		// and the mission.
		path.callbackAtArrival = missions;
	}

	// The closing sequence of the last mission: a camera over a panel of pictures, then the
	// closing words.
	static void Ending()
	{
		// The three pictures and the three wait times of 4 pair up by index. The two closing
		// messages are typed at an interval of 0.04.
		EndingSequence e = Make.Obj("EndingSequence").AddComponent<EndingSequence>();
		e.textures = new Texture[] { Make.Tex("ending1"), Make.Tex("ending2"), Make.Tex("ending3") };
		e.waitingTime = new float[] { 4, 4, 4 };
		e.messages = new[] { "The war is over.", "The squadron flies home." };
		e.typingInterval = 0.04f;
		e.betweenMessagesInterval = 1.5f;
		e.audioSrc = e.gameObject.AddComponent<AudioSource>();
		e.audioSrc.clip = Make.Clip("music_ending", 30f);
		// Away from the mission's world, drawn over the mission's cameras.
		Vector3 away = new Vector3(0, -10000, 0);
		e.cam = Make.Obj("EndingCam", away).AddComponent<Camera>();
		e.cam.depth = 1;
		e.cam.gameObject.SetActive(false);
		e.panel = Make.Obj("EndingPanel", away + Vector3.forward * 5);
		e.panelRenderer = e.panel.AddComponent<MeshRenderer>();
		e.panelRenderer.material = new Material();
		// The ending camera and panel both start inactive.
		e.panel.SetActive(false);
		e.textAreaProp = new Rect(0.08f, 0.1f, 84, 70);
	}
}
