// Scene "TitleScreen": logo, title menu, options, about page, profile list, controller choice,
// the confirm dialog and the accelerometer calibration, with the sound and music objects.
using UnityEngine;

public static class TitleScene
{
	/// <summary>
	/// Each button loads two textures by name, the second with "_pressed" appended: Touch("start")
	/// uses "start" and "start_pressed". The rect starts empty, and nothing in this file sets it
	/// later.
	/// </summary>
	static TouchButton Touch(string name) { return new TouchButton(new Rect(), Make.Tex(name), Make.Tex(name + "_pressed")); }

	// The confirm dialog every screen shares: a strip along the bottom, below every live control.
	public static ConfirmDialog Dialog()
	{
		ConfirmDialog d = Make.Obj("Dialog").AddComponent<ConfirmDialog>();
		d.btnStyle = Make.Style();
		d.labelStyle = Make.Style();
		d.textPropSize = 0.04f;
		d.backGround = Make.Tex("dialog_bg");
		d.bgProp = Make.Pct(20, 72, 60, 27);
		d.msgProp = Make.Pct(22, 73, 56, 12);
		// Yes and no share the same second, third and fourth numbers and differ only in the first,
		// 25 against 55, so the two buttons share one row under the message.
		d.yesProp = Make.Pct(25, 86, 20, 10);
		d.noProp = Make.Pct(55, 86, 20, 10);
		return d;
	}

	public static AdjustAccelerometer Calibration()
	{
		AdjustAccelerometer a = Make.Obj("Calib").AddComponent<AdjustAccelerometer>();
		a.areaTexture = Make.Tex("calib_area");
		a.areaProp = Make.Pct(20, 20, 60, 60);
		a.txtProp = Make.Pct(25, 25, 50, 25);
		a.btnProp = Make.Pct(0, 55, 0, 20);
		a.textPropSize = 0.035f;
		a.msg = "Hold the device as you play and tap to calibrate";
		a.textstyle = Make.Style();
		// The calibration's only button comes from the same helper, loading "calib" and
		// "calib_pressed".
		a.centerBtn = Touch("calib");
		return a;
	}

	public static FadeInOut Fade(GameObject camera)
	{
		// The fade is a component on the camera object itself. Build passes this one instance to
		// the logo, title, options and profile screens, so they all share one fade.
		FadeInOut f = camera.AddComponent<FadeInOut>();
		f.fadeOutTexture = Make.Tex("black");
		f.fadeSpeed = 1f; // a fade a second (the fade steps once a GUI pass)
		f.drawDepth = -1000;
		f.fadeOnStart = true;
		return f;
	}

	// The UI sounds (kept across scenes by AudioHolder itself) and the music player.
	public static void Sound()
	{
		// This runs on every load of this scene. An AudioHolder left from an earlier load stays,
		// and the new copy destroys itself in its Awake.
		MissionScene.Audio();

		GameObject music = Make.Obj("Music");
		AudioSource source = music.AddComponent<AudioSource>();
		source.clip = Make.Clip("music_title", 120f);
		// AudioHolder's MusicPlay and MusicStop reach this player through
		// MusicController.Instance.
		source.loop = true;
		music.AddComponent<MusicController>();
	}

	// The profile list (disabled until shown); Build hands it the controller choice and the dialog.
	public static ProfileScreen Profiles(TitleScreen title, FadeInOut fade)
	{
		ProfileScreen p = Make.Obj("Profiles").AddComponent<ProfileScreen>();
		p.enabled = false;
		// Both the title screen and the fade must already exist when this is called, because the
		// list keeps references to them; Build creates them first.
		p.menu = title;
		p.fade = fade;
		p.backGround = Make.Tex("profiles_bg");
		p.loadBG = Make.Tex("loading_bg");
		p.profileImg = Make.Tex("profile");
		p.emptyProfImg = Make.Tex("profile_empty");
		p.delBG = Make.Tex("delete");
		p.delActive = Make.Tex("delete_pressed");
		p.btnStyle = Make.Style();
		p.delBtnStyle = Make.Style();
		p.backStyle = Make.Style();
		p.loadStyle = Make.Style();
		p.textStyle = Make.Style();
		p.btnAreaProp = Make.Pct(20, 12, 60, 60);
		p.btnSpacing = 5;
		// The delete square's x counts from the screen's edge in row widths, the image's and the
		// caption's from the row's x in row widths (ProfileScreen.SetupButtons): 713, 220 and 362 px.
		p.delBtnProp = Make.Pct(116, 20, 0, 60);
		p.imgProp = new Rect(0.0243f, 0.1f, 0, 0.8f);
		p.textProp = new Rect(0.2553f, 0.1f, 2.2f, 0.8f);
		p.backBtnProp = Make.Pct(2, 2, 0, 10);
		p.fontSizeProp = 0.035f;
		p.loadFontProp = 0.04f;
		return p;
	}

	// The touch/accelerometer choice; its options and calibration references are never used.
	public static ChooseController Choose()
	{
		ChooseController c = Make.Obj("Choose").AddComponent<ChooseController>();
		c.backgroud = Make.Tex("choose_bg");
		c.areaTexture = Make.Tex("choose_area");
		c.areaProp = Make.Pct(10, 20, 80, 60);
		// The touch and accelerometer buttons get the same rect, and this file sets no separate
		// position for either; only btnSpacing is given.
		c.touchBtnProp = Make.Pct(0, 45, 0, 20);
		c.accelBtnProp = Make.Pct(0, 45, 0, 20);
		c.textAreaProp = Make.Pct(15, 25, 70, 15);
		c.textProp = 0.04f;
		c.textStyle = Make.Style();
		c.btnSpacing = 0.05f;
		c.msg = "Choose your controls";
		c.touchBtn = Touch("ctrl_touch");
		c.accelBtn = Touch("ctrl_accel");
		return c;
	}

	[Scene("TitleScreen", Order = 1)]
	static void Build()
	{
		GameObject camera = Make.Obj("Main Camera");
		// Unity's Camera.main finds cameras by the "MainCamera" tag, so lookups of the main camera
		// return this one.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		FadeInOut fade = Fade(camera);

		LogoScreen logo = Make.Obj("Logo").AddComponent<LogoScreen>();
		// All four screens are made before any link is set, because the logo, title and about
		// screens refer to one another through the fields assigned below.
		TitleScreen title = Make.Obj("Title").AddComponent<TitleScreen>();
		OptionScreen options = Make.Obj("Options").AddComponent<OptionScreen>();
		About about = Make.Obj("About").AddComponent<About>();

		logo.hProp = 0.5f;
		logo.duration = 3f;
		logo.logo = Make.Tex("logo");
		logo.fade = fade;
		logo.title = title;

		// Options starts disabled, like the profile list. The title screen, the about page and the
		// controller choice each hold a reference to it.
		options.enabled = false;
		title.backGround = Make.Tex("title_bg");
		title.options = options;
		title.about = about;
		title.fade = fade;
		title.txtStyle = Make.Style();
		title.btnAreaProp = Make.Pct(20, 70, 60, 20);
		// The four buttons are stored in this order: start, options, credits, quit.
		title.buttons = new TouchButton[] { Touch("start"), Touch("options"), Touch("credits"), Touch("quit") };

		about.options = options;
		about.URLsite = "http://www.example.com/";
		about.URLfacebook = "http://www.facebook.com/example";
		about.URLtwitter = "http://twitter.com/example";
		about.URLyoutybe = "http://www.youtube.com/example";
		about.background = Make.Tex("about_bg");
		about.bgArea = Make.Tex("about_area");
		about.facebook = Make.Tex("facebook");
		about.twitter = Make.Tex("twitter");
		about.youtube = Make.Tex("youtube");
		about.logo = Make.Tex("about_logo");
		about.webIcon = Make.Tex("web");
		about.bgAreaProp = Make.Pct(10, 10, 80, 80);
		about.textAreaProp = Make.Pct(15, 25, 70, 45);
		about.linkBtnProp = Make.Pct(30, 72, 40, 6);
		about.logoProp = Make.Pct(0, 12, 0, 12);
		about.backProp = Make.Pct(2, 86, 0, 12);
		about.btnProp = 0.1f;
		about.spacing = 0.02f;
		about.btnLinksH = 0.75f;
		about.textFntProp = 0.06f;
		about.textStyle = Make.Style();
		about.linkBtnStyle = Make.Style();
		about.btnStyle = Make.Style();
		about.backBtn = Touch("about_back");

		// Created after the screens, so the dialog and the calibration draw over them.
		ProfileScreen profiles = Profiles(title, fade);
		// The scene gets one choice screen, one dialog and one calibration. The dialog is handed
		// to both the profile list and the options, and the calibration to both the choice screen
		// and the options.
		ChooseController choose = Choose();
		ConfirmDialog dialog = Dialog();
		AdjustAccelerometer calib = Calibration();
		title.profileScr = profiles;
		profiles.chooseControl = choose;
		profiles.confirmDial = dialog;
		choose.options = options;
		choose.adjustAccel = calib;

		// Options links back to the title screen and to the same fade, dialog and calibration
		// objects the other screens hold, rather than owning its own copies.
		options.titleScreen = title;
		options.fade = fade;
		options.confirmDiag = dialog;
		options.adjustAccel = calib;
		options.sliderStl = Make.Style();
		options.thumbStl = Make.Style();
		options.labelStl = Make.Style();
		options.background = Make.Tex("options_bg");
		options.selectedTex = Make.Tex("selected");
		options.contrSensBG = Make.Tex("sensitivity_bg");
		options.sndOnBtn = Touch("sound_on");
		options.sndOffBtn = Touch("sound_off");
		options.musicOnBtn = Touch("music_on");
		options.musicOffBtn = Touch("music_off");
		options.invertCtrBtn = Touch("invert");
		options.resetProfBtn = Touch("reset_profiles");
		options.atmOnBtn = Touch("clouds_on");
		options.atmOffBtn = Touch("clouds_off");
		options.touchScrnBtn = Touch("touch_pad");
		options.accellBtn = Touch("accelerometer");
		options.backBtn = Touch("options_back");
		// The option buttons come in pairs on shared rows. Each pair has the same second number
		// and differs only in the first, 45 against 57. The rows sit at 6, 17, 28, 39 and 50,
		// eleven apart.
		options.sndOnProp = Make.Pct(45, 6, 0, 9);
		options.sndOffProp = Make.Pct(57, 6, 0, 9);
		options.musicOnProp = Make.Pct(45, 17, 0, 9);
		options.musicOffProp = Make.Pct(57, 17, 0, 9);
		options.atmOnProp = Make.Pct(45, 28, 0, 9);
		options.atmOffProp = Make.Pct(57, 28, 0, 9);
		options.touchScrProp = Make.Pct(45, 39, 0, 9);
		options.accelProp = Make.Pct(57, 39, 0, 9);
		options.inverCtrProp = Make.Pct(45, 50, 0, 9);
		options.resetProfProp = Make.Pct(57, 50, 0, 9);
		options.backProp = Make.Pct(2, 86, 0, 12);
		options.contrSensBGProp = Make.Pct(10, 60, 80, 10);
		options.controlSliderProp = Make.Pct(15, 62, 70, 6);
		options.r_major = 1;

		// Input and sound are added last, once every screen and its links exist.
		Make.Obj("GameInput").AddComponent<GameInput>();
		Sound();
	}
}
