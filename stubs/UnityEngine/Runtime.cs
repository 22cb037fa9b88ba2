// Stand-in for Unity's player loop: the scene's objects, their messages in Unity's order,
// destruction at the end of the frame and scene loading through the host's scene builders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Runtime
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static int building;          // >0 while the host builds a scene or a clone is made
		static readonly List<GameObject> builtWhileDeferred = new List<GameObject>();
		internal static string pendingLevel;
		internal static AsyncOperation pendingAsync;
		internal static int asyncFrame;

		public static IEnumerable<GameObject> SceneObjects() { return scene.FindAll(go => !go.destroyed); }

		// The stand-in's own lists remove by reference: destroyed objects all equal null, so List.Remove could take another.
		internal static void RemoveSame<T>(List<T> list, T item) where T : class
		{
			int at = list.FindIndex(x => ReferenceEquals(x, item));
			if (at >= 0) list.RemoveAt(at);
		}

		public static void Register(GameObject go)
		{
			go.inScene = true;
			scene.Add(go);
			if (building > 0) builtWhileDeferred.Add(go);
		}

		// Takes an object and its children out of the scene: it becomes an asset (a prefab).
		public static void MakeAsset(GameObject go)
		{
			go.inScene = false;
			RemoveSame(scene, go);
			RemoveSame(builtWhileDeferred, go);
			foreach (Transform child in go.transform.children) MakeAsset(child.gameObject);
		}

		public static void BeginDeferred() { building++; }

		// Ends a scene build or a clone: Awake and OnEnable for what was made, in order.
		public static void EndDeferred()
		{
			if (--building > 0) return;
			GameObject[] made = builtWhileDeferred.ToArray();
			builtWhileDeferred.Clear();
			foreach (GameObject go in made)
				if (go.inScene && !go.destroyed && go.activeInHierarchy) Wake(go, false);
		}

		// Awake and OnEnable for the scripts of one object, and of its active children when asked.
		static void Wake(GameObject go, bool children)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (ReferenceEquals(mb, null) || mb.destroyed) continue;
				if (!go.activeInHierarchy) return;
				if (!mb.awoken)
				{
					mb.awoken = true;
					Messages.Engine(mb, "Awake", null);
				}
				if (mb.enabled && !mb.enableSent && go.activeInHierarchy)
				{
					mb.enableSent = true;
					mb.liveFromFrame = LiveFrom();
					Messages.Engine(mb, "OnEnable", null);
				}
			}
			if (children)
				foreach (Transform child in go.transform.children.ToArray())
					if (child.gameObject.activeSelf) Wake(child.gameObject, true);
		}

		public static void ComponentAdded(Component c)
		{
			GameObject go = c.gameObject;
			if (!go.inScene || building > 0 || !go.activeInHierarchy) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (ReferenceEquals(mb, null)) return;
			mb.awoken = true;
			Messages.Engine(mb, "Awake", null);
			if (mb.enabled && go.activeInHierarchy && !mb.destroyed)
			{
				mb.enableSent = true;
				Messages.Engine(mb, "OnEnable", null);
			}
		}

		public static void Activated(GameObject go)
		{
			if (building > 0) return;
			Wake(go, true);
		}

		public static void Deactivated(GameObject go)
		{
			foreach (GameObject g in Hierarchy(go))
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (ReferenceEquals(mb, null)) continue;
					Scheduler.OwnerGone(mb);
					if (mb.enableSent)
					{
						mb.enableSent = false;
						Messages.Engine(mb, "OnDisable", null);
					}
				}
		}

		public static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (ReferenceEquals(mb, null) || !b.gameObject.inScene || building > 0) return;
			if (b.enabled && mb.awoken && !mb.enableSent && b.gameObject.activeInHierarchy)
			{
				mb.enableSent = true;
				mb.liveFromFrame = LiveFrom();
				Messages.Engine(mb, "OnEnable", null);
			}
			else if (!b.enabled && mb.enableSent)
			{
				mb.enableSent = false;
				Messages.Engine(mb, "OnDisable", null);
			}
		}

		internal static bool inFrame;

		// A script enabled during a frame gets its first Start/Update/OnGUI the frame after.
		static int LiveFrom() { return inFrame ? Time.frameCount + 1 : 0; }

		static List<GameObject> Hierarchy(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			list.Add(go);
			for (int i = 0; i < list.Count; i++)
				foreach (Transform child in list[i].transform.children) list.Add(child.gameObject);
			return list;
		}

		// Destruction

		public static void ScheduleDestroy(Object obj, float t)
		{
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void ProcessDestroys()
		{
			// Taken out of the list by time, not by equality: destroyed objects all equal null.
			Predicate<KeyValuePair<Object, float>> due = e => e.Value <= Time.time + 1e-5f;
			List<KeyValuePair<Object, float>> now = pendingDestroy.FindAll(due);
			pendingDestroy.RemoveAll(due);
			foreach (KeyValuePair<Object, float> entry in now)
				if (!entry.Key.destroyed) DestroyNow(entry.Key);
		}

		public static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (!ReferenceEquals(go, null))
			{
				List<GameObject> all = Hierarchy(go);
				if (go.inScene && go.activeInHierarchy) Deactivated(go);
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray()) DestroyComponent(c);
				go.transform.DetachFromParent();
				foreach (GameObject g in all)
				{
					g.destroyed = true;
					RemoveSame(scene, g);
				}
				return;
			}
			Component comp = obj as Component;
			if (!ReferenceEquals(comp, null))
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (!ReferenceEquals(mb, null) && mb.enableSent)
				{
					mb.enableSent = false;
					Messages.Engine(mb, "OnDisable", null);
				}
				DestroyComponent(comp);
				RemoveSame(comp.gameObject.components, comp);
				return;
			}
			// Any other object, such as a texture or a material, is only flagged as destroyed;
			// Unity also releases its data.
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (!ReferenceEquals(mb, null))
			{
				Scheduler.OwnerGone(mb);
				if (mb.awoken && c.gameObject.inScene) Messages.Engine(mb, "OnDestroy", null);
			}
			c.destroyed = true;
		}

		// Scene loading

		public static void RequestLoad(string level)
		{
			pendingLevel = level;
		}

		public static void LoadNow(string level)
		{
			pendingLevel = null;
			Action build;
			if (!EngineHost.scenes.TryGetValue(level, out build))
			{
				Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in scene.ToArray())
				if (ReferenceEquals(go.transform.parent, null) && !go.keepOnLoad && !go.destroyed) DestroyNow(go);
			pendingDestroy.RemoveAll(e => e.Key.destroyed);
			Application.loadedLevelName = level;
			Application.loadedLevel = EngineHost.sceneOrder.IndexOf(level);
			EngineHost.Print("scene: " + level);
			BeginDeferred();
			try
			{
				build();
			}
			finally
			{
				EndDeferred();
			}
			if (pendingAsync != null)
			{
				pendingAsync.done = true;
				pendingAsync = null;
			}
		}

		// One frame in Unity's order.
		public static void Frame()
		{
			EngineHost.drawn.Clear();
			inFrame = true;
			Time.BeginFrame();
			Input.BeginFrame();

			ForEachScript(mb =>
			{
				if (!mb.started)
				{
					mb.started = true;
					Messages.Engine(mb, "Start", null);
				}
			}, false);
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f && Time.timeScale > 0)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.inFixed = true;
				ForEachScript(mb => Messages.Engine(mb, "FixedUpdate", null), true);
				Physics.Simulate(Time.fixedDeltaTime);
				Scheduler.Resume(Coroutine.Wait.Fixed);
				Time.inFixed = false;
			}

			ForEachScript(mb => Messages.Engine(mb, "Update", null), true);
			Scheduler.RunInvokes();
			Scheduler.Resume(Coroutine.Wait.Frame);
			Animation.Tick();
			Camera.UpdateVisibility();
			ForEachScript(mb => Messages.Engine(mb, "LateUpdate", null), true);
			// As in Unity, what was destroyed during the update goes before the frame is drawn.
			ProcessDestroys();
			Camera.Draw();

			GUI.RunFrame();

			Scheduler.Resume(Coroutine.Wait.EndOfFrame);
			ProcessDestroys();
			Input.EndFrame();
			inFrame = false;
			// An async load waits until a frame after asyncFrame and then builds the whole scene
			// at once, whereas Unity loads it in the background over several frames.
			if (pendingLevel != null && (pendingAsync == null || Time.frameCount > asyncFrame)) LoadNow(pendingLevel);
		}

		// Calls fn on each live script, enabled on an active object.
		public static void ForEachScript(Action<MonoBehaviour> fn, bool startedOnly)
		{
			foreach (GameObject go in scene.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (ReferenceEquals(mb, null) || mb.destroyed || !mb.enabled || !mb.awoken || mb.liveFromFrame > Time.frameCount) continue;
					if (startedOnly && !mb.started) continue;
					if (!go.activeInHierarchy) break;
					fn(mb);
				}
			}
		}

		public static IEnumerable<MonoBehaviour> LiveScripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			ForEachScript(list.Add, false);
			return list;
		}

		public static void ReportException(Exception e)
		{
			// Only the exception's type, its message and the first line of its stack trace are
			// printed, where Unity's console keeps the whole trace.
			EngineHost.Print("error: " + e.GetType().Name + ": " + e.Message + " " + FirstFrame(e));
		}

		static string FirstFrame(Exception e)
		{
			string trace = e.StackTrace ?? "";
			string line = trace.Split('\n')[0].Trim();
			return "(" + line + ")";
		}
	}
}
