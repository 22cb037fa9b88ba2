// Scene "LoadingScreen": the background, a hint and the turning icon while the chosen mission's
// scene is found through the missions config and loaded.
using System.Collections.Generic;
using UnityEngine;

public static class LoadingScene
{
	/// <summary>
	/// Registered as the "LoadingScreen" scene with Order 4. It holds one camera, a mission
	/// manager, the UI layers, the background and the Loading component.
	/// </summary>
	[Scene("LoadingScreen", Order = 4)]
	static void Build()
	{
		GameObject camera = Make.Obj("Main Camera", new Vector3(0, 0, -10));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		// The manager is given the "missions" text asset from Resources and an empty mission list.
		// If that resource is missing or is not a TextAsset, the "as" cast leaves missionConfig
		// null.
		MissionManager missions = Make.Obj("MissionManager").AddComponent<MissionManager>();
		missions.missionConfig = Resources.Load("missions", typeof(TextAsset)) as TextAsset;
		missions.missions = new List<Mission>();

		// Four separate toolkit layers are created and handed to the UIManager, one for each of
		// its fields.
		UIManager ui = Make.Obj("UIManager").AddComponent<UIManager>();
		ui.uiText = Make.Obj("UIText").AddComponent<UIToolkit>();
		ui.uiGameplay = Make.Obj("UIGameplay").AddComponent<UIToolkit>();
		ui.uiHangarEnd = Make.Obj("UIHangarEnd").AddComponent<UIToolkit>();
		ui.screenInput = Make.Obj("UIScreenInput").AddComponent<UIToolkit>();

		// The background's renderer uses a new material named "loading" and is passed on to
		// Loading through bgRenderer.
		GameObject bg = Make.Obj("Background", new Vector3(0, 0, 0));
		Material m = new Material();
		m.name = "loading";
		MeshRenderer bgRenderer = bg.AddComponent<MeshRenderer>();
		bgRenderer.material = m;

		Loading loading = Make.Obj("Loading").AddComponent<Loading>();
		loading.fullBg = Make.Tex("loading_bg");
		loading.loadIcon = Make.Tex("load_icon");
		loading.messages = new[]
		{
			"Hint: lock on a target before you fire a missile.",
			"Hint: bombs and AGMs hit ground targets only.",
			"Hint: boost to escape an enemy on your tail.",
		};
		// Loading shows three hint lines; changeTime and rotateSpeed are the only timing values it
		// receives here.
		loading.changeTime = 3;
		loading.rotateSpeed = 180;
		loading.msgPos = Make.Pct(10, 55, 80, 25);
		loading.loadIconPos = Make.Pct(88, 86, 10, 10);
		loading.bgRenderer = bgRenderer;
	}
}
