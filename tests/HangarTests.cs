using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The mission map, the hangar (briefing, plane store, weapons store, take-off) and the loading
// screen, through the host. A profile's money, missions and planes are written into the prefs file
// before the run; the title's profile list then loads it.
public class HangarTests
{
	// Title: logo, Start, the first profile, touch controls: the mission map.
	static readonly string[] ToMap = { "wait 5", "tap 282 614", "wait 0.3", "tap 400 180", "wait 0.3", "tap 640 423", "wait 2" };
	// Map: mission 1's spot, its select button; hangar: the briefing skipped in its three stages.
	static readonly string[] ToStore = { "tap 512 384", "wait 2", "tap 410 435", "wait 2", "tap 968 54", "tap 968 54", "tap 968 54", "wait 1" };
	const string Buy = "tap 512 675", Back = "tap 56 54", TakeOff = "tap 939 660", Add = "tap 900 199", Remove = "tap 900 568";

	static Host Profile(params string[] keys)
	{
		Host h = new Host();
		File.WriteAllText(h.Prefs, string.Join("", keys.Append("pid0exists\t1").OrderBy(k => k, System.StringComparer.Ordinal).Select(k => k + "\n")));
		return h;
	}

	static string[] Run(params object[] parts)
	{
		return parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();
	}

	// Each screen print of the run, as its drawn lines (the other output lines part them).
	static List<List<string>> Screens(Host h)
	{
		List<List<string>> screens = new List<List<string>>();
		bool drawing = false;
		foreach (string l in h.Lines)
		{
			bool drawn = l.StartsWith("gui-") || l.StartsWith("ui-") || l.StartsWith("mesh");
			if (drawn && !drawing) screens.Add(new List<string>());
			if (drawn) screens[screens.Count - 1].Add(l);
			drawing = drawn;
		}
		return screens;
	}

	static int Index(Host h, string text) { return h.Lines.FindIndex(l => l.Contains(text)); }

	[Fact]
	public void Map_shows_each_missions_state_and_dialog_and_its_select_opens_the_hangar_for_it()
	{
		Host h = Profile("pid0missions\t0:2").Run(Run(ToMap, "screen", "tap 754 383", "wait 2", "screen", "tap 410 435", "wait 2",
			Back, "wait 1", "screen"));

		List<List<string>> s = Screens(h);
		Assert.Subset(new HashSet<string>(s[0]), new HashSet<string> { "mesh badge2 512,384", "mesh spot 754,383", "mesh-text \"Medium\" 753,412",
			"mesh locked 512,580", "mesh locked 749,573" });
		Assert.Equal(2, s[0].Count(l => l.StartsWith("mesh-text \"Mission Locked\"")));
		Assert.Contains("mesh spot 307,384", s[1]);
		Assert.Contains(s[1], l => l.StartsWith("mesh-text \"Mission 2\""));
		Assert.Contains(s[1], l => l.StartsWith("mesh-text \"Reward: $2,000\""));
		Assert.Contains(s[1], l => l.StartsWith("mesh-text \"Type: Ground attack\""));
		Assert.True(Index(h, "audio: play confirm") < Index(h, "scene: HangarScreen"));
		// Back from the briefing saves the choice, and the map turns to it.
		Assert.Contains("pid0next\t1\n", h.PrefsText);
		Assert.Contains("mesh spot 512,384", s[2]);

		// A press on the spot slid off before the lift lets go of it: the next tap hides the dialog.
		h = new Host().Run("scene MissionScreen", "wait 2", "down 512 384", "move 700 200", "up", "wait 2", "tap 307 384", "wait 1");
		Assert.Equal(2, h.Lines.Count(l => l == "audio: play click"));
	}

	[Fact]
	public void Map_refuses_a_locked_mission_the_cheat_opens_all_and_back_shows_the_profiles()
	{
		Host h = new Host().Run("scene MissionScreen", "wait 2", "tap 512 580", "wait 2", "tap 410 435", "wait 2", Back, "wait 2", "screen");
		Assert.True(h.Has("audio: play denied"));
		Assert.False(h.Has("scene: HangarScreen"));
		Assert.True(Index(h, "audio: play cancel") < Index(h, "scene: TitleScreen"));
		Assert.Contains("gui-texture profiles_bg 0,0 1024x768", h.Screen);
		Assert.Equal(3, h.Screen.Count(l => l.StartsWith("gui-button \"Create new Profile\"")));

		// Ten taps on "clouds on" in the options turn the mission cheat on.
		string[] cheat = Enumerable.Repeat("tap 495 249", 10).Prepend("tap 435 614").Append("tap 66 706").ToArray();
		h = Profile().Run(Run(ToMap.Take(1).ToArray(), cheat, ToMap.Skip(1).ToArray(), "screen", "tap 512 580", "wait 2", "tap 410 435", "wait 2"));
		Assert.Equal(4, Screens(h)[0].Count(l => l.StartsWith("mesh spot ")));
		Assert.DoesNotContain(h.Lines, l => l.Contains("Mission Locked"));
		Assert.True(h.Has("scene: HangarScreen"));
	}

	[Fact]
	public void Briefing_types_the_missions_messages_and_skips_to_the_plane_store()
	{
		Host h = new Host().Run("scene HangarScreen", "wait 4.5", "screen", "wait 2.2", "screen", "tap 968 54", "tap 968 54", "wait 0.5", "screen");

		int first = Index(h, "ui-text \"Enemy fighters are over our air base.\""), second = Index(h, "ui-text \"Shoot them all down.\"");
		Assert.True(first > 0 && second > first && Index(h, "audio: play click") > second);
		List<string> store = Screens(h).Last();
		Assert.Subset(new HashSet<string>(store), new HashSet<string> { "ui-text \"Trainer\" 457,338", "ui-text \"Fighter\" 657,369",
			"ui-text \"A light trainer, quick to turn.\" 164,207", "ui-text \" - - - - - - \" 511,591", "ui-text \"$0.00\" 737,23",
			"ui-button select.png 409,629 205x92", "ui-sprite CADEADO.png 741,353 154x154" });
		// The locked plane has no name.
		Assert.DoesNotContain(store, l => l.Contains("Interceptor"));
	}

	[Fact]
	public void Plane_store_buys_a_plane_the_money_covers_and_refuses_one_too_dear()
	{
		Host h = Profile("pid0missions\t0:0;1:0", "pid0score\t20000").Run(Run(ToMap, ToStore, "screen", "tap 818 430", "wait 2", Buy, "wait 1",
			"screen", "tap 577 430", "wait 2", Buy, "wait 2", "screen", Remove, "wait 1", "screen"));

		List<List<string>> s = Screens(h);
		Assert.Contains("ui-text \"Interceptor\" 821,369", s[0]);
		Assert.DoesNotContain(s[0], l => l.Contains("CADEADO"));
		Assert.True(Index(h, "audio: play error") < Index(h, "audio: play cash"));
		Assert.Subset(new HashSet<string>(s[1]), new HashSet<string> { "ui-text \"$20,000.00\" 737,23", "ui-text \"Price: $40,000.00\" 511,591",
			"ui-button buynow.png 409,629 205x92" });
		// Bought: the money shown drops by the price and the weapons store opens on the plane's empty slots.
		Assert.Subset(new HashSet<string>(s[2]), new HashSet<string> { "ui-text \"$5,000.00\" 737,23", "ui-text \"00 / 12\" 162,468",
			"ui-button ADD_ARMAS.png 798,153 205x92" });
		Assert.Contains("pID_hangar1player0\t1\n", h.PrefsText);
		Assert.DoesNotContain("pID_hangar2", h.PrefsText);
		// Removing from an empty slot refunds nothing.
		Assert.Equal(2, h.Lines.Count(l => l == "audio: play error"));
		Assert.Contains("ui-text \"$5,000.00\" 737,23", s[3]);
	}

	[Fact]
	public void Weapons_store_adds_removes_and_fills_rounds_up_to_the_limits_and_they_survive_a_restart()
	{
		Host h = Profile("pid0score\t5000").Run(Run(ToMap, ToStore, Buy, "wait 1", "screen", Add, "screen", Remove, "screen", "tap 260 537",
			Add, "tap 978 299", "wait 0.5", "screen", Add, "tap 978 299", "wait 0.5", Back, "wait 1", "screen", Back, "wait 0.5", Back, "wait 1"));

		List<List<string>> s = Screens(h);
		// The free plane's slots start half full.
		Assert.Subset(new HashSet<string>(s[0]), new HashSet<string> { "ui-text \"05 / 10\" 162,468", "ui-text \"02 / 04\" 310,488",
			"ui-text \"10 / 20\" 754,488", "ui-text \"$5,000.00\" 737,23" });
		Assert.Contains("ui-text \"06 / 10\" 162,468", s[1]);
		Assert.Contains("ui-text \"$4,900.00\" 737,23", s[1]);
		Assert.Contains("ui-text \"05 / 10\" 162,468", s[2]);
		Assert.Contains("ui-text \"$5,000.00\" 737,23", s[2]);
		// Multi-missiles 3 of 4 ($400), then buy all: every slot full, never past its limit.
		string[] full = { "ui-text \"10 / 10\" 162,488", "ui-text \"04 / 04\" 310,468", "ui-text \"06 / 06\" 458,488",
			"ui-text \"04 / 04\" 606,488", "ui-text \"20 / 20\" 754,488", "ui-text \"$2,150.00\" 737,23" };
		Assert.Subset(new HashSet<string>(s[3]), new HashSet<string>(full));
		Assert.Equal(1, h.Lines.Count(l => l == "audio: play buy_all"));
		// "+" on a full slot is refused (saved below: still full, the money kept).
		Assert.Equal(1, h.Lines.Count(l => l == "audio: play error"));
		// Back: the plane store, then the briefing, then the map.
		Assert.Contains("ui-button select.png 409,629 205x92", s[4]);
		Assert.True(h.Has("scene: MissionScreen"));

		h.Run(Run(ToMap, ToStore, Buy, "wait 1", "screen", TakeOff, "wait 5"));
		Assert.Subset(new HashSet<string>(h.Screen), new HashSet<string>(full.Select(l => l.Replace("162,488", "162,468").Replace("310,468", "310,488"))));
		Assert.False(h.Has("You are out of ammo."));
		Assert.True(h.Has("scene: LoadingScreen"));
	}

	[Fact]
	public void Take_off_without_rounds_asks_first_then_saves_the_plane_and_slot_and_loads_the_loading_screen()
	{
		Host h = Profile("pID_hangar1player0\t1", "pid0score\t1000").Run(Run(ToMap, ToStore, "tap 654 430", "wait 2", Buy, "wait 1",
			TakeOff, "wait 0.5", "screen", "tap 612 468", "wait 0.5", "screen", TakeOff, "wait 0.5", "screen", "tap 412 468", "wait 5"));

		int asked = Index(h, "gui-label \"You are out of ammo.\" 328,230 369x154");
		Assert.Equal(new[] { "gui-button takeoff 328,384 169x169", "gui-button arms 527,384 169x169" }, h.Lines.GetRange(asked - 2, 2));
		// "arms" goes back to the (empty) weapons store; asked again, "take off" goes.
		int store = h.Lines.FindIndex(asked, l => l == "ui-text \"00 / 12\" 162,468");
		Assert.True(store > asked && h.Lines.FindLastIndex(l => l.Contains("You are out of ammo.")) > store);
		Assert.True(Index(h, "scene: LoadingScreen") > store);
		Assert.Contains("pid0plane\t1\n", h.PrefsText);
		Assert.Contains("pid0slot\t1\n", h.PrefsText);
	}

	[Fact]
	public void Loading_screen_shows_the_next_hint_and_loads_the_chosen_missions_scene_after_two_and_a_half_seconds()
	{
		Host h = Profile("pid0missions\t0:0;1:0", "pid0next\t2").Run(Run(ToMap, "scene LoadingScreen", "wait 2.3", "screen", "wait 0.4",
			"scene LoadingScreen", "frames 1", "screen"));

		int hint = Index(h, "ui-text \"Hint: lock on a target before you fire a missile.\""), load = Index(h, "scene: Mission3");
		Assert.True(hint > 0 && load > hint);
		Assert.Contains("mesh loading_bg 512,384", h.Lines);
		Assert.True(Index(h, "ui-text \"Hint: bombs and AGMs hit ground targets only.\"") > load);
	}
}
