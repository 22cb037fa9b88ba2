// The rules of the mission kinds and the end of a mission, through the host: the start, the
// enemies counted and spawned, the win by kills or targets, the defended transport, the mission
// area, the time limit, the radio messages, the debrief and what it saves, and the ending of the
// last mission. A mission whose result the profile keeps is flown as a player reaches it: the
// title loads a profile written into the prefs, the map's centred spot is its next mission, the
// hangar takes off with the plane, the loading screen loads the mission.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class MissionRuleTests
{
	const string Fire = "tap 925 541", Next = "tap 782 572", Proceed = "tap 512 384";

	// Title, Start, the first profile, touch controls; the map's centred spot and its select; the
	// briefing skipped, the plane selected, take-off (with empty slots: take off anyway); loading.
	static readonly string[] ToMission = { "wait 5", "tap 282 614", "wait 0.3", "tap 400 180", "wait 0.3", "tap 640 423", "wait 2",
		"tap 512 384", "wait 2", "tap 410 435", "wait 2", "tap 968 54", "tap 968 54", "tap 968 54", "wait 1", "tap 512 675", "wait 1",
		"tap 939 660", "wait 0.5", "tap 412 468", "wait 2.6" };

	// Profile 0 with its next mission, its completed missions ("id:badge;...") and other keys.
	static Host Profile(int next, string missions, params string[] keys)
	{
		Host h = new Host();
		IEnumerable<string> all = keys.Concat(new[] { "pid0exists\t1", "pid0next\t" + next, "pid0missions\t" + missions });
		File.WriteAllText(h.Prefs, string.Join("", all.OrderBy(k => k, System.StringComparer.Ordinal).Select(k => k + "\n")));
		return h;
	}

	static Host Flown(Host h, params string[] commands) { return h.Run(ToMission.Concat(commands).ToArray()); }

	static Host Fly(string scene, params string[] commands) { return new Host().Run(new[] { "scene " + scene }.Concat(commands).ToArray()); }

	static string[] Repeat(int n, string command) { return Enumerable.Repeat(command, n).ToArray(); }

	static string[] Seq(params object[] parts) { return parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray(); }

	static int Index(Host h, string text) { return h.Lines.FindIndex(l => l.Contains(text)); }

	// The texts in this order in the output, each after the one before.
	static void Before(Host h, params string[] texts)
	{
		int at = 0;
		foreach (string text in texts)
		{
			at = h.Lines.FindIndex(at, l => l.Contains(text));
			Assert.True(at >= 0, text + " is missing in its place");
		}
	}

	[Fact]
	public void Strike_is_won_when_its_targets_fall_while_reinforcements_still_come()
	{
		// The last mission, its ending already seen: two volleys of multi-missiles at the
		// headquarters and the radar station.
		Host h = Flown(Profile(3, "0:0;1:0;2:0", "pid0finished\t1"), "key Q", Next, "wait 1", Fire, "wait 3", Fire,
			"wait 4", "screen", "wait 1.5", "screen", "wait 17", "screen");
		// One target down, then the other, and the mission is won.
		Before(h, "scene: Mission4", "ui-sprite TargetDestroyed.png", "Mission accomplished! Return to base.", "Mission 4\\n\\nMISSION CLEAR");
		// Both targets down, and the two reinforcements come all the same: 2 kills of 4.
		Assert.Contains(h.Lines, l => l.StartsWith("ui-text \"Enemies destroyed  2/4\""));
		Assert.Contains(h.Lines, l => l.StartsWith("ui-text \"Killstreak  2\""));
	}

	[Fact]
	public void Enemies_are_counted_after_the_start_delay_and_spawned_one_per_interval_and_kills_short_of_the_total_win_nothing()
	{
		// Mission4 starts 3 s in and spawns a fighter each 5 s: won at 3 s, the debrief counts the
		// two targets and both fighters still to come, so downing what is there cannot win early.
		// A new player sees the ending first.
		Host h = Fly("Mission4", "wait 3", "key F12", "wait 30", Proceed, "wait 8", "screen");
		Assert.Contains(h.Lines, l => l.StartsWith("ui-text \"Enemies destroyed  0/4\""));

		// Mission1: the machine gun downs the Fighter, one of two; the mission goes on until F12.
		h = Fly("Mission1", "wait 2", "down 728 687", "wait 4", "up", "screen", "wait 6", "key F12", "wait 16", "screen");
		Before(h, "ui-sprite TargetDestroyed.png", "MISSION CLEAR");
		Assert.DoesNotContain(h.Lines, l => l.Contains("Mission accomplished!"));
		Assert.Contains(h.Lines, l => l.StartsWith("ui-text \"Enemies destroyed  1/2\""));
		Assert.Contains(h.Lines, l => l.StartsWith("ui-text \"Killstreak  1\""));
		Assert.Contains("ui-text \"$100.00\" 634,276", h.Lines);
	}

	[Fact]
	public void Bombs_shrink_the_transports_bar_and_its_arrival_wins_even_if_it_is_lost_afterwards()
	{
		// Two bombs fall on it about 8 s and 12 s in; it reaches the harbour about 24 s in; ten
		// D (10 damage each) then sink it.
		Host h = Fly("Mission3", Seq("wait 1.5", "screen", "wait 7.5", "screen", "wait 4", "screen", "wait 12", Repeat(10, "key D"),
			"wait 0.5", "screen", "wait 8", "screen"));
		Assert.Contains("ui-text \"Transport\" 683,20", h.Lines);
		// Its bar full, at three quarters, at half; arrived; lost too late to matter.
		Before(h, "ui-sprite simplelifebar.png 597,38 171x36", "ui-sprite simplelifebar.png 597,38 128x36",
			"ui-sprite simplelifebar.png 597,38 85x36", "log: Arrived at destination", "log: Mission failed on Deff tgt", "ui-text \"The transport is lost!\"", "ui-text \"Mission 3\\n\\nMISSION CLEAR\"");
		// A message a band of life: a quarter lost, then half.
		Before(h, "ui-text \"We're taking hits!\"", "ui-text \"Heavy damage on the transport!\"");
		Assert.DoesNotContain(h.Lines, l => l.Contains("MISSION FAILED"));
	}

	[Fact]
	public void The_transport_lost_fails_the_mission_its_loss_told_over_the_other_messages()
	{
		Host h = Fly("Mission3", Seq("wait 1", Repeat(10, "key D"), "wait 0.5", "screen", "wait 3", "screen"));
		Before(h, "ui-text \"The transport is lost!\"", "ui-text \"MISSION FAILED\"");
		Assert.DoesNotContain(h.Lines, l => l.Contains("Bombers inbound!") || l.Contains("The transport is burning!"));
		Assert.DoesNotContain(h.Lines, l => l.Contains("MISSION CLEAR"));
	}

	[Fact]
	public void Leaving_the_area_warns_twice_then_aborts_the_mission()
	{
		// Flying straight on, Mission2's player leaves the area about 26 s in.
		Host h = Fly("Mission2", "wait 27", "screen", "wait 5", "screen", "wait 5", "screen", "wait 3", "screen");
		Before(h, "audio: play alarm", "ui-text \"You are leaving the mission area!\"", "ui-sprite warning_short.png",
			"ui-text \"Turn back now!\"", "ui-text \"Mission aborted.\"", "ui-text \"MISSION FAILED\"");
	}

	[Fact]
	public void Turning_back_into_the_area_in_time_stops_the_warning_and_the_mission_goes_on()
	{
		Host h = Fly("Mission2", "wait 27", "down 250 500", "move 350 500", "wait 3", "up", "wait 20", "screen");
		Assert.Equal(1, h.Lines.Count(l => l == "audio: play alarm"));
		Assert.Contains(h.Lines, l => l.StartsWith("ui-button Pause.png"));
		Assert.DoesNotContain(h.Lines, l => l.StartsWith("ui-sprite warning_short.png") || l.Contains("MISSION FAILED"));
	}

	[Fact]
	public void The_time_limit_counts_down_and_at_zero_fails_the_mission_at_once()
	{
		// Circling inside the area for the three minutes.
		Host h = Fly("Mission4", "wait 1", "screen", "down 250 500", "move 300 500", "wait 59", "screen", "wait 119.4", "screen",
			"wait 0.7", "screen");
		Before(h, "ui-text \"2:58\" 512,15", "ui-text \"1:59\" 512,15", "ui-text \"MISSION FAILED\"");
		// Still flying half a second before the end: three screens in flight.
		Assert.Equal(3, h.Lines.Count(l => l.StartsWith("ui-button Pause.png")));
		Assert.DoesNotContain(h.Lines, l => l == "audio: play alarm" || l.Contains("[Touch to Proceed]"));
	}

	[Fact]
	public void Radio_speaks_at_the_start_on_hits_and_at_the_end_and_drops_a_message_while_one_waits()
	{
		// Three hits while the start message shows: the first waits its turn, the others are dropped.
		Host h = Fly("Mission2", "wait 1.5", "screen", "key F10", "key F10", "key F10", "wait 3.5", "screen", "wait 4", "key T", "wait 0.5",
			"screen");
		Before(h, "ui-text \"Targets marked: the bunker and the ship.\"", "ui-sprite AWACS_ico.png", "ui-text \"We're hit!\"",
			"ui-sprite static_pilot.png", "ui-text \"Mission accomplished! Return to base.\"");
		Assert.DoesNotContain(h.Lines, l => l.Contains("Heavy damage!"));

		h = Fly("Mission4", "wait 1.5", "screen", "wait 3.5", "key F11", "wait 0.5", "screen", "wait 3", "screen");
		Before(h, "ui-text \"Take out the headquarters and the radar station!\"", "ui-text \"Mission failed. Return to base.\"",
			"ui-text \"MISSION FAILED\"");
	}

	[Fact]
	public void A_won_mission_is_debriefed_and_saved_so_the_map_and_store_show_it_and_a_failed_one_saves_nothing()
	{
		// In the same run the plane takes off again and the mission is flown and won a second time.
		Host h = Flown(Profile(1, "0:2", "pid0score\t1000"), "key T", "wait 16", "screen", Proceed, "wait 3", "screen",
			"tap 512 384", "wait 2", "tap 410 435", "wait 2", "tap 968 54", "tap 968 54", "tap 968 54", "wait 1", "screen",
			"tap 512 675", "wait 1", "tap 939 660", "wait 7", "key Q", Next, "wait 1", Fire, "wait 3", Fire, "wait 16", "screen");
		string[] rows = { "\"Enemies destroyed  0/2\" 184,215", "\"$0.00\" 634,215", "\"Mission score\" 184,276", "\"Killstreak  0\" 184,337",
			"\"Armor  100%\" 184,399", "\"$2,000.00\" 634,399", "\"Mission reward\" 184,460", "\"$2,000.00\" 634,460", "\"Total\" 184,522",
			"\"$4,000.00\" 634,522", "\"Rank: Lieutenant\" 512,467", "\"MISSION COMPLETED\" 512,609", "\"[Touch to Proceed]\" 512,642" };
		Assert.Subset(new HashSet<string>(h.Lines), new HashSet<string>(rows.Select(r => "ui-text " + r)));
		Assert.Contains("ui-sprite badge1.png 331,496 66x66", h.Lines);
		// Money, completion and badge saved: the map shows Mission 2 with its badge and Mission 3
		// open; the store sells the plane that needed Mission 2.
		Assert.Contains("pid0score\t5000\n", h.PrefsText);
		Assert.Contains("pid0missions\t0:2;1:1\n", h.PrefsText);
		Before(h, "MISSION COMPLETED", "scene: MissionScreen", "mesh badge1 512,384", "mesh spot 275,573", "ui-text \"Interceptor\" 821,369");
		Assert.DoesNotContain(h.Lines, l => l.Contains("Mission Locked\" 275,"));
		Assert.Contains(h.Lines, l => l.StartsWith("mesh-text \"Accomplished\""));
		Before(h, "ui-text \"Interceptor\"", "scene: Mission2", "ui-text \"Enemies destroyed  2/2\"");
		Assert.DoesNotContain(h.Lines, l => l.StartsWith("error:"));

		h = Flown(h, "key F11", "wait 5.5", "screen", Proceed, "wait 3");
		Before(h, "scene: Mission2", "ui-text \"MISSION FAILED\"", "scene: MissionScreen");
		Assert.DoesNotContain(h.Lines, l => l.Contains("MISSION CLEAR") || l.Contains("Enemies destroyed"));
		Assert.Contains("pid0score\t5000\n", h.PrefsText);
		Assert.Contains("pid0missions\t0:2;1:1\n", h.PrefsText);
	}

	[Fact]
	public void The_last_mission_won_the_first_time_plays_the_ending_then_the_debrief_and_only_once()
	{
		// The ending's three pictures, 4 s each from about 8 s after the win, then its words.
		Host h = Flown(Profile(3, "0:0;1:0;2:0"), "key T", "wait 10", "screen", "wait 4", "screen", "wait 4", "screen", "wait 12", "screen",
			Proceed, "wait 8", "screen", Proceed, "wait 3", "screen");
		Before(h, "audio: play music_ending", "mesh ending1 512,384", "mesh ending2 512,384", "mesh ending3 512,384",
			"ui-text \" \\n\\n           The war is over.\\n\\n           The squadron flies home.\" 82,77",
			"ui-text \"[ Touch to Proceed ]\" 870,760", "ui-text \"GAME COMPLETED\" 512,609", "scene: MissionScreen");
		Assert.Contains("pid0finished\t1\n", h.PrefsText);
		// Every mission open on the map.
		Assert.Equal(4, h.Lines.Count(l => l.StartsWith("mesh free ")));

		h = Flown(h, "key T", "wait 16", "screen");
		Before(h, "scene: Mission4", "ui-text \"GAME COMPLETED\"");
		Assert.DoesNotContain(h.Lines, l => l.Contains("music_ending") || l.Contains("The war is over."));
	}
}
