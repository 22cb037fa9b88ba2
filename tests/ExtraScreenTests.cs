// The keyboard and gamepad screens, each driven through the host: the cursor title, input
// settings, credits, the hangar shop, game over, the scene picker and the password gate.
using System.IO;
using System.Linq;
using Xunit;

public class ExtraScreenTests
{
	[Fact]
	public void Cursor_title_moves_with_up_and_down_and_acts_on_Start_or_a_click()
	{
		// The script opens the cursor title four times, each with a fresh scene command: Start
		// after upMenu and two downMenu presses; a tap at 512,336; Start followed by taps at
		// 300,180 and 640,422; and Start after four downMenu presses.
		Host h = new Host().Run("wait 1", "scene MenuCursorScreen",
			"button upMenu", "frames 1", "screen",
			"button downMenu", "button downMenu", "frames 1", "screen",
			"button Start",
			"scene MenuCursorScreen", "frames 1", "tap 512 336",
			"scene MenuCursorScreen", "button Start", "frames 1", "screen",
			"tap 300 180", "frames 2", "tap 300 180", "wait 1", "tap 640 422", "wait 1",
			"scene MenuCursorScreen", "button downMenu", "button downMenu", "button downMenu", "button downMenu", "button Start");
		// Both cursor rows must be printed, the y 366 one after the y 256 one, and CreditsScreen
		// must load after the later one, so Start acts on the row the cursor reached after the two
		// downMenu presses.
		int top = h.Lines.IndexOf("gui-label cursor 330,256 32x50");
		int credits = h.Lines.IndexOf("gui-label cursor 330,366 32x50");
		Assert.True(top > 0 && credits > top, h.Output);
		// Skip(2) drops the first two scene lines. In the rest, each scene command gives a
		// MenuCursorScreen line, followed by what its input loaded: Start gives CreditsScreen, the
		// tap at 512,336 gives InputScreen, and the taps after the third visit give MissionScreen.
		Assert.Equal(new[] { "MenuCursorScreen", "CreditsScreen", "MenuCursorScreen", "InputScreen", "MenuCursorScreen", "MissionScreen", "MenuCursorScreen" },
			h.Lines.Where(l => l.StartsWith("scene: ")).Skip(2).Select(l => l.Substring(7)));
		Assert.True(h.Lines.IndexOf("scene: CreditsScreen") > credits);
		// The third visit's Start loads no scene of its own; this button must still be drawn
		// somewhere in the run.
		Assert.Contains("gui-button \"Create new Profile\" 205,269 614x131", h.Lines);
		// After four downMenu presses, Start prints no scene line, and the run must end on quit.
		Assert.Equal("quit", h.Lines.Last());
	}

	[Fact]
	public void Input_settings_change_sound_music_controls_and_sensitivity_reset_profiles_and_go_back()
	{
		Host h = new Host();
		// A saved profile with a score of 500 is seeded so that the last check can see every pid0
		// key removed.
		File.WriteAllText(h.Prefs, "pid0exists\t1\npid0score\t500\n");
		h.Run("wait 1", "scene InputScreen", "frames 1",
			"tap 490 255", "tap 490 255", "tap 490 309", "tap 436 309", "tap 532 363", "tap 581 417", "tap 418 471",
			"down 440 525", "move 510 525", "up", "tap 627 457", "tap 357 579", "wait 1", "tap 435 614", "wait 1", "screen");
		// Exactly two menu music starts are expected over the whole run.
		Assert.Equal(2, h.Lines.Count(l => l == "audio: play music_menu"));
		Assert.Equal("scene: TitleScreen", h.Lines.Last(l => l.StartsWith("scene: ")));
		Assert.DoesNotContain("audio: play click", h.Lines);
		foreach (string at in new[] { "584,46", "461,131", "584,215", "461,384", "584,300" })
			Assert.Contains("gui-texture selected " + at + " 69x69", h.Lines);
		Assert.Contains("gui-slider 0.5 154,476 717x46", h.Lines);
		// Every pid0 key seeded above must be gone from the prefs file by the end.
		Assert.DoesNotContain("pid0", h.PrefsText);
	}

	[Fact]
	public void Credits_back_loads_the_title()
	{
		// The tap at 100,100 falls outside the back button and must load nothing. The point
		// 512,733 lies inside the button's rect, x 412 to 612 and y 698 to 768, and it loads
		// TitleScreen.
		Host h = new Host().Run("wait 1", "scene CreditsScreen", "frames 1", "screen", "tap 100 100", "frames 1", "tap 512 733", "frames 1");
		Assert.Contains("gui-button \"< Back\" 412,698 200x70", h.Lines);
		Assert.Equal(new[] { "scene: CreditsScreen", "scene: TitleScreen" }, h.Lines.Where(l => l.StartsWith("scene: ")).Skip(2));
	}

	[Fact]
	public void Hangar_shop_buys_ammo_within_the_money_and_each_maximum_and_saves()
	{
		Host h = new Host();
		// The profile starts with 9 Guided Missiles and a score of 1000. The saved score ends at
		// 350, the same as the cash shown after the buy.
		File.WriteAllText(h.Prefs, "pid0ammo\tGuided Missiles:9\npid0exists\t1\npid0score\t1000\n");
		h.Run("wait 1", "scene MenuCursorScreen", "button Start", "scene HangarMenuScreen", "frames 1",
			"tap 1298 198", "tap 1298 198", "tap 1289 252", "tap 1199 306", "tap 1199 306", "screen",
			"tap 880 381", "frames 1", "screen",
			"tap 1224 189", "type abc", "frames 1", "type 3", "tap 1342 198", "frames 1", "screen",
			"tap 880 159", "tap 880 381", "frames 1", "screen",
			"button rightMenu", "wait 1", "screen", "button rightMenu", "wait 1", "screen",
			"button leftMenu", "wait 1", "screen", "button rightMenu", "button rightMenu", "wait 1", "screen", "button leftMenu", "wait 1", "screen");
		// Splitting on gui-window gives ten parts: the text before the first window, then one part
		// for each of nine screen prints. screens[k] starts at the k-th window.
		string[] screens = string.Join("\n", h.Lines).Split("gui-window");
		Assert.Equal(10, screens.Length);
		// The mesh lines after the first three must name the planes in this order as rightMenu and
		// leftMenu are pressed.
		Assert.Equal(new[] { "Trainer", "Fighter", "Interceptor", "Fighter", "Trainer", "Interceptor" },
			h.Lines.Where(l => l.StartsWith("mesh ")).Select(l => l.Split(' ')[1]).Skip(3));
		Assert.Contains("\"Total for purchase: $850\"", screens[1]);
		Assert.Contains("gui-textfield \"1\" 1075,286", screens[1]);
		// After the buy at 880,381, the cash shows $350. The saved ammo gains one Multi-Missiles
		// and one Bomb after the seeded Guided Missiles entry, so 650 of the 1000 was spent.
		Assert.Contains("\"Available cash: $350\"", screens[2]);
		Assert.Contains("pid0ammo\tGuided Missiles:9;Multi-Missiles:1;Bomb:1\n", h.PrefsText);
		Assert.Contains("pid0score\t350\n", h.PrefsText);
		// Typing abc and then 3 into the field at 1174,178 leaves it showing 2.
		Assert.Contains("gui-textfield \"2\" 1174,178", screens[3]);
		// screens[4] totals $2650 against only $350 of cash, and the cash stays at $350, so a
		// total above the money buys nothing.
		Assert.Contains("\"Total for purchase: $2650\"", screens[4]);
		Assert.Contains("\"Available cash: $350\"", screens[4]);
		// No error line is allowed, including none from the letters typed into a number field.
		Assert.DoesNotContain(h.Lines, l => l.StartsWith("error"));
	}

	[Fact]
	public void Game_over_shows_the_won_or_lost_picture_saves_and_after_the_wait_a_tap_or_Start_loads_the_map()
	{
		// Both runs go from Mission1 to GameOver. Only the first presses T in the mission; the
		// asserts below expect that run to show the win picture and the second to show the lost
		// picture.
		Host h = new Host().Run("wait 1", "scene Mission1", "wait 1", "key T", "scene GameOver", "frames 1", "screen",
			"tap 500 500", "wait 6.5", "screen", "button Start", "frames 1",
			"scene Mission1", "wait 1", "scene GameOver", "wait 7", "screen", "tap 500 500", "frames 1");
		Assert.Equal(new[] { "scene: Mission1", "scene: GameOver", "scene: MissionScreen", "scene: Mission1", "scene: GameOver", "scene: MissionScreen" },
			h.Lines.Where(l => l.StartsWith("scene: ")).Skip(2));
		int won = h.Lines.IndexOf("scene: GameOver"), lost = h.Lines.LastIndexOf("scene: GameOver");
		// After the won GameOver line, the tap made before the wait only redraws the picture.
		// After wait 6.5 the tap prompt is drawn, and Start then loads MissionScreen.
		Assert.Equal(new[] { "audio: play win_music", "gui-texture win 0,0 1024x768", "audio: play gameover_stamp",
			"gui-texture win 0,0 1024x768", "gui-texture tap_screen 387,668 250x20", "scene: MissionScreen" }, h.Lines.Skip(won + 3).Take(6));
		// The lost screen, reached after wait 7, plays its music and stamp, shows the picture and
		// the prompt, and a single tap loads MissionScreen.
		Assert.Equal(new[] { "audio: play lost_music", "audio: play gameover_stamp", "gui-texture lost 0,0 1024x768",
			"gui-texture tap_screen 387,668 250x20", "scene: MissionScreen" }, h.Lines.Skip(lost + 3).Take(5));
		Assert.Contains("pid0exists\t1\n", h.PrefsText);
	}

	[Fact]
	public void Scene_picker_lists_every_scene_and_loads_the_one_clicked()
	{
		Host h = new Host().Run("wait 1", "scene SceneSelect", "frames 1", "screen");
		string[] names = { "TitleScreen", "MissionScreen", "Mission1", "MenuCursorScreen", "InputScreen", "CreditsScreen", "HangarMenuScreen", "GameOver", "SceneSelect", "PasswordScreen" };
		foreach (string n in names)
			Assert.Contains(h.Screen, l => l.StartsWith("gui-button \"" + n + "\" 0,"));
		// The CreditsScreen button's y is read from its x,y field and 11 is added so the taps land
		// inside its row. Of the two taps, at x 500 and x 20, only one CreditsScreen load is
		// expected.
		string credits = h.Screen.First(l => l.StartsWith("gui-button \"CreditsScreen\"")).Split(' ')[2];
		int y = int.Parse(credits.Split(',')[1]) + 11;
		h.Run("wait 1", "scene SceneSelect", "frames 1", "tap 500 " + y, "tap 20 " + y, "frames 1");
		Assert.Equal(new[] { "scene: SceneSelect", "scene: CreditsScreen" }, h.Lines.Where(l => l.StartsWith("scene: ")).Skip(2));
	}

	[Fact]
	public void Password_screen_keeps_its_level_behind_the_password()
	{
		Host h = new Host().Run("wait 1", "scene PasswordScreen", "frames 1", "screen",
			"tap 511 365", "type abc", "tap 511 430", "wait 1", "screen", "tap 511 365", "type wingman", "tap 511 430", "frames 2");
		Assert.Equal(new[] { "scene: PasswordScreen", "scene: TitleScreen" }, h.Lines.Where(l => l.StartsWith("scene: ")).Skip(2));
		// The password field is printed empty twice, on entry and after the rejected text, so a
		// wrong try clears it.
		Assert.Equal(2, h.Lines.Count(l => l == "gui-password \"\" 358,346 307x46"));
		// The search starts at index 3. TitleScreen must load after the last empty field print,
		// that is, only after the second text is submitted.
		Assert.True(h.Lines.IndexOf("scene: TitleScreen", 3) > h.Lines.LastIndexOf("gui-password \"\" 358,346 307x46"));
	}
}
