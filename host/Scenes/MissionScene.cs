// Scene "MissionScreen": the globe with one spot a mission of the catalogue, each spot with its
// dialog (name, reward, type and the select button), the back button and the menu sounds.
using System.Collections.Generic;
using UnityEngine;

public static class MissionScene
{
	// Where each mission's spot sits on the globe (radius 8, close to the camera), on the side
	// facing the camera: small turns of the globe bring any of them to the middle.
	static readonly Vector2[] spots = { new Vector2(-0.5f, 0.35f), new Vector2(0.5f, 0.35f), new Vector2(-0.5f, -0.45f), new Vector2(0.5f, -0.45f) };
	const float Radius = 8;

	// The menu sounds; AudioHolder keeps the first one across scenes and a later one removes itself.
	public static void Audio()
	{
		GameObject audio = Make.Obj("Audio");
		audio.AddComponent<AudioSource>();
		AudioHolder holder = audio.AddComponent<AudioHolder>();
		holder.click = Make.Clip("click");
		holder.confirm = Make.Clip("confirm");
		holder.cancel = Make.Clip("cancel");
		holder.denied = Make.Clip("denied");
		holder.cash = Make.Clip("cash");
	}

	static Material Mat(string name)
	{
		Material m = new Material();
		m.name = name;
		m.color = Color.white;
		return m;
	}

	static GameObject At(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = Make.Obj(name, parent);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static TextMesh Text(string name, GameObject parent, float x, float y)
	{
		GameObject go = At(name, parent, x, y, 0);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<TextMesh>();
	}

	// A quad seen as a button: its corners, c00 top-left and c11 bottom-right.
	static Button3D Button(GameObject go, float w, float h)
	{
		Button3D b = go.AddComponent<Button3D>();
		b.c00 = At("c00", go, -w, h, 0).transform;
		b.c01 = At("c01", go, w, h, 0).transform;
		b.c10 = At("c10", go, -w, -h, 0).transform;
		b.c11 = At("c11", go, w, -h, 0).transform;
		b.model = go;
		return b;
	}

	static MissionInfo Spot(int i, Mission mission, GameObject earth, RotateDragSphere globe)
	{
		Vector2 p = spots[i];
		GameObject spot = At("Spot_" + i, earth, p.x, p.y, -(float)System.Math.Sqrt(Radius * Radius - p.x * p.x - p.y * p.y));
		MissionInfo info = spot.AddComponent<MissionInfo>();
		// The marker alone takes the badge's size, not the spot's dialog.
		GameObject marker = At("Marker", spot, 0, 0, 0);
		info.spotRend = marker.AddComponent<MeshRenderer>();
		info.spotRend.material = Mat("spot");
		info.renderHide = marker.AddComponent<HideWhenInvisible>();
		info.mapSpot = Button(spot, 0.12f, 0.12f);
		info.progressTxt = Text("Progress", spot, 0, -0.12f);

		GameObject dialog = At("Dialog_" + i, spot, 0.45f, 0, -0.05f);
		Make.Anim(dialog, "showOut", 0.3f, "showIn", 0.3f);
		info.dialog = dialog;
		info.missionName = Text("Name", dialog, 0, 0.15f);
		info.missionReward = Text("Reward", dialog, 0, 0.05f);
		info.missionType = Text("Type", dialog, 0, -0.05f);
		GameObject selectBtn = At("Select_" + i, dialog, 0, -0.2f, 0);
		selectBtn.AddComponent<MeshRenderer>().material = Mat("select");
		info.selectMissison = Button(selectBtn, 0.2f, 0.07f);
		dialog.SetActive(false);

		info.earth = globe;
		info.mission = mission;
		info.targetScrnPos = new Vector3(30, 50, 0);
		info.lockedMaterial = Mat("locked");
		info.checkedMaterial = Mat("accomplished");
		info.freeMaterial = Mat("free");
		info.badgesTextures = new Texture[5];
		for (int b = 0; b < 5; b++) info.badgesTextures[b] = Make.Tex("badge" + b);
		return info;
	}

	[Scene("MissionScreen", Order = 2)]
	static void Build()
	{
		GameObject camera = Make.Obj("Main Camera", new Vector3(0, 0, -10));
		camera.tag = "MainCamera";
		Camera cam = camera.AddComponent<Camera>();

		GameObject pivot = Make.Obj("EarthPivot");
		GameObject earth = Make.Obj("Earth", pivot);
		RotateDragSphere globe = pivot.AddComponent<RotateDragSphere>();
		globe.childObj = earth;
		globe.rotSpeed = 5;
		globe.inertia = 10;
		globe.centerSpeed = 1;

		List<Mission> missions = Catalogue.MissionHolders();
		MissionInfo[] infos = new MissionInfo[missions.Count];
		for (int i = 0; i < infos.Length; i++) infos[i] = Spot(i, missions[i], earth, globe);

		SelectMission select = Make.Obj("SelectMission").AddComponent<SelectMission>();
		select.mInfos = infos;
		select.freeVersionMissisons = new List<int>();
		select.toDeactivate = new List<GameObject>();
		select.backBtnProp = Make.Pct(1, 1, 12, 12);
		select.backStyle = Make.Style();
		select.textProp = Make.Pct(35, 45, 30, 10);
		select.textSizeProp = 0.05f;
		select.textStyle = Make.Style();
		select.cameras = new[] { cam };
		select.fovConstant = 100;

		Audio();
	}
}
