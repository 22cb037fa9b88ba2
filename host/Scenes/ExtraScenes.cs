// The keyboard and gamepad screens no scene of the main flow holds: the classic cursor title
// ("MenuCursorScreen"), input settings ("InputScreen"), credits ("CreditsScreen"), the hangar shop
// ("HangarMenuScreen"), game over ("GameOver"), the scene picker ("SceneSelect") and the password
// gate ("PasswordScreen").
using UnityEngine;

public static class ExtraScenes
{
	static Texture2D Tex(string name, int width, int height)
	{
		Texture2D t = new Texture2D(width, height);
		t.name = name;
		return t;
	}

	static GUIStyle Named(string name)
	{
		GUIStyle s = Make.Style();
		s.name = name;
		return s;
	}

	static CMenuItem Item(string name)
	{
		CMenuItem i = new CMenuItem();
		i.name = name;
		i.type = CMenuItem.Type.Button;
		return i;
	}

	// The classic title: a cursor menu over the profile list, which is live from the start (the
	// menu shows it without enabling it) and has no title screen to go back to.
	[Scene("MenuCursorScreen", Order = 20)]
	static void BuildMenuCursor()
	{
		GameObject camera = Make.Obj("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		FadeInOut fade = TitleScene.Fade(camera);

		MenuCursor menu = Make.Obj("Menu").AddComponent<MenuCursor>();
		menu.background = Make.Tex("title_bg");
		menu.highlight = Make.Tex("highlight");
		menu.cursor = Tex("cursor", 32, 32);
		menu.titleSkin = new GUISkin();
		menu.menuItems = new[] { Item("Start"), Item("Controls"), Item("Credits"), Item("Exit") };

		menu.profileScr = TitleScene.Profiles(null, fade);
		menu.profileScr.enabled = true;
		menu.profileScr.chooseControl = TitleScene.Choose();
		menu.profileScr.confirmDial = TitleScene.Dialog();

		Make.Obj("GameInput").AddComponent<GameInput>();
		TitleScene.Sound();
	}

	[Scene("InputScreen", Order = 20)]
	static void BuildInput()
	{
		InputMenu input = Make.Obj("InputMenu").AddComponent<InputMenu>();
		input.background = Make.Tex("input_bg");
		input.cursor = Make.Tex("cursor");
		input.customSkin = new GUISkin();
		input.customSkin.customStyles = new[] { Named("OnButton"), Named("OffButton") };

		// The music, which the menu reaches through the first AudioSource it finds.
		GameObject music = Make.Obj("Music");
		AudioSource source = music.AddComponent<AudioSource>();
		source.clip = Make.Clip("music_menu", 120f);
		source.loop = true;
		music.AddComponent<MusicController>();
	}

	[Scene("CreditsScreen", Order = 20)]
	static void BuildCredits()
	{
		Make.Obj("Credits").AddComponent<Credits>();
	}

	static CAmmoContainer Ammo(int i, int maxAmount, int price)
	{
		CAmmoContainer c = new CAmmoContainer();
		c.id = i;
		c.aName = Catalogue.WeaponNames[i];
		c.maxAmount = maxAmount;
		c.price = price;
		c.storeTexture = Make.Tex("weapon" + i);
		return c;
	}

	// The shop on the camera rig, over the catalogue's planes lined up along x.
	[Scene("HangarMenuScreen", Order = 20)]
	static void BuildHangarMenu()
	{
		GameObject rig = Make.Obj("Main Camera", new Vector3(-1, 2, -8));
		rig.tag = "MainCamera";
		rig.AddComponent<Camera>();
		HangarMenu shop = rig.AddComponent<HangarMenu>();
		shop.skin = new GUISkin();
		shop.f18settings = Make.Tex("f18settings");
		shop.mig23settings = Make.Tex("mig23settings");
		shop.loadingStyle = Make.Style();
		shop.lightObj = Make.Obj("Light");
		shop.planes = new GameObject[Catalogue.PlaneSpecs.Length];
		for (int i = 0; i < shop.planes.Length; i++)
		{
			shop.planes[i] = Make.Obj(Catalogue.PlaneSpecs[i].name, new Vector3(10 * i, 0, 0));
			Material body = new Material();
			body.name = Catalogue.PlaneSpecs[i].name;
			shop.planes[i].AddComponent<MeshRenderer>().material = body;
		}
		shop.ammos = new[] { Ammo(0, 10, 100), Ammo(1, 4, 400), Ammo(2, 6, 250) };
	}

	static CGameOverObj Ending(string name)
	{
		CGameOverObj o = new CGameOverObj();
		o.gameOverTex = Make.Tex(name);
		o.gameOverSound = Make.Clip(name + "_music", 20f);
		return o;
	}

	[Scene("GameOver", Order = 20)]
	static void BuildGameOver()
	{
		GameObject stamp = Make.Obj("GameOver");
		stamp.AddComponent<AudioSource>().clip = Make.Clip("gameover_stamp", 1f);
		GameOver over = stamp.AddComponent<GameOver>();
		over.carimbo = Make.Tex("mission_accomplished");
		over.pressButton = Make.Tex("press_button");
		over.tapScreen = Make.Tex("tap_screen");
		over.waitTime = 5f;

		GameObject screen = Make.Obj("GameOverScreen");
		screen.AddComponent<AudioSource>();
		GameOverScreen end = screen.AddComponent<GameOverScreen>();
		end.win = Ending("win");
		end.lost = Ending("lost");
	}

	// Lists every scene the host has.
	[Scene("SceneSelect", Order = 20)]
	static void BuildSceneSelect()
	{
		string[] names = new string[EngineHost.SceneNames.Count];
		EngineHost.SceneNames.CopyTo(names, 0);
		Make.Obj("SceneSelect").AddComponent<SceneSelect>().levelNames = names;
	}

	[Scene("PasswordScreen", Order = 20)]
	static void BuildPassword()
	{
		PasswordScreen p = Make.Obj("Password").AddComponent<PasswordScreen>();
		p.level = "TitleScreen";
		p.blah = "wingman";
		p.maxErrors = 3;
		p.rctField = Make.Pct(35, 45, 30, 6);
		p.rctLbl = Make.Pct(35, 38, 30, 6);
		p.rctBtn = Make.Pct(45, 53, 10, 6);
	}
}
