/*
 * Flight behaviour is checked end to end. Each test makes a Host, optionally seeds its prefs file
 * with control settings, loads a mission scene, feeds it a script of taps, drags, keys, pad input
 * and waits, then asserts on the printed lines: sounds, logs, scene loads and drawn HUD items.
 * Steering and camera changes are measured by where the first enemy marker lands, compared against
 * an untouched flight taken at the same moment. Screens groups the output into one list per
 * in-flight print, so the indexes used in asserts follow the order of the script's screen
 * commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// Flying a mission through the host: the touch HUD at 1024x768 (button centres below), the
// stick on the left of the screen, the keys the game reads. Mission1 holds two enemy planes
// ahead (the Fighter straight ahead), Mission2 a bunker straight ahead below and a ship.
public class FlightTests
{
	/// <summary>
	/// Yes and No are the two answers of the leave-mission question that Pause brings up.
	/// </summary>
	const string Fire = "tap 925 541", Next = "tap 782 572", Prev = "tap 782 503", Pause = "tap 75 150",
		Camera = "tap 75 65", Radar = "tap 916 100", MinimapFrame = "tap 512 384", Yes = "tap 358 699", No = "tap 666 699";

	/// <summary>
	/// The scene command goes first so that the mission is loaded before any input in the script.
	/// </summary>
	static Host Fly(string scene, params string[] commands) { return Fly(new Host(), scene, commands); }

	static Host Fly(Host h, string scene, params string[] commands)
	{
		return h.Run(new[] { "scene " + scene }.Concat(commands).ToArray());
	}

	/// <summary>
	/// The file is written before any Run, so settings such as optControl and optInvertY are
	/// already present when the scene loads.
	/// </summary>
	static Host WithPrefs(string prefs)
	{
		Host h = new Host();
		File.WriteAllText(h.Prefs, prefs);
		return h;
	}

	// The screen prints of a run; an in-flight print ends with the pause button.
	static List<List<string>> Screens(Host h)
	{
		// Lines go into the last list, and a Pause button line closes it; lines after the last
		// Pause start a new list, and empty lists are dropped. For example, the lines a,
		// "ui-button Pause.png …", b give [[a, Pause line], [b]].
		List<List<string>> screens = new List<List<string>> { new List<string>() };
		foreach (string line in h.Screen)
		{
			screens[screens.Count - 1].Add(line);
			if (line.StartsWith("ui-button Pause")) screens.Add(new List<string>());
		}
		return screens.Where(s => s.Count > 0).ToList();
	}

	// x, y, width of the first drawn item starting so.
	static int[] Item(IEnumerable<string> screen, string start)
	{
		// The last two space-separated fields are "x,y" and "wxh". For example, "ui-button
		// Multi-Missiles.png 868,484 115x115" gives 868, 484, 115. First throws when no line
		// starts so.
		string[] p = screen.First(l => l.StartsWith(start)).Split(' ');
		string[] xy = p[p.Length - 2].Split(','), wh = p[p.Length - 1].Split('x');
		return new[] { int.Parse(xy[0]), int.Parse(xy[1]), int.Parse(wh[0]) };
	}

	// The first enemy marker: the bunker in Mission2, the Fighter in Mission1.
	static int[] Marker(IEnumerable<string> screen) { return Item(screen, "ui-sprite target.png"); }

	/// <summary>
	/// This matches the text anywhere in a line, not only at its start.
	/// </summary>
	static int Count(Host h, string text) { return h.Lines.Count(l => l.Contains(text)); }

	/// <summary>
	/// The result is the index of the first matching line, or -1 when none matches.
	/// </summary>
	static int Index(Host h, string text) { return h.Lines.FindIndex(l => l.Contains(text)); }

	static string[] Repeat(int n, params string[] commands)
	{
		// Repeat(2, a, b) gives a, b, a, b.
		return Enumerable.Range(0, n).SelectMany(i => commands).ToArray();
	}

	/// <summary>
	/// Each point is 30 px from the press point 250,500: Right is to the right, Up is above it.
	/// </summary>
	const string Right = "move 280 500", Up = "move 250 470";

	// 48 frames: stick held half a second, then a second to settle.
	static string[] Stick(string move) { return new[] { "wait 1", "down 250 500", move, "wait 0.5", "up", "wait 1", "screen" }; }

	[Fact]
	public void Touch_stick_turns_and_pitches_the_plane_and_invert_Y_flips_the_pitch()
	{
		// The second print comes 48 frames after the first, the same moment at which Stick prints,
		// so the other runs compare their markers against after.
		Host still = Fly("Mission2", "wait 1", "screen", "frames 48", "screen");
		int[] before = Marker(Screens(still)[0]), after = Marker(Screens(still)[1]);
		Assert.Equal(before[0], after[0]);
		// With no input, the marker's x must not move, and its y must grow by more than 5.
		Assert.True(after[1] > before[1] + 5, "flying on, the bunker ahead sinks below the nose");

		int[] right = Marker(Screens(Fly("Mission2", Stick(Right)))[0]);
		// Each steered run is compared with after, and must move the marker more than 50 px the
		// expected way.
		Assert.True(right[0] < after[0] - 50, "turning right, the bunker drifts left: " + right[0]);

		int[] up = Marker(Screens(Fly("Mission2", Stick(Up)))[0]);
		Assert.True(up[1] < after[1] - 50, "stick up pushes the nose down: " + up[1]);

		// The same Up drag with optInvertY set must move the marker the other way.
		int[] inverted = Marker(Screens(Fly(WithPrefs("optInvertY\t1\n"), "Mission2", Stick(Up)))[0]);
		Assert.True(inverted[1] > after[1] + 50, "inverted, stick up pulls the nose up: " + inverted[1]);
	}

	/// <summary>
	/// optControl 2 selects the gamepad; the accelerometer test uses 1.
	/// </summary>
	const string GamePad = "optControl\t2\n";

	// The gamepad scheme: an axis held at 0.3 for half a second, then a second to settle.
	static string[] Pad(string axis) { return new[] { "wait 1", "axis " + axis + " 0.3", "wait 0.5", "axis " + axis + " 0", "wait 1", "screen" }; }

	[Fact]
	public void Gamepad_axes_steer_and_its_buttons_fire_switch_weapons_and_views_and_pause()
	{
		// Flying on untouched, the bunker's marker stays at x 488 and sinks to y 377.
		int[] right = Marker(Screens(Fly(WithPrefs(GamePad), "Mission2", Pad("Horizontal")))[0]);
		// The bound 438 is 488 − 50 and 327 is 377 − 50, the same 50 px margins the touch test
		// uses.
		Assert.True(right[0] < 438, "turning right, the bunker drifts left: " + right[0]);
		int[] up = Marker(Screens(Fly(WithPrefs(GamePad), "Mission2", Pad("Vertical")))[0]);
		Assert.True(up[1] < 327, "stick up pushes the nose down: " + up[1]);

		// Q refills the ammo, so that Missile has something to fire after Canon and Boost.
		Host h = Fly(WithPrefs(GamePad), "Mission2", "wait 1", "button Canon", "button Boost", "key Q", "button Missile",
			"button NextWeapon", "screen", "button PrevWeapon", "frames 2", "screen", "button Camera", "frames 2", "screen",
			"button Map", "button Pause", "wait 0.5", "screen");
		Assert.DoesNotContain(h.Lines, l => l.StartsWith("error:"));
		// The sounds must come in the order of their buttons: gun, then boost, then missile.
		Assert.True(Index(h, "audio: play machinegun") < Index(h, "audio: play boost"));
		Assert.True(Index(h, "audio: play boost") < Index(h, "audio: play missile_launch"));
		List<List<string>> s = Screens(h);
		// NextWeapon shows Multi-Missiles, and PrevWeapon goes back to Guided Missiles.
		Assert.Contains("ui-button Multi-Missiles.png 868,484 115x115", s[0]);
		Assert.Contains("ui-button Guided_Missiles.png 868,484 115x115", s[1]);
		Assert.True(Math.Abs(Marker(s[2])[1] - Marker(s[1])[1]) > 30, "the cockpit sees the bunker elsewhere");
		// The pad's Pause must bring up the leave-mission question.
		Assert.Contains(h.Lines, l => l.StartsWith("gui-label \"Are you sure you want to leave mission?"));
	}

	[Fact]
	public void With_the_accelerometer_the_start_waits_for_calibration_then_tilting_steers()
	{
		// The tap at 512,499 calibrates. Tilting x to 0.3 for a second and then back to 0 must
		// turn the plane.
		Host h = Fly(WithPrefs("optControl\t1\n"), "Mission2", "wait 1", "screen", "tap 512 499", "wait 1",
			"tilt 0.3 -1 0", "wait 1", "tilt 0 -1 0", "wait 1", "screen");
		string calibrate = "gui-label \"Hold the device as you play and tap to calibrate\"";
		// The calibration prompt is drawn once, and before any Pause button, so the HUD only
		// appears after the tap.
		Assert.Equal(1, Count(h, calibrate));
		Assert.True(Index(h, calibrate) < Index(h, "ui-button Pause.png"), "the HUD is away while calibrating");
		// Untouched, the marker stays at x 488; under 400 means it drifted left, as when turning
		// right.
		Assert.True(Marker(Screens(h)[0])[0] < 400, "tilted right, the plane turned right");

		// The wave mission has no calibration step: with none saved, tilting still steers.
		h = new Host();
		File.WriteAllText(h.Prefs, "optControl\t1\n");
		h.Run("wait 1", "scene WaveMission", "wait 1", "tilt 0.3 -1 0", "wait 1", "screen");
		Assert.Contains("sprite uv:35,36 344,401 130x130", h.Lines);
	}

	[Fact]
	public void Boost_raises_the_speed_while_held_then_cools_down()
	{
		// This is a cruise reference flown without boost, compared against the second print of the
		// boost run.
		int[] cruise = Marker(Screens(Fly("Mission2", "frames 184", "screen"))[0]);
		Host h = Fly("Mission2", "wait 0.5", "down 925 679", "wait 4.5", "screen", "up", "wait 1", "tap 925 679", "screen",
			"wait 6", "tap 925 679", "screen");
		List<List<string>> s = Screens(h);
		// The boost button must be drawn at least 160 wide while held, against its normal 115.
		Assert.True(Item(s[0], "ui-button Afterburner_Boost")[2] >= 160, "the boost button grows while boosting");
		Assert.True(Marker(s[1])[1] > cruise[1] + 50, "boosted, the plane got nearer the bunker");
		// Two boost sounds are expected: one for the hold and one for the tap after wait 6. The
		// tap a second after release plays none.
		Assert.Equal(2, Count(h, "audio: play boost"));
		// By the third print, the button is back to its normal size.
		Assert.Contains("ui-button Afterburner_Boost.png 868,622 115x115", s[2]);
	}

	[Fact]
	public void Camera_button_switches_the_view_and_radar_button_shows_and_hides_the_minimap()
	{
		// Both runs print 4 frames' worth apart from the view, so the marker's y only differs by
		// camera.
		int[] chase = Marker(Screens(Fly("Mission2", "wait 1", "frames 4", "screen"))[0]);
		int[] cockpit = Marker(Screens(Fly("Mission2", "wait 1", Camera, "frames 2", "screen"))[0]);
		Assert.True(Math.Abs(cockpit[1] - chase[1]) > 30, "the cockpit sees the bunker elsewhere");

		Host h = Fly("Mission2", "wait 1", Camera, Camera, "screen", Radar, "screen", MinimapFrame, "screen");
		// The second Camera tap must return to the chase view within 3 px.
		Assert.True(Math.Abs(Marker(Screens(h)[0])[1] - chase[1]) <= 3, "back to the chase camera");
		int shown = Index(h, "ui-button pilots_camera.png 174,84 676x599");
		// The pilots_camera frame must be drawn between the minimap's enter and exit logs; tapping
		// the frame at the screen centre closes it.
		Assert.True(Index(h, "log: minimap enter") < shown && shown < Index(h, "log: minimap exit"));
		// The radar button is hidden while the minimap is open and is back afterwards.
		Assert.DoesNotContain(Screens(h)[1], l => l.StartsWith("ui-button Radar.png"));
		Assert.Contains(Screens(h)[2], l => l.StartsWith("ui-button Radar.png"));
		Assert.DoesNotContain(Screens(h)[2], l => l.StartsWith("ui-button pilots_camera.png"));
	}

	[Fact]
	public void Machine_gun_bullets_hit_the_plane_ahead_until_it_goes_down()
	{
		// The machine gun button at 728,687 is held for 4 s, with a print 2.8 s into the hold.
		Host h = Fly("Mission1", "wait 2", "down 728 687", "wait 2.8", "screen", "wait 1.2", "up", "screen");
		Assert.Contains("audio: play machinegun", h.Lines);
		Assert.Contains(Screens(h)[0], l => l.StartsWith("ui-button MachinegunPRESSED.png"));
		// A full life bar is 46 wide, as the bunker test's untouched bar shows.
		Assert.True(Item(Screens(h)[0], "ui-sprite simplelifebar.png")[2] < 46, "the Fighter's life bar shrinks");
		Assert.Contains(Screens(h)[1], l => l.StartsWith("ui-sprite TargetDestroyed.png"));
		// Once the plane is down, no marker remains at x 488, where the Fighter straight ahead was
		// drawn.
		Assert.DoesNotContain(Screens(h)[1], l => l.StartsWith("ui-sprite target.png 488,"));
	}

	[Fact]
	public void Fire_button_fires_the_selected_weapon_and_counts_its_ammo_down()
	{
		// Empty at first (no hangar visit); Q is the game's refill key.
		Host h = Fly("Mission1", Fire, Next, "screen", "key Q", "wait 1.5", Fire, Fire, "screen", "wait 6", "screen");
		// The first Fire, before Next and the refill, plays no_ammo. Of the two Fire taps after
		// the refill, only one launches, and the count shown goes to 19.
		Assert.True(Index(h, "audio: play no_ammo") < Index(h, "audio: play missile_launch"), "an empty slot fires nothing");
		Assert.Contains("ui-button Guided_Missiles.png 868,484 115x115", Screens(h)[0]);
		Assert.Contains("ui-text \"00\" 960,495", Screens(h)[0]);
		Assert.Equal(1, Count(h, "audio: play missile_launch"));
		Assert.Equal(2, Count(h, "audio: play no_ammo"));
		Assert.Contains("ui-text \"19\" 960,495", Screens(h)[1]);
		// Both planes are still marked right after the launch; 6 s later, one marker is left.
		Assert.Equal(2, Screens(h)[1].Count(l => l.StartsWith("ui-sprite target.png")));
		Assert.Equal(1, Screens(h)[2].Count(l => l.StartsWith("ui-sprite target.png")));
	}

	[Fact]
	public void Multi_missile_downs_both_locked_planes_and_the_mission_is_won()
	{
		// Multi-Missiles is next after Guided Missiles. One Fire with both planes locked gives
		// four launch sounds and wins the mission, shown with a $300.00 reward.
		Host h = Fly("Mission1", "key Q", Next, "wait 1", "screen", Fire, "wait 18", "screen");
		Assert.Contains("ui-button Multi-Missiles.png 868,484 115x115", Screens(h)[0]);
		Assert.Equal(2, Screens(h)[0].Count(l => l.StartsWith("ui-sprite lock.png")));
		Assert.Equal(4, Count(h, "audio: play missile_launch"));
		Assert.True(Index(h, "Mission accomplished! Return to base.") < Index(h, "MISSION CLEAR"));
		Assert.Contains(h.Lines, l => l.StartsWith("ui-text \"Enemies destroyed  2/2\""));
		Assert.Contains(h.Lines, l => l.StartsWith("ui-text \"Killstreak  2\""));
		Assert.Contains(h.Lines, l => l.StartsWith("ui-text \"$300.00\""));
	}

	[Fact]
	public void Bomb_falls_on_the_locked_bunker_and_a_missile_with_no_lock_flies_on()
	{
		// The first Fire, with Guided Missiles and no lock, must launch before the Bomb is chosen
		// two Next taps later and dropped on the bunker locked at x 488.
		Host h = Fly("Mission2", "key Q", Fire, "wait 1", Next, Next, "wait 1", "screen", Fire, "wait 4", "screen",
			"wait 10", "screen");
		Assert.Contains("ui-button Bomb.png 868,484 115x115", Screens(h)[0]);
		Assert.Contains(Screens(h)[0], l => l.StartsWith("ui-sprite lock.png 488,"));
		Assert.True(Index(h, "audio: play missile_launch") < Index(h, "audio: play bomb_launch"));
		// Four seconds after the bomb, the bunker's bar is still full at 46, so the earlier
		// missile flew past it.
		Assert.Equal(46, Item(Screens(h)[1], "ui-sprite simplelifebar.png 488,")[2]);
		Assert.Contains("log: Hitted: Bunker", h.Lines);
		Assert.Contains(Screens(h)[2], l => l.StartsWith("ui-sprite TargetDestroyed.png"));
	}

	[Fact]
	public void Missiles_sink_the_ship_and_wreck_the_bunker_and_the_targets_win_the_mission()
	{
		// As in the Mission1 test, each Multi-Missiles Fire gives four launch sounds, so two Fires
		// give eight.
		Host h = Fly("Mission2", "key Q", Next, "wait 1", Fire, "wait 3", Fire, "wait 16", "screen");
		Assert.Equal(8, Count(h, "audio: play missile_launch"));
		Assert.Contains(h.Lines, l => l.StartsWith("ui-text \"Mission 2\\n\\nMISSION CLEAR\""));
		Assert.Contains(h.Lines, l => l.StartsWith("ui-text \"Enemies destroyed  2/2\""));
	}

	[Fact]
	public void Rockets_fly_straight_ahead_and_next_and_previous_skip_the_empty_slot()
	{
		// Prev from the first slot selects the rockets. Twenty Fires 0.3 s apart empty them, and a
		// 21st plays no_ammo. Next then lands on Guided Missiles, and Prev skips the empty rockets
		// to reach AGM-65.
		string[] commands = new[] { "key Q", Prev, "screen" }.Concat(Repeat(20, Fire, "wait 0.3"))
			.Concat(new[] { "screen", Fire, Next, "screen", Prev, "screen" }).ToArray();
		Host h = Fly("Mission1", commands);
		List<List<string>> s = Screens(h);
		Assert.Contains("ui-button UnguidedRocketsHUDicon.png 868,484 115x115", s[0]);
		Assert.Equal(20, Count(h, "audio: play rocket_launch"));
		Assert.Contains("ui-text \"00\" 960,495", s[1]);
		// Rockets fired straight ahead bring down the Fighter, so no marker is left at x 488.
		Assert.DoesNotContain(s[1], l => l.StartsWith("ui-sprite target.png 488,"));
		Assert.Equal(1, Count(h, "audio: play no_ammo"));
		Assert.Contains("ui-button Guided_Missiles.png 868,484 115x115", s[2]);
		Assert.Contains("ui-button AGM-65.png 868,484 115x115", s[3]);
		Assert.Contains("ui-text \"20\" 960,495", s[3]);
		// AGM-65, with 20 shown, has no lock on either plane.
		Assert.DoesNotContain(s[3], l => l.StartsWith("ui-sprite lock.png"));
	}

	[Fact]
	public void Enemy_planes_attack_the_player_with_missiles_and_bullets()
	{
		Host h = Fly("Mission1", "wait 3", "screen", "wait 6", "screen");
		Assert.Contains(Screens(h)[0], l => l.StartsWith("ui-text \"Missile incoming!\""));
		Assert.Contains("audio: play enemy_gun", h.Lines);
		Assert.Contains("audio: play bullet_hit", h.Lines);
		// The life text is the one drawn at 511,45, and its percentage must have dropped below
		// 100.
		string life = Screens(h)[1].First(l => l.EndsWith("511,45"));
		Assert.True(int.Parse(life.Split('"')[1].TrimEnd('%')) < 100, life);
	}

	[Fact]
	public void Pause_stops_the_mission_NO_resumes_and_YES_returns_to_the_title()
	{
		Host h = Fly("Mission1", "wait 1", "screen", Pause, "wait 2", "screen", No, "frames 1", "screen", "key Escape", "screen", Yes, "frames 1", "screen");
		string ask = "gui-label \"Are you sure you want to leave mission? Deserters lose all equipment.\"";
		// The question is asked twice: after the Pause tap and after Escape.
		Assert.Equal(2, Count(h, ask));
		List<List<string>> s = Screens(h);
		Assert.StartsWith("gui-texture dialog_bg", s[1][0]);
		Assert.Contains(ask, s[1][1]);
		// During the 2 s spent asking, the marker's y must move by at most 2 px.
		Assert.True(Math.Abs(Marker(s[0])[1] - Marker(s[1])[1]) <= 2, "time stood still while asking");
		Assert.Equal("scene: TitleScreen", h.Lines.Last(l => l.StartsWith("scene: ")));
		Assert.True(Index(h, "ui-text \"Loading...\" 51,730") > h.Lines.FindLastIndex(l => l.Contains(ask)), "Loading... after YES");
	}

	[Fact]
	public void Crashing_or_losing_all_life_fails_the_mission()
	{
		// The stick is pulled 100 px up, nose down, and held for a second, so the plane hits the
		// ground.
		Host crash = Fly("Mission2", "wait 0.5", "down 250 500", "move 250 400", "wait 1", "up", "wait 8", "screen");
		Assert.Contains("ui-text \"MISSION FAILED\" 512,384", crash.Lines);

		// In the timed mission, whose count down stops with the mission.
		Host shot = Fly("Mission4", Repeat(3, "key F10").Concat(new[] { "screen", "key F10", "wait 4", "screen" }).ToArray());
		Assert.Contains("ui-text \"25%\" 511,45", Screens(shot)[0]);
		Assert.Contains("ui-text \"2:59\" 512,15", Screens(shot)[0]);
		// After the near explosion, no clock text starting "2:5" is drawn, so the count down has
		// stopped.
		Assert.DoesNotContain(shot.Lines.Skip(Index(shot, "audio: play explosion_near")), l => l.StartsWith("ui-text \"2:5"));
		Assert.Contains(shot.Lines, l => l.StartsWith("ui-text \"We're hit!\""));
		// The failure must come without 0% ever being drawn.
		Assert.DoesNotContain(shot.Lines, l => l.StartsWith("ui-text \"0%\""));
		Assert.Contains("ui-text \"MISSION FAILED\" 512,384", shot.Lines);
	}
}
