// Scene "HangarScreen": the briefing room, the hangar with its elevator, the plane store, the
// weapons store and the take-off, with the catalogue's planes, weapons and missions.
using UnityEngine;

public static class HangarScene
{
	/// <summary>
	/// Creates a new object with the given name, attaches a UIToolkit and returns that component,
	/// so one layer can be handed to several screens below.
	/// </summary>
	static UIToolkit Layer(string name) { return Make.Obj(name).AddComponent<UIToolkit>(); }

	/// <summary>
	/// Builds an object at the position with a MeshRenderer whose new material carries only the
	/// given name; callers read the renderer back with GetComponent.
	/// </summary>
	static GameObject Quad(string name, Vector3 position, string material)
	{
		GameObject go = Make.Obj(name, position);
		Material m = new Material();
		m.name = material;
		go.AddComponent<MeshRenderer>().material = m;
		return go;
	}

	/// <summary>
	/// Registered as the "HangarScreen" scene with Order 3. It builds in this sequence: the
	/// screens, the catalogue managers, the shared UI layers and fade, the elevator and its
	/// cameras, then every screen's fields, and finally the menu sounds.
	/// </summary>
	[Scene("HangarScreen", Order = 3)]
	static void Build()
	{
		// Hangar comes first: its Start makes the slots the plane menu's Start asks about.
		Hangar hangar = Make.Obj("Hangar").AddComponent<Hangar>();
		// The plane store and the weapons store each get an AudioSource on their own object,
		// separate from the menu sounds object added at the end.
		AirplaneStore store = Make.Obj("AirplaneStore").AddComponent<AirplaneStore>();
		store.gameObject.AddComponent<AudioSource>();
		AirplaneMenuSelection menu = Make.Obj("AirplaneMenu").AddComponent<AirplaneMenuSelection>();
		WeaponsStore weapons = Make.Obj("WeaponsStore").AddComponent<WeaponsStore>();
		weapons.gameObject.AddComponent<AudioSource>();
		BriefingScreen briefing = Make.Obj("Briefing").AddComponent<BriefingScreen>();

		// Both calls are made only for their effect (nothing is kept from them), and they come
		// before the MissionManager is filled from the catalogue.
		Catalogue.PlaneManager();
		Catalogue.WeaponManager();
		MissionManager missions = Make.Obj("MissionManager").AddComponent<MissionManager>();
		missions.missions = Catalogue.MissionHolders();

		// The text, plane icon and hangar icon layers are shared by the plane store, the plane
		// menu and the weapons store. The in-game layer goes only to the briefing.
		UIToolkit text = Layer("UIText");
		UIToolkit planeIcons = Layer("UIAirplaneIcons");
		UIToolkit hangarIcons = Layer("UIHangarIcons");
		UIToolkit inGame = Layer("UIInGame");
		// One fade object serves both the hangar and the briefing. It is set to fade on start with
		// a speed of 0.3 and a draw depth of -1000.
		FadeInOut fade = Make.Obj("Fade").AddComponent<FadeInOut>();
		fade.fadeOutTexture = Make.Tex("black");
		fade.fadeSpeed = 0.3f;
		fade.drawDepth = -1000;
		fade.fadeOnStart = true;

		// The elevator has two clips, "up" and "down", each one second long. The plane spot is its
		// child, so it rides the elevator and adds its own 4-second "takeoff" clip.
		GameObject elevator = Make.Obj("Elevator");
		Make.Anim(elevator, "up", 1f, "down", 1f);
		GameObject planeSpot = Make.Obj("PlaneSpot", elevator);
		Make.Anim(planeSpot, "takeoff", 4f);

		// The hangar camera orbits the plane spot at distance 10. Its CamLookAt starts disabled
		// and the whole camera object starts inactive, so it does not render until something turns
		// it on.
		GameObject hangarCam = Make.Obj("Hangar Camera", new Vector3(0, 3, -10));
		hangarCam.tag = "MainCamera";
		hangarCam.AddComponent<Camera>();
		MouseOrbitImproved orbit = hangarCam.AddComponent<MouseOrbitImproved>();
		orbit.target = planeSpot.transform;
		orbit.distance = 10;
		CamLookAt look = hangarCam.AddComponent<CamLookAt>();
		look.target = planeSpot.transform;
		look.enabled = false;
		hangarCam.SetActive(false);

		// The hangar takes over the orbit and look-at components of the inactive camera, together
		// with the elevator, plane spot and shared fade, so it can switch between them itself.
		hangar.orbitControll = orbit;
		hangar.camLook = look;
		hangar.elevator = elevator;
		hangar.planeSpot = planeSpot;
		hangar.fade = fade;
		hangar.backBtnPos = Make.Pct(1, 1, 12, 12);
		hangar.backTex = Make.Tex("back");
		hangar.backTexOn = Make.Tex("back_pressed");
		hangar.takeOffBtnPos = Make.Pct(0, 75, 20, 22);
		hangar.takeOffTex = Make.Tex("takeoff");
		hangar.takeOffOn = Make.Tex("takeoff_pressed");
		hangar.storeBtnPos = Make.Pct(1, 75, 20, 22);
		hangar.storeTex = Make.Tex("store");
		hangar.armsBtnPos = Make.Pct(15, 75, 20, 22);
		hangar.armsTex = Make.Tex("arms");
		hangar.confirmProp = Make.Pct(20, 25, 60, 50);
		hangar.bgConfirm = Make.Tex("confirm");
		hangar.confMsgStl = Make.Style();
		hangar.fontProp = 0.03f;

		// The plane store shows four buttons in its icon strip and is given the elevator as its
		// hangar object, so the plane it places sits on the spot that moves with the lift.
		store.planeIcnProp = Make.Pct(10, 60, 80, 20);
		store.numButtns = 4;
		store.btnSpacing = 0.05f;
		store.buyBtnProp = Make.Pct(0, 82, 20, 12);
		store.backTex = Make.Tex("back");
		store.backPressTex = Make.Tex("back_pressed");
		store.backProp = Make.Pct(1, 1, 12, 12);
		store.moneyProp = Make.Pct(70, 1, 29, 10);
		store.moneyTxtRct = Make.Pct(72, 3, 25, 6);
		store.descriptProp = Make.Pct(1, 14, 30, 26);
		store.descriptTextProp = Make.Pct(2, 16, 28, 22);
		store.infoProp = Make.Pct(69, 14, 30, 26);
		store.infoTextProp = Make.Pct(70, 16, 28, 22);
		store.priceProp = Make.Pct(40, 73, 20, 8);
		store.priceTxtRct = Make.Pct(41, 74, 18, 6);
		store.hangarObj = elevator;
		store.planeSpot = planeSpot.transform;
		store.toolkitText = text;
		store.airplaneIcons = planeIcons;
		store.hangarIcons = hangarIcons;
		store.snd_error = Make.Clip("error");
		store.animXMovement = 140;

		// The plane menu draws into the same three layers as the store. The three generation
		// colours, white, yellow and red, are set here and nowhere else in this scene.
		menu.airplaneIcons = planeIcons;
		menu.textToolkit = text;
		menu.hangarIcons = hangarIcons;
		menu.horizontalLayoutPos = Make.Pct(5, 40, 90, 32);
		menu.buttonHeightProp = 0.2f;
		menu.animationTime = 0.3f;
		menu.firstGenCol = Color.white;
		menu.secondGenCol = Color.yellow;
		menu.thirdGenCol = Color.red;

		// The weapon store's camera and every weapon model sit around y = -20, away from the
		// hangar at the origin.
		GameObject storeCam = Make.Obj("Store Camera", new Vector3(0, -20, -5));
		weapons.storeCam = storeCam.AddComponent<Camera>();
		// The model array is sized from Catalogue.WeaponNames and filled one entry per name, so
		// index i of wpnMdls matches index i of the names. Each model is an empty named object at
		// (0, -20, 0).
		weapons.wpnMdls = new GameObject[Catalogue.WeaponNames.Length];
		for (int i = 0; i < weapons.wpnMdls.Length; i++)
			weapons.wpnMdls[i] = Make.Obj(Catalogue.WeaponNames[i] + " model", new Vector3(0, -20, 0));
		weapons.planeIcnProp = Make.Pct(5, 62, 70, 16);
		weapons.weaponAreaProp = Make.Pct(78, 20, 20, 60);
		weapons.weaponBGProp = Make.Pct(5, 15, 40, 40);
		weapons.wpnAddProp = Make.Pct(0, 0, 100, 20);
		weapons.wpnRmvProp = Make.Pct(0, 80, 100, 20);
		weapons.backTex = Make.Tex("back");
		weapons.backPressTex = Make.Tex("back_pressed");
		weapons.backProp = Make.Pct(1, 1, 12, 12);
		weapons.centerMsgStl = Make.Style();
		weapons.centerMsg = new GUIContent("Choose a weapon");
		weapons.descriptProp = Make.Pct(50, 15, 26, 40);
		weapons.descriptTextProp = Make.Pct(51, 17, 24, 36);
		weapons.infoProp = Make.Pct(5, 15, 40, 40);
		weapons.priceProp = Make.Pct(50, 57, 26, 8);
		weapons.priceTxtProp = Make.Pct(51, 58, 24, 6);
		weapons.amntProp = Make.Pct(20, 50, 15, 6);
		weapons.wpnNameProp = Make.Pct(10, 16, 30, 6);
		weapons.buyAllProp = Make.Pct(1, 1, 12, 12);
		weapons.autoBuyAmmount = new[] { 2, 1, 1, 1, 2 };
		weapons.buyAllSnd = Make.Clip("buy_all");
		weapons.textToolkit = text;
		weapons.hangarIcons = hangarIcons;

		// The briefing camera is also tagged MainCamera. It sits at (0, 20, -6) while the
		// projector screen is at (0, 20, 0), so the orbit distance of 6 set below matches its
		// starting gap along z.
		GameObject briefCam = Make.Obj("Briefing Camera", new Vector3(0, 20, -6));
		briefCam.tag = "MainCamera";
		briefCam.AddComponent<Camera>();
		briefing.cameraObj = briefCam;
		briefing.cameraAnim = Make.Anim(briefCam, "briefing_in", 2f, "briefing_out", 1f, "briefing_flyby", 3f);
		briefing.followTgt = briefCam.AddComponent<FollowTargetLerp>();
		briefing.camLook = briefCam.AddComponent<MouseOrbitImproved>();
		GameObject projector = Make.Obj("Projector", new Vector3(0, 20, 0));
		briefing.projectorGroup = projector;
		// The screen quad is created at the projector's own position and then parented to the
		// projector group, so moving the group carries the screen with it.
		briefing.projectorRend = Quad("Screen", new Vector3(0, 20, 0), "projector").GetComponent<MeshRenderer>();
		briefing.projectorRend.transform.parent = projector.transform;
		briefing.noteBookRend = Quad("Notebook", new Vector3(2, 19, -3), "notebook").GetComponent<MeshRenderer>();
		briefing.camLook.target = briefing.projectorRend.transform;
		briefing.camLook.distance = 6;
		briefing.fade = fade;
		briefing.timeToTurnOn = 1;
		briefing.msgInterval = 1.5f;
		briefing.typingInterval = 0.02f;
		// The skip button starts with an empty rectangle and the same "skip" texture for both of
		// its states; its placement comes from skipAllProp.
		briefing.skipAllBtn = new TouchButton(new Rect(), Make.Tex("skip"), Make.Tex("skip"));
		briefing.msgPosProp = Make.Pct(20, 72, 60, 22);
		briefing.msgBgProp = Make.Pct(18, 70, 64, 26);
		briefing.skipAllProp = Make.Pct(1, 1, 12, 12);
		briefing.toolkitText = text;
		briefing.toolkitInGame = inGame;

		// Adds the menu sounds object, built by the same helper the mission screen uses.
		MissionScene.Audio();
	}
}
