using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The wave mission scene through the host, at 1024x768: the older HUD's buttons (centres below),
// the wave controller's pause window, EnemyLabel's markers (`sprite uv:0,36` an enemy, `uv:35,36`
// a target, `uv:40,121` locked). Ahead at the start: the bunker straight ahead, a depot (ground)
// and the Wingman (air); the first wave comes at 5 s, the second at 35 s, the time is up at 40 s.
public class WaveTests
{
	const string Fire = "tap 955 555", Next = "tap 857 527", Prev = "tap 857 587", Camera = "tap 65 235", Pause = "tap 65 325",
		Quit = "tap 512 464", Resume = "tap 512 319", Yes = "tap 442 384", No = "tap 572 384";
	static readonly string[] ToMap = { "wait 5", "tap 282 614", "wait 0.3", "tap 400 180", "wait 0.3", "tap 640 423", "wait 2" };

	static Host Run(string prefs, params string[] commands)
	{
		Host h = new Host();
		if (prefs != null) File.WriteAllText(h.Prefs, prefs);
		return h.Run((prefs != null ? ToMap : new string[0]).Concat(new[] { "scene WaveMission" }).Concat(commands).ToArray());
	}

	// Each screen print of the run: 3D, then the layers and sprites, then the GUI.
	static List<List<string>> Screens(Host h)
	{
		List<List<string>> screens = new List<List<string>>();
		int last = -1;
		foreach (string l in h.Lines.SkipWhile(l => l != "scene: WaveMission"))
		{
			int rank = l.StartsWith("mesh ") ? 0 : l.StartsWith("ui-") || l.StartsWith("sprite ") ? 1 : l.StartsWith("gui-") ? 2 : -1;
			if (rank >= 0 && (last < 0 || rank < last)) screens.Add(new List<string>());
			if (rank >= 0) screens[screens.Count - 1].Add(l);
			last = rank;
		}
		return screens;
	}

	static int Count(IEnumerable<string> screen, string start) { return screen.Count(l => l.StartsWith(start)); }

	[Fact]
	public void Waves_spawn_by_missions_completed_and_the_time_up_fails_the_mission()
	{
		Host two = Run("pid0exists\t1\npid0missions\t0:2\n", "wait 4", "screen", "wait 3", "screen", "wait 32.5", "screen",
			"wait 5.5", "screen");
		List<List<string>> s = Screens(two);
		Assert.Equal(3, Count(s[0], "ui-sprite target.png"));
		Assert.Equal(4, Count(s[1], "ui-sprite target.png"));
		Assert.Contains("ui-text \"Bomber\" 170,288", s[2]);
		Assert.DoesNotContain(s[2], l => l.Contains("MISSION FAILED"));
		Assert.Contains("ui-text \"MISSION FAILED\" 512,384", s[3]);
		Assert.DoesNotContain(two.Lines, l => l.StartsWith("ui-text \"0%\""));

		// One wave only without a completed mission; the pause holds the count down.
		Host one = Run(null, "key Escape", "wait 10", "key Escape", "wait 38.5", "screen", "wait 6", "screen");
		Assert.DoesNotContain(Screens(one)[0], l => l.StartsWith("ui-text \"Bomber\"") || l.Contains("MISSION FAILED"));
		Assert.Contains("ui-text \"MISSION FAILED\" 512,384", Screens(one)[1]);
	}

	[Fact]
	public void Pause_window_resumes_asks_before_quitting_and_takes_the_arrow_keys_and_return()
	{
		Host h = Run(null, "wait 1", "key Escape", "screen", Quit, "frames 1", "screen", No, "frames 1", "screen", Resume, "wait 1", "screen",
			"key Escape", "key DownArrow", "key DownArrow", "key Return", "wait 1", "screen", "key Escape", Quit, Yes);
		List<List<string>> s = Screens(h);
		Assert.Equal(new[] { "gui-window \"Game paused\" 362,234 300x300", "gui-button \"RESUME GAME\" 367,254 290x130",
			"gui-button \"QUIT\" 367,399 290x130" }, s[0].Where(l => l.StartsWith("gui-window") || l.StartsWith("gui-button")));
		Assert.DoesNotContain(s[0], l => l.StartsWith("gui-texture Pause"));
		Assert.Contains("gui-label \"Are you sure?\" 472,279 100x20", s[1]);
		Assert.Contains("gui-button \"QUIT\" 367,399 290x130", s[2]);
		Assert.True(s[3].Contains("gui-texture Pause 30,290 70x70") && s[4].Contains("gui-texture Pause 30,290 70x70"));
		Assert.DoesNotContain(s[3].Concat(s[4]), l => l.StartsWith("gui-window"));
		Assert.Equal("scene: TitleScreen", h.Lines.Last(l => l.StartsWith("scene: ")));

		// Return on QUIT quits without asking.
		Host keys = Run(null, "key Escape", "key DownArrow", "key Return", "wait 1");
		Assert.Equal("scene: TitleScreen", keys.Lines.Last(l => l.StartsWith("scene: ")));
		Assert.DoesNotContain(keys.Lines, l => l.Contains("Are you sure?"));
	}

	[Fact]
	public void Old_hud_fires_switches_weapons_and_cameras_and_pauses()
	{
		Host h = Run(null, "wait 1", Fire, Fire, "wait 0.5", "screen", Next, "screen", Prev, Prev, "screen", Next, Camera,
			"frames 2", "screen", Camera, "frames 2", "screen", "down 815 695", "wait 0.5", "screen", "up", Pause, "wait 1", "screen");
		List<List<string>> s = Screens(h);
		Assert.Equal(1, h.Lines.Count(l => l == "audio: play missile_launch"));
		Assert.True(h.Lines.IndexOf("audio: play missile_launch") < h.Lines.IndexOf("audio: play no_ammo"), "cooling down");
		Assert.True(s[0].Contains("gui-texture Guided_Missiles 900,500 110x110") && s[0].Contains("gui-label \"19\" 966,500 33x33"));
		Assert.True(s[1].Contains("gui-texture Multi-Missiles 900,500 110x110") && s[1].Contains("gui-label \"10\" 966,500 33x33"));
		Assert.True(s[2].Contains("gui-texture Nuclear_Missile 900,500 110x110") && s[2].Contains("gui-label \"10\" 966,500 33x33"));
		int Y(List<string> screen) { return int.Parse(screen.First(l => l.StartsWith("ui-sprite target.png 488,")).Split(' ')[2].Split(',')[1]); }
		Assert.True(Y(s[3]) > Y(s[4]) + 50, "the cockpit camera sees the bunker lower");
		Assert.Contains("gui-texture MachinegunPRESSED 760,640 110x110", s[5]);
		Assert.Contains("audio: play machinegun", h.Lines);
		Assert.Contains(s[6], l => l.StartsWith("gui-label \"Are you sure you want to leave mission?"));
		Assert.DoesNotContain(s[6], l => l.StartsWith("gui-texture Pause"));
	}

	[Fact]
	public void Enemy_labels_mark_the_enemies_lock_the_nearest_matching_and_F10_destroys_the_locked_one()
	{
		Host h = Run(null, "wait 1", "screen", Prev, "key F10", "wait 1", "screen", Next, Next, "key F10", "wait 4.5", "screen", "wait 0.7",
			"screen");
		List<List<string>> s = Screens(h);
		// The bunker, straight ahead, is the nearest.
		Assert.Equal(2, Count(s[0], "sprite uv:0,36"));
		Assert.Equal(1, Count(s[0], "sprite uv:35,36 447,"));
		Assert.Equal(1, Count(s[0], "sprite uv:40,121 447,"));
		// With the rockets F10 passes the target by.
		Assert.Equal(4, Count(s[1], "sprite"));
		Assert.DoesNotContain(s[1], l => l.StartsWith("ui-sprite TargetDestroyed"));
		// The bunker passed, the multi-missile's lock slides up to the Wingman, its primary, not to the depot.
		Assert.Contains(s[2], l => l.StartsWith("sprite uv:0,121 446,2"));
		// The bunker gone, the multi-missile locks both others.
		Assert.Equal(2, Count(s[3], "sprite uv:35,36"));
		Assert.Equal(2, Count(s[3], "sprite uv:40,121"));
		Assert.Equal(0, Count(s[3], "sprite uv:0,36"));

		// The air-to-ground missile locks the depot only.
		Host ground = Run(null, "wait 1", Next, Next, Next, "key F10", "wait 5.2", "screen");
		List<string> g = Screens(ground)[0];
		Assert.Equal(1, Count(g, "sprite uv:35,36"));
		Assert.Equal(1, Count(g, "sprite uv:0,36"));
		Assert.True(int.Parse(g.First(l => l.StartsWith("sprite uv:35,36")).Split(' ')[2].Split(',')[0]) < 400, "the depot, on the left");
	}

	[Fact]
	public void Demo_flies_plane_1_with_stocked_slots_under_its_title()
	{
		Host h = Run("pid0ammo\tGuided Missiles:3\npid0exists\t1\npid0plane\t2\n", "wait 1", "screen", Next, Next, Next, Next,
			"screen", "key F10", "wait 0.5", "screen");
		List<List<string>> s = Screens(h);
		Assert.Contains(s[0], l => l.StartsWith("gui-label \"") && l.EndsWith(" - DEMO\" 358,15 307x46"));
		Assert.Contains("gui-label \"20\" 966,500 33x33", s[0]);
		Assert.Contains("gui-label \"10\" 966,500 33x33", s[1]);
		Assert.Contains("ui-text \"83%\" 511,45", s[2]);
	}
}

[CollectionDefinition("In process", DisableParallelization = true)]
public class InProcess { }

// The scene's parts nothing in the game calls, through their public calls on the scene built in
// this process as the host builds it. The player's keys go in as the host sends them.
[Collection("In process")]
public class WaveSceneCallsTests
{
	static readonly List<string> output = new List<string>();

	static void Frames(int n) { for (int i = 0; i < n; i++) EngineHost.Frame(); }

	static void Key(KeyCode k) { EngineHost.Key(k, true); Frames(1); EngineHost.Key(k, false); Frames(1); }

	static void Load()
	{
		Scenes.Register();
		EngineHost.Output = output.Add;
		EngineHost.LoadScene("WaveMission");
		Frames(30);
		output.Clear();
	}

	static Vector3 Aim { get { return BombAimController.Instance.AimPosition; } }

	static void FlyUntil(float z) { while (Aim.z < z) Frames(1); }

	static Transform Drop(Transform bomb)
	{
		Transform plane = AirplaneMotion.Instance.transform;
		return Object.Instantiate(bomb, plane.position, plane.rotation) as Transform;
	}

	[Fact]
	public void Bombs_dropped_at_the_aim_point_explode_there_and_damage_what_is_in_their_radius()
	{
		Load();
		Key(KeyCode.Comma);
		Key(KeyCode.Comma);
		DamageReceiver bunker = GameObject.Find("Bunker").GetComponent<DamageReceiver>();
		DamageReceiver depot = GameObject.Find("Depot").GetComponent<DamageReceiver>();
		FlyUntil(1500);
		Vector3 empty = Aim;
		FreeFallBomb free = Drop(WaveScene.FreeFallBomb).GetComponent<FreeFallBomb>();
		free.StartUp(Aim, MoverController.Instance.throttle);
		FlyUntil(2200);
		Vector3 onBunker = Aim;
		Transform aimed = Drop(WaveScene.AimBomb);
		// Each explosion where it is while it lasts.
		List<Vector3> booms = new List<Vector3>();
		for (int i = 0; i < 300; i++, Frames(1))
			booms.AddRange(Object.FindObjectsOfType(typeof(ExplosionController)).Select(e => ((Component)e).transform.position));
		Assert.False(free || aimed);
		Assert.Contains(booms, p => Vector3.Distance(p, empty) < 30);
		Assert.Contains(onBunker, booms);
		Assert.Equal(0, bunker.hitPointsLeft);
		Assert.Equal(300, depot.hitPointsLeft);

		HitableObject ground = GameObject.Find("Terrain").GetComponent<HitableObject>();
		ground.Hit(onBunker);
		Assert.Equal(onBunker, GameObject.Find("HitParticle(Clone)").transform.position);

		// On ground above zero the aimed bomb explodes too.
		ground.transform.position = Vector3.up * 100;
		Frames(2);
		Transform high = Drop(WaveScene.AimBomb);
		Frames(300);
		Assert.False(high);
	}

	[Fact]
	public void Pilot_videos_play_each_events_clip_and_caption_once_and_pause_with_the_game()
	{
		Load();
		VideoPlayback video = VideoPlayback.Instance;
		string[] clips = { "pilot_incoming", "pilot_hit_light", "pilot_outside", "pilot_destroyed", "pilot_accomplished" };
		string[] captions = { "Incoming missile!", "We got hit!", "Heading away! Turn back!", "Target Destroyed!", "Mission Accomplished!!" };
		for (int i = 0; i < clips.Length; i++)
		{
			video.PlayVideo((VideoEvent)i);
			video.PlayVideo((VideoEvent)i);
			Frames(2);
			Assert.Equal(1, output.Count(l => l.StartsWith("audio: play " + clips[i])));
			Assert.Contains(EngineHost.Drawn, l => l.StartsWith("gui-label \"" + captions[i] + "\" 891,"));
			Assert.Contains(EngineHost.Drawn, l => l.StartsWith("gui-texture pilot_static 891,"));
			Frames(65);
			Assert.DoesNotContain(EngineHost.Drawn, l => l.StartsWith("gui-texture pilot_static"));
		}

		// The pause stops the clip and its window; after it the paused clip comes back, then the next
		// event plays.
		video.PlayVideo(VideoEvent.PLANE_HIT);
		Frames(2);
		Key(KeyCode.Escape);
		Assert.False(video.audio.isPlaying);
		Assert.DoesNotContain(EngineHost.Drawn, l => l.StartsWith("gui-texture pilot_static"));
		Frames(30);
		Key(KeyCode.Escape);
		video.PlayVideo(VideoEvent.INCOMING_MISSILE);
		Frames(2);
		Assert.True(video.audio.isPlaying);
		Assert.Contains(EngineHost.Drawn, l => l.StartsWith("gui-label \"We got hit!\""));
		Frames(65);
		Assert.Contains(EngineHost.Drawn, l => l.StartsWith("gui-label \"Incoming missile!\""));

		// Aborted while a queued clip plays, the queue ends without an error.
		video.AbortVideo();
		Frames(2);
		Assert.DoesNotContain(output, l => l.StartsWith("error: ArgumentOutOfRange"));
	}
}
