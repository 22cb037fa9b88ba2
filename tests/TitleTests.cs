// The front end through the host, as a player taps it on the 1024x768 title scene: boot and logo,
// the title menu, the options and the profile list.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Each test makes its own Host, so its prefs file starts empty unless written first. A second Run
/// on the same Host reuses that file, which is how a restart is checked.
/// </summary>
public class TitleTests
{
	// Title buttons, the shared dialog, the options, the calibration, the profile rows and the choice.
	const string Start = "tap 282 614", Options = "tap 435 614", Credits = "tap 589 614", Quit = "tap 743 614";
	/// <summary>
	/// The shared dialog's two answers, used by quit, reset all and delete profile.
	/// </summary>
	const string Yes = "tap 358 698", No = "tap 665 698";
	const string SoundOn = "tap 495 80", SoundOff = "tap 618 80", MusicOn = "tap 495 165", MusicOff = "tap 618 165";
	const string CloudsOff = "tap 618 249", TouchPad = "tap 495 334", Accel = "tap 618 334";
	const string Invert = "tap 495 418", Reset = "tap 618 418", OptBack = "tap 66 706", Calibrate = "tap 512 499";
	const string ProfBack = "tap 58 53", ChooseAccel = "tap 333 423", ChooseTouch = "tap 640 423";

	/// <summary>
	/// Rows are 154 pixels apart from y 180: row 0 is at 180 and row 2 at 488. Delete uses the same
	/// y at x 752.
	/// </summary>
	static string Row(int i) { return "tap 400 " + (180 + 154 * i); }
	static string Delete(int i) { return "tap 752 " + (180 + 154 * i); }

	// From the title (the logo gone by itself), each tap followed by a moment for the screen it opens.
	static string[] Steps(params string[] commands)
	{
		// The logo is left for five seconds, long enough to go by itself (the boot test sees the
		// title at 4.5 s).
		List<string> all = new List<string> { "wait 5" };
		foreach (string c in commands)
		{
			all.Add(c);
			// Only taps get the pause. Steps(Options, "screen") gives wait 5, tap 435 614, wait
			// 0.3, screen.
			if (c.StartsWith("tap")) all.Add("wait 0.3");
		}
		return all.ToArray();
	}

	// The screen prints of a run, each the screen lines between two other output lines.
	static List<string> Screens(Host h)
	{
		List<string> screens = new List<string>();
		string current = null;
		foreach (string l in h.Lines)
		{
			// Unlike Host.Screen, this keeps the lines grouped. Consecutive drawn lines are joined
			// with newlines, so Contains with a multi-line string such as TitleButtons checks that
			// those lines are adjacent and in order. Two prints with no other output line between
			// them merge into one entry.
			bool drawn = l.StartsWith("gui-") || l.StartsWith("ui-");
			if (drawn) current = (current == null ? "" : current + "\n") + l;
			else if (current != null)
			{
				screens.Add(current);
				current = null;
			}
		}
		// Output that ends on drawn lines still yields its last screen.
		if (current != null) screens.Add(current);
		return screens;
	}

	/// <summary>
	/// Counts exact line matches. In a merged entry, a count of 2 shows the same line in two
	/// back-to-back prints.
	/// </summary>
	static int Count(string screen, string line) { return screen.Split('\n').Count(l => l == line); }

	static int EmptySlots(string screen) { return screen.Split('\n').Count(l => l.StartsWith("gui-button \"Create new Profile\"")); }

	/// <summary>
	/// The control choice, one frame for the load to start, then a print that should show the
	/// Loading label.
	/// </summary>
	static string[] Load(string choice) { return new[] { choice, "frames 1", "screen" }; }

	/// <summary>
	/// Substring(12) drops "audio: play ", so "audio: play click" becomes "click".
	/// </summary>
	static List<string> Sounds(Host h) { return h.Lines.Where(l => l.StartsWith("audio: ")).Select(l => l.Substring(12)).ToList(); }

	const string TitleButtons = "gui-texture start 205,538 154x154\ngui-texture options 358,538 154x154\n"
		+ "gui-texture credits 512,538 154x154\ngui-texture quit 666,538 154x154";

	[Fact]
	public void Boot_logs_the_login_then_the_logo_gives_way_to_the_title_by_itself()
	{
		Host h = new Host().Run("wait 1", "screen", "wait 3.5", "screen");
		// The first three output lines must be exactly these, in this order.
		Assert.Equal(new[] { "scene: FirstCheck", "log: Analytics: login", "scene: TitleScreen" }, h.Lines.GetRange(0, 3));
		List<string> s = Screens(h);
		Assert.Contains("gui-texture logo 320,192 384x384", s[0]);
		Assert.DoesNotContain("title_bg", s[0]);
		Assert.Contains(TitleButtons, s[1]);
		Assert.DoesNotContain("logo", s[1]);
	}

	[Fact]
	public void A_tap_skips_the_logo_without_pressing_the_title_and_a_second_visit_has_no_logo()
	{
		// The tap comes during the logo, at 1 s. The title prints but no profiles_bg appears, so
		// the tap did not press Start. Reloading TitleScreen shows no logo.
		Host h = new Host().Run("wait 1", Start, "frames 3", "screen", "scene TitleScreen", "frames 1", "screen");
		List<string> s = Screens(h);
		Assert.Equal(2, s.Count);
		Assert.All(s, screen => Assert.Contains(TitleButtons, screen));
		Assert.DoesNotContain("gui-texture logo", h.Output);
		Assert.DoesNotContain("profiles_bg", h.Output);
	}

	[Fact]
	public void Title_opens_the_profiles_the_options_and_the_about_page_whose_links_print_urls()
	{
		Host h = new Host().Run(Steps(Start, "screen", ProfBack, Options, "screen", OptBack, Credits, "screen",
			"tap 366 614", "tap 458 614", "tap 550 614", "tap 642 614", "tap 900 40", OptBack, "screen"));
		List<string> s = Screens(h);
		Assert.Contains("gui-button \"Create new Profile\" 205,115 614x131", s[0]);
		Assert.Contains("gui-texture options_bg 0,0 1024x768", s[1]);
		Assert.Contains("gui-label \"Version: 1.0.0\\n\\nStaff:", s[2]);
		// Only these four urls are printed, in the order of the four link taps.
		Assert.Equal(new[] { "url: http://www.example.com/", "url: http://www.facebook.com/example",
			"url: http://twitter.com/example", "url: http://www.youtube.com/example" }, h.Lines.Where(l => l.StartsWith("url: ")));
		Assert.Contains(TitleButtons, s[3]);
		Assert.DoesNotContain("about_bg", s[3]);
	}

	[Fact]
	public void Quit_asks_first_NO_keeps_the_title_working_and_YES_quits_the_host()
	{
		// Start and the tap at 600,600 come while the dialog is up; No closes it. The later Yes
		// ends the host, so the final "screen" prints nothing, hence only two screens.
		Host h = new Host().Run(Steps(Quit, "screen", Start, "tap 600 600", No, "screen", Options, OptBack, Quit, Yes, "screen"));
		List<string> s = Screens(h);
		Assert.Contains("gui-label \"Do you really want to quit?\" 225,561 573x92", s[0]);
		Assert.DoesNotContain("gui-texture start", s[0]);
		Assert.Contains(TitleButtons, s[1]);
		Assert.DoesNotContain("profiles_bg", h.Output);
		Assert.Equal(1, h.Lines.Count(l => l == "quit"));
		Assert.Equal("quit", h.Lines.Last());
		Assert.Equal(2, s.Count);
	}

	[Fact]
	public void Options_saved_by_Back_are_as_left_after_a_restart()
	{
		// A tap on the slider's track moves it there; a drag past its end takes it to the top.
		Host h = new Host().Run(Steps(Options, SoundOff, MusicOff, Invert, CloudsOff, Accel, Calibrate,
			"tap 584 499", "screen", "down 800 499", "move 1000 499", "up", OptBack));
		// The track runs from x 154 to 871. A tap at 584 prints 4. A drag to 1000, past the right
		// end, saves 6.
		Assert.Contains("gui-slider 4 154,476 717x46", Screens(h).Single());
		foreach (string kv in new[] { "optClouds\t0", "optControl\t1", "optInvertY\t1", "optMusic\t0", "optSensitivity\t6", "optSound\t0" })
			Assert.Contains(kv, h.PrefsText);
		// A second Run on the same prefs is the restart.
		h.Run(Steps(Options, "screen", MusicOn));
		string options = Screens(h).Single();
		// Each mark is drawn 34 pixels left and up of its button: SoundOff at 618,80 gives 584,46.
		// The marks show sound, music and clouds off, invert on and accelerometer chosen.
		foreach (string at in new[] { "584,46", "584,131", "584,215", "461,384", "584,300" })
			Assert.Contains("gui-texture selected " + at + " 69x69", options);
		Assert.Contains("gui-slider 6 154,476 717x46", options);
		// Sound was saved off, so neither the music nor MusicOn's click plays.
		Assert.Empty(Sounds(h));
	}

	[Fact]
	public void Sound_off_silences_every_sound_music_off_and_on_restarts_the_track_and_only_Back_saves()
	{
		Host h = new Host().Run(Steps(Options, MusicOn, MusicOff, MusicOn, SoundOff, MusicOff, MusicOn, SoundOn,
			"tap 300 300", Invert, SoundOff, Invert));
		Assert.Equal(new[] { "music_title", "click", "click", "click", "click", "music_title", "click", "click" }, Sounds(h));
		// Back was never tapped, so no option key was written.
		Assert.DoesNotContain("opt", h.PrefsText);
		h.Run(Steps(Options, "screen"));
		Assert.Equal(new[] { "music_title", "click", "click" }, Sounds(h));
		// After the restart the marks show the defaults: Sound On and Invert unset.
		Assert.Contains("gui-texture selected 461,46 69x69", h.Output);
		Assert.DoesNotContain("selected 461,384", h.Output);
	}

	[Fact]
	public void Accelerometer_goes_through_the_calibration_and_touch_pad_comes_back()
	{
		// A tap on the hidden options' Back under the calibration, and Accel again once chosen, do nothing.
		Host h = new Host().Run(Steps(Options, Accel, "screen", "tap 66 706", "screen", Calibrate, "screen",
			Accel, "screen", TouchPad, "screen"));
		List<string> s = Screens(h);
		// Five prints become three entries, because the options Back tap and the second Accel tap
		// print nothing between the prints.
		Assert.Equal(3, s.Count);
		Assert.Contains("gui-label \"Hold the device as you play and tap to calibrate\" 256,192 512x192", s[0]);
		Assert.Equal(2, Count(s[0], "gui-texture calib 435,422 154x154"));
		// The calibration is drawn without the options behind it.
		Assert.DoesNotContain("options_bg", s[0]);
		Assert.Equal(2, Count(s[1], "gui-texture selected 584,300 69x69"));
		Assert.DoesNotContain("calib", s[1]);
		Assert.Contains("gui-texture selected 461,300 69x69", s[2]);
		Assert.DoesNotContain("selected 584,300", s[2]);
	}

	// Two saved pilots, the first with money; the third slot's caption must not show it.
	static Host WithTwoProfiles()
	{
		Host h = new Host();
		// Profiles 0 and 2 exist, and only profile 0 has money. The labels count from 1, so they
		// read Profile 1 and Profile 3.
		File.WriteAllText(h.Prefs, "pid0exists\t1\npid0score\t2500\npid2exists\t1\n");
		return h;
	}

	[Fact]
	public void Reset_all_profiles_NO_keeps_them_YES_deletes_every_one_and_keeps_the_settings()
	{
		// The tap at 790,600 falls beside the dialog's buttons. Only Yes deletes the profiles;
		// Back then writes the options.
		Host h = WithTwoProfiles().Run(Steps(Options, Reset, "screen", "tap 790 600", No, OptBack, Start, "screen",
			ProfBack, Options, Reset, Yes, OptBack, Start, "screen"));
		List<string> s = Screens(h);
		Assert.Contains("gui-label \"You are about to delete all your game progress for all profiles. Are you sure?\"", s[0]);
		Assert.Contains("gui-label \"Profile 1\\nMissions Completed: 0\\nMoney: $2,500.00\" 362,128 287x104", s[1]);
		Assert.Contains("gui-label \"Profile 3\\nMissions Completed: 0\\nMoney: $0.00\" 362,435 287x104", s[1]);
		// The free middle slot: 115 + 154 = 269.
		Assert.Contains("gui-button \"Create new Profile\" 205,269 614x131", s[1]);
		Assert.Equal(3, EmptySlots(s[2]));
		// Yes removes every profile key but leaves the option keys.
		Assert.DoesNotContain("pid", h.PrefsText);
		Assert.Contains("optSound\t1", h.PrefsText);
	}

	[Fact]
	public void Profiles_are_created_deleted_after_YES_only_kept_over_a_restart_and_loaded_with_a_control()
	{
		// Row(0) and Row(2) on empty slots create profiles without asking for controls. The first
		// Delete(2) is answered No; the second is answered Yes.
		Host h = new Host().Run(Steps(Start, Row(0), "wait 0.3", Row(2), "wait 0.3", "screen", Delete(2), "screen", No,
			"wait 0.3", Delete(2), Yes, "screen", ProfBack, "screen"));
		List<string> s = Screens(h);
		Assert.Contains("gui-label \"Profile 1\\nMissions Completed: 0\\nMoney: $0.00\" 362,128 287x104", s[0]);
		Assert.Contains("gui-label \"Profile 3\\nMissions Completed: 0\\nMoney: $0.00\" 362,435 287x104", s[0]);
		Assert.Contains("gui-texture delete 713,449 78x78", s[0]);
		Assert.Contains("gui-label \"Are you sure you want to delete this profile?\" 225,561 573x92", s[1]);
		// The dialog is drawn over the list: dialog_bg prints after profiles_bg.
		Assert.True(s[1].IndexOf("dialog_bg") > s[1].IndexOf("profiles_bg"));
		Assert.DoesNotContain("Choose your controls", h.Output);
		Assert.Contains("Profile 1\\n", s[2]);
		Assert.DoesNotContain("Profile 3", s[2]);
		Assert.Equal(2, EmptySlots(s[2]));
		Assert.Contains(TitleButtons, s[3]);

		// The second run checks the profile kept over the restart. A tap on an existing row opens
		// the control choice.
		h.Run(Steps(Start, "tap 150 40", "screen", Row(0), "screen", "tap 100 700").Concat(Load(ChooseAccel)).ToArray());
		s = Screens(h);
		Assert.Contains("Profile 1\\n", s[0]);
		Assert.Equal(2, EmptySlots(s[0]));
		Assert.Contains("gui-label \"Choose your controls\" 154,192 717x115", s[1]);
		Assert.Contains("gui-label \"Loading...\" 256,192 512x384", s[2]);
		// Either a MissionScreen scene line or an error naming 'MissionScreen' counts as the load
		// having been asked for.
		Assert.Contains(h.Lines, l => l == "scene: MissionScreen" || l.StartsWith("error: ") && l.Contains("'MissionScreen'"));
	}

	[Fact]
	public void A_tap_on_an_empty_slot_where_the_delete_square_goes_only_creates_and_touch_loads_too()
	{
		// Delete(1) lands on an empty slot, so it creates profile 2 and no confirmation is asked.
		Host h = new Host().Run(Steps(Start, Delete(1), "screen", "wait 0.3", Row(1)).Concat(Load(ChooseTouch)).ToArray());
		List<string> s = Screens(h);
		Assert.Contains("gui-label \"Profile 2\\nMissions Completed: 0\\nMoney: $0.00\" 362,282 287x104", s[0]);
		Assert.DoesNotContain("Are you sure", h.Output);
		Assert.Contains("gui-label \"Loading...\" 256,192 512x384", s[1]);
		Assert.Contains(h.Lines, l => l == "scene: MissionScreen" || l.StartsWith("error: ") && l.Contains("'MissionScreen'"));
		Assert.Contains("pid1exists\t1", h.PrefsText);
	}
}
