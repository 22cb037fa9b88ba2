// Scene "WaveMission": the older mission parts in one scene. GameControllerBkp runs the time
// limit and the enemy waves beside the disabled GameController the other scripts call; the older
// immediate-mode HUD (ScreenInput1, on the object named "ScreenInput") beside the newer HUD it
// leans on, whose layers stay off; EnemyLabel's target markers on its own sprite camera; the demo
// setup; the pilot videos; the aim point of the aimed bombs; hit particles on the ground.
using System.Collections.Generic;
using UnityEngine;
using static MissionScenes;

public static class WaveScene
{
	const int UILayer = CombatPrefabs.UILayer;

	static Transform aimPoint, aimBomb, freeFallBomb, hitParticle;

	// The aimed bomb (BombController) and the free-fall bomb aimed at a point (FreeFallBomb):
	// prefabs no script of the scene holds, for what drops them.
	public static Transform AimBomb { get { Prefabs(); return aimBomb; } }
	public static Transform FreeFallBomb { get { Prefabs(); return freeFallBomb; } }

	[Scene("WaveMission", Order = 20)]
	static void Build()
	{
		Prefabs();
		CombatPrefabs.LayerMatrix();
		Catalogue.PlaneManager();
		Catalogue.WeaponManager();

		GameObject ground = Ground();
		HitableObject hitable = ground.AddComponent<HitableObject>();
		hitable.hitName = HitNames.scenario;
		hitable.hitParticle = hitParticle;

		UIManager ui = UI();

		Vector3 start = new Vector3(0, 500, 0);
		GameObject mover = Mover(start);

		GameObject player = Player(start, mover);
		// Both controllers start after the plane's weapons; the older one runs the mission.
		GameObject gameObj = Make.Obj("GameController");
		GameControllerBkp waves = gameObj.AddComponent<GameControllerBkp>();
		waves.missionTime = 40;
		// Two far points ahead, and one on the route that the plane is passing at the first wave.
		waves.airSpawners = new[] { Point("Spawn1", new Vector3(1500, 800, 3500), 0), Point("Spawn2", new Vector3(0, 900, 9500), 0),
			Point("Spawn3", new Vector3(0, 500, 800), 0) };
		waves.airEnemies = new[] { CombatPrefabs.Fighter, CombatPrefabs.Bomber };
		waves.groundSpawners = new Transform[0];
		waves.groundEnemies = new Transform[0];
		waves.groundPackages = new Transform[0];
		GameController game = gameObj.AddComponent<GameController>();
		game.enabled = false;

		// The demo: plane 1 (set before the plane is spawned) and stocked slots (after the profile's
		// ammo is added to them).
		DemoSetup demo = Make.Obj("DemoSetup").AddComponent<DemoSetup>();
		demo.rctProp = Make.Pct(35, 2, 30, 6);
		demo.style = Make.Style();

		GameObject rig = Make.Obj("CameraRig", start);
		rig.AddComponent<AudioListener>();
		FollowAirplane follow = rig.AddComponent<FollowAirplane>();
		Camera chase = Cam("ChaseCam", rig, new Vector3(0, 10, -40), 8);
		Camera cockpit = Cam("CockpitCam", rig, new Vector3(0, 1.5f, 4), 0);
		foreach (Camera c in new[] { chase, cockpit })
		{
			c.tag = "MainCamera";
			c.cullingMask = ~(1 << UILayer);
			c.gameObject.AddComponent<ShakeEffect>();
		}
		cockpit.gameObject.SetActive(false);
		Make.Anim(chase.gameObject, "cameraPilot", 4f, "cameraRotating", 10f);
		follow.target = player.transform;
		follow.cam1 = chase;
		follow.cameras = new[] { chase, cockpit };
		SwitchCamera switcher = rig.AddComponent<SwitchCamera>();
		switcher.cameraList = new[] { chase.gameObject, cockpit.gameObject };

		GameObject radarObj = Make.Obj("RadarCamera");
		RadarCamera radar = radarObj.AddComponent<RadarCamera>();
		radar.target = player.transform;
		radar.targetCam = Cam("RadarCam", radarObj, Vector3.zero, 90);
		radar.targetCam.cullingMask = ~(1 << UILayer);
		radar.height = 3000;
		GameObject mapObj = Make.Obj("MinimapCamera", new Vector3(0, 8000, 0));
		mapObj.transform.rotation = Quaternion.Euler(90, 0, 0);
		Camera map = mapObj.AddComponent<Camera>();
		map.pixelRect = new Rect(0.2f * Screen.width, 0.15f * Screen.height, 0.6f * Screen.width, 0.7f * Screen.height);
		map.cullingMask = ~(1 << UILayer);
		mapObj.AddComponent<MinimapCamera>();

		OldHud(ui);

		Child("ArrowPointer", mover).AddComponent<ArrowPointerController>();
		Combat();

		Labels(chase, player);
		Aim();
		Video();

		Pilot();
		Debrief();
		Make.Obj("GameInput").AddComponent<GameInput>();
		MusicController music = Music();
		game.confirmDial = TitleScene.Dialog();
		game.music = music;
		game.adjustAccel = TitleScene.Calibration();

		// The mission the kills and the debrief report to: the waves end it at the time limit only.
		GameObject missions = Make.Obj("Missions");
		Mission mission = Make.Obj("Waves", missions).AddComponent<Mission>();
		mission.missionName = "Waves";
		mission.scene = "WaveMission";
		mission.waitForEventToEnd = true;
		mission.msgOnFailed = true;
		mission.failedMessage = Msg("Mission failed. Return to base.", AvtMessage.Icon.AWACS);
		mission.objectives = new List<Objective>();
		mission.targets = new List<DamageReceiver>();
		mission.enemies = new List<EnemyContainer>();
		MissionManager manager = missions.AddComponent<MissionManager>();
		manager.missions = new List<Mission> { mission };

		// Ahead at the start: a plane flying away and two bunkers below it.
		Place(CombatPrefabs.Fighter, "Wingman", new Vector3(500, 600, 2600), 0);
		Place(CombatPrefabs.Bunker, "Bunker", new Vector3(0, 0, 2200), 0);
		Place(CombatPrefabs.Bunker, "Depot", new Vector3(-400, 0, 2600), 0);
	}

	// The older HUD on the object the wave controller hides when it pauses, and the newer HUD its
	// scripts lean on: its stick steers, its layers stay off.
	static void OldHud(UIManager ui)
	{
		GameObject hidden = Make.Obj("NewHudLayer");
		hidden.SetActive(false);
		UIToolkit off = hidden.AddComponent<UIToolkit>();
		GameObject baseObj = Make.Obj("TouchPad");
		ScreenInput input = baseObj.AddComponent<ScreenInput>();
		input.uiToolkitText = off;
		input.uiIcons = off;
		input.uiGameplay = off;
		input.radarPos = new Rect(0, 10, 180, 180);
		input.boostPos = input.weaponsPos = input.machinegunPos = input.nextWeaponPos = input.prevWeaponPos = input.cameraPos =
			input.pausePos = input.ammoPos = new UIScreenPosition();
		VirtualJoystickRegion stick = baseObj.AddComponent<VirtualJoystickRegion>();
		stick.region = new Rect(0, 0.5f, 0.45f, 0.5f);
		stick.radius = 100;

		GameObject inputObj = Make.Obj("ScreenInput");
		ui.screenInput = inputObj.AddComponent<UIToolkit>();
		ScreenInput1 old = inputObj.AddComponent<ScreenInput1>();
		old.agm65 = Make.Tex("AGM-65");
		old.agm65Pressed = Make.Tex("AGM-65_PRESSED");
		old.boost = Make.Tex("Afterburner_Boost");
		old.boostPressed = Make.Tex("Afterburner_BoostPRESSED");
		old.bomb = Make.Tex("Bomb");
		old.bombPressed = Make.Tex("BombPRESSED");
		old.camerat = Make.Tex("Camera");
		old.cameratPressed = Make.Tex("CameraPRESSED");
		old.guidedMissiles = Make.Tex("Guided_Missiles");
		old.guidedMissilesPressed = Make.Tex("Guided_MissilesPRESSED");
		old.machinegun = Make.Tex("Machinegun");
		old.machinegunPressed = Make.Tex("MachinegunPRESSED");
		old.multiMissiles = Make.Tex("Multi-Missiles");
		old.multiMissilesPressed = Make.Tex("Multi-MissilesPRESSED");
		old.nuclearMissile = Make.Tex("Nuclear_Missile");
		old.nuclearMissilePressed = Make.Tex("Nuclear_MissilePRESSED");
		old.nextWeapon = Make.Tex("Next_weapon");
		old.nextWeaponPressed = Make.Tex("Next_weaponPRESSED");
		old.prevWeapon = Make.Tex("Previous_weapon");
		old.prevWeaponPressed = Make.Tex("Previous_weaponPRESSED");
		old.pause = Make.Tex("Pause");
		old.pausePressed = Make.Tex("PausePRESSED");
		old.radar = Make.Tex("Radar");
		old.radarSweep = Make.Tex("RadarSweep");
		// In 1024x768 units: the radar top left, camera and pause below it, the weapons bottom right.
		old.radarPos = new Rect(0, 10, 180, 180);
		old.cameraPos = new Rect(30, 200, 70, 70);
		old.pausePos = new Rect(30, 290, 70, 70);
		old.boostPos = new Rect(900, 640, 110, 110);
		old.weaponsPos = new Rect(900, 500, 110, 110);
		old.nextWeaponPos = new Rect(830, 500, 55, 55);
		old.prevWeaponPos = new Rect(830, 560, 55, 55);
		old.machinegunPos = new Rect(760, 640, 110, 110);
		old.ammoStyle = Make.Style();
		old.degubTxt = Child("DebugText", inputObj).AddComponent<GUIText>();
	}

	// EnemyLabel's markers: sprites on the UI layer, seen by an orthographic camera one unit a pixel.
	static void Labels(Camera main, GameObject player)
	{
		GameObject sprites = Make.Obj("SpriteManager");
		sprites.layer = UILayer;
		sprites.AddComponent<CSpriteManager>();
		GameObject camObj = Make.Obj("SpriteCamera", new Vector3(0, 0, -10));
		Camera cam = camObj.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = Screen.height / 2f;
		cam.cullingMask = 1 << UILayer;
		cam.depth = 1;
		// On the plane: the nearest enemy is measured from the label.
		GameObject labelObj = Child("EnemyLabel", player);
		labelObj.AddComponent<AudioSource>();
		EnemyLabel label = labelObj.AddComponent<EnemyLabel>();
		label.camTransform = main.transform;
		label.spriteCamera = cam;
		label.targetingSound = Make.Clip("targeting", 1f);
		label.targetLockedSound = Make.Clip("target_locked", 0.5f);
	}

	static void Aim()
	{
		BombAimController aim = Make.Obj("BombAim").AddComponent<BombAimController>();
		aim.aimPointprefab = aimPoint;
		aim.distance = 1200;
		aim.mask = CombatPrefabs.GroundMask;
	}

	// The pilot's video window: a clip and a caption for each event.
	static void Video()
	{
		GameObject go = Make.Obj("VideoPlayback");
		go.AddComponent<GUITexture>();
		go.AddComponent<AudioSource>();
		VideoPlayback v = go.AddComponent<VideoPlayback>();
		v.videoIncomingMissile = Clip("pilot_incoming");
		v.videosDamageRecieved = new[] { Clip("pilot_hit_light"), Clip("pilot_hit"), Clip("pilot_hit_hard") };
		v.videosTargetDestroyed = new[] { Clip("pilot_destroyed1"), Clip("pilot_destroyed2") };
		v.videoOutsideMap = Clip("pilot_outside");
		v.videoMissionAccomplished = Clip("pilot_accomplished");
		v.staticPilotTex = Make.Tex("pilot_static");
		v.windowFrame = Make.Tex("pilot_frame");
	}

	static CVideo Clip(string name)
	{
		CVideo v = new CVideo();
		v.caudio = Make.Clip(name, 2f);
		return v;
	}

	static void Prefabs()
	{
		if (aimPoint != null) return;
		GameObject marker = Make.Obj("AimPoint");
		MeshRenderer r = marker.AddComponent<MeshRenderer>();
		r.material = new Material();
		r.material.mainTexture = Make.Tex("aim_point");
		aimPoint = EngineHost.Prefab(marker).transform;

		GameObject bomb = Make.Obj("AimBomb");
		Child("Mesh", bomb).AddComponent<MeshRenderer>();
		BombController b = bomb.AddComponent<BombController>();
		b.explosionPrefab = CombatPrefabs.Explosion;
		b.mask = CombatPrefabs.GroundMask;
		b.aimCameraHeight = 150;
		Camera bombCam = Child("BombCam", bomb).AddComponent<Camera>();
		bombCam.pixelRect = new Rect(724, 468, 280, 210);
		bombCam.gameObject.AddComponent<BombCameraController>().filterTex = Make.Tex("bomb_cam_filter");
		aimBomb = EngineHost.Prefab(bomb).transform;

		GameObject free = Make.Obj("FreeFallBomb");
		Child("Mesh", free).AddComponent<MeshRenderer>();
		FreeFallBomb f = free.AddComponent<FreeFallBomb>();
		f.explosionPref = CombatPrefabs.Explosion;
		f.camObj = Child("BombCam", free).transform;
		f.camObj.gameObject.AddComponent<Camera>().pixelRect = new Rect(724, 468, 280, 210);
		f.camHeigth = 150;
		f.explosionRadius = 60;
		f.damage = 300;
		f.rotationSpeed = 2;
		freeFallBomb = EngineHost.Prefab(free).transform;

		GameObject particle = Make.Obj("HitParticle");
		particle.AddComponent<ParticleEmitter>();
		hitParticle = EngineHost.Prefab(particle).transform;
	}
}
