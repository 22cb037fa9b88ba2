// Stand-in for Unity's immediate-mode GUI: one OnGUI pass a frame (Event.current is Repaint),
// buttons that answer a press released inside them, sliders that follow a press, text fields
// that take typed text, groups, windows and GUILayout stacking. Each drawing call is recorded
// for the host's screen print, in GUI pixels from the top-left.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8 }

	public class Event
	{
		static Event currentField = new Event();
		public static Event current { get { return currentField; } set { currentField = value; } }
		public EventType type { get; set; }
		public Vector2 mousePosition { get { return Input.GuiPointer; } }
		/// <summary>
		/// There is one OnGUI pass a frame and Event.current stays Repaint, so scripts never see
		/// the Layout, MouseDown, MouseUp or KeyDown events that Unity sends through OnGUI; clicks
		/// come from Input instead.
		/// </summary>
		public Event() { type = EventType.Repaint; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.white;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public int fontSize { get; set; }
		public bool wordWrap { get; set; }

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = other.normal;
			hover = other.hover;
			active = other.active;
			fontSize = other.fontSize;
			wordWrap = other.wordWrap;
		}

		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle box = new GUIStyle();
		public GUIStyle textField = new GUIStyle();
		public GUIStyle horizontalSlider = new GUIStyle();
		public GUIStyle horizontalSliderThumb = new GUIStyle();
		public GUIStyle window = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];

		/// <summary>
		/// Only customStyles are searched, so a built-in name such as "button" or "label" is not
		/// found and gives a new blank style, whereas Unity's lookup also covers the skin's
		/// built-in styles.
		/// </summary>
		public GUIStyle GetStyle(string styleName)
		{
			foreach (GUIStyle s in customStyles)
				if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
			return new GUIStyle();
		}
	}

	public class GUIContent
	{
		public string text { get; set; }
		public Texture image { get; set; }
		public GUIContent() { text = ""; }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; text = ""; }
	}

	public static class GUIUtility
	{
		// Rotation only turns what is drawn about its pivot; the printed rects stay unrotated.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		static readonly GUISkin defaultSkin = new GUISkin();
		static MonoBehaviour owner;
		static int controlCount, drawOrder;
		static readonly Dictionary<MonoBehaviour, int> depths = new Dictionary<MonoBehaviour, int>(ReferenceEqualityComparer.Instance);
		static readonly List<Vector2> groups = new List<Vector2>();
		static string hotControl, focusedControl, focusedName, nextName, firstTextField;
		static readonly Dictionary<string, string> controlNames = new Dictionary<string, string>();
		static string typed;

		class Candidate { public string id; public int depth, order; public bool text; }
		static readonly List<Candidate> candidates = new List<Candidate>();

		public static Color color = Color.white;
		public static int depth { get; set; }
		public static bool enabled = true;
		static GUISkin skinField;
		public static GUISkin skin
		{
			get { return skinField; }
			set { skinField = ReferenceEquals(value, null) ? defaultSkin : value; }
		}

		internal static void QueueTyped(string text) { typed = (typed ?? "") + text; }

		internal static void RunFrame()
		{
			candidates.Clear();
			drawOrder = 0;
			firstTextField = null;
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (MonoBehaviour mb in Runtime.LiveScripts())
				if (mb.started && Messages.Has(mb, "OnGUI")) scripts.Add(mb);
			// Higher depth draws first, so lower depth ends up on top; ties keep scene order.
			List<MonoBehaviour> ordered = new List<MonoBehaviour>(scripts);
			ordered.Sort((a, b) =>
			{
				int c = DepthOf(b).CompareTo(DepthOf(a));
				return c != 0 ? c : scripts.IndexOf(a).CompareTo(scripts.IndexOf(b));
			});
			foreach (MonoBehaviour mb in ordered)
			{
				if (mb.destroyed || !mb.isActiveAndEnabled) continue;
				owner = mb;
				controlCount = 0;
				depth = 0;
				color = Color.white;
				enabled = true;
				skin = defaultSkin;
				groups.Clear();
				GUILayout.Reset();
				Event.current.type = EventType.Repaint;
				Messages.Engine(mb, "OnGUI", null);
				depths[mb] = depth;
			}
			owner = null;
			if (Input.PressedThisFrame && candidates.Count > 0)
			{
				Candidate top = candidates[0];
				foreach (Candidate c in candidates)
					if (c.depth < top.depth || c.depth == top.depth && c.order > top.order) top = c;
				hotControl = top.id;
				if (top.text) Focus(top.id);
			}
			if (Input.ReleasedThisFrame || !Input.PointerHeld) hotControl = null;
		}

		static int DepthOf(MonoBehaviour mb)
		{
			int d;
			return depths.TryGetValue(mb, out d) ? d : 0;
		}

		static string NextId()
		{
			string id = (owner == null ? "none" : RuntimeHelpers.GetHashCode(owner).ToString()) + ":" + (controlCount++);
			if (nextName != null)
			{
				controlNames[nextName] = id;
				nextName = null;
			}
			return id;
		}

		internal static Rect ToScreen(Rect r)
		{
			Vector2 o = groups.Count > 0 ? groups[groups.Count - 1] : Vector2.zero;
			return new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
		}

		internal static string Format(Rect r)
		{
			return Round(r.x) + "," + Round(r.y) + " " + Round(r.width) + "x" + Round(r.height);
		}

		static string Round(float v) { return ((int)Math.Round(v)).ToString(CultureInfo.InvariantCulture); }

		internal static string Quote(string text) { return "\"" + (text ?? "").Replace("\n", "\\n") + "\""; }

		static string TextureName(Texture t) { return ReferenceEquals(t, null) ? "none" : t.name; }

		static void Record(string kind, string label, Rect screenRect)
		{
			drawOrder++;
			if (color.a <= 0f) return;
			EngineHost.Draw(kind + " " + label + " " + Format(screenRect));
		}

		// True once, on the frame a press that began on this control ends inside it.
		static bool Press(string id, Rect screen, bool text)
		{
			Vector2 p = Input.GuiPointer;
			bool inside = screen.Contains(p);
			if (Input.PressedThisFrame && inside && enabled)
			{
				Candidate c = new Candidate();
				c.id = id;
				c.depth = depth;
				c.order = drawOrder;
				c.text = text;
				candidates.Add(c);
			}
			if (Input.ReleasedThisFrame && hotControl == id && inside)
			{
				hotControl = null;
				return true;
			}
			return false;
		}

		static bool ButtonAt(Rect position, string label)
		{
			string id = NextId();
			Rect screen = ToScreen(position);
			Record("gui-button", label, screen);
			return Press(id, screen, false);
		}

		public static bool Button(Rect position, string text) { return ButtonAt(position, Quote(text)); }
		/// <summary>
		/// The style argument is ignored here and in the other style overloads; Unity draws the
		/// control with that style.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) { return ButtonAt(position, Quote(text)); }
		public static bool Button(Rect position, Texture image) { return ButtonAt(position, TextureName(image)); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return ButtonAt(position, TextureName(image)); }
		public static bool Button(Rect position, GUIContent content) { return ButtonAt(position, Content(content)); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return ButtonAt(position, Content(content)); }

		static string Content(GUIContent c)
		{
			return !ReferenceEquals(c.image, null) && string.IsNullOrEmpty(c.text) ? TextureName(c.image) : Quote(c.text);
		}

		public static void Label(Rect position, string text) { Record("gui-label", Quote(text), ToScreen(position)); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static void Label(Rect position, Texture image) { if (image) Record("gui-label", image.name, ToScreen(position)); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Label(position, image); }
		public static void Label(Rect position, GUIContent content) { Record("gui-label", Content(content), ToScreen(position)); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Label(position, content); }

		public static void Box(Rect position, string text) { Record("gui-box", Quote(text), ToScreen(position)); }
		public static void Box(Rect position, string text, GUIStyle style) { Box(position, text); }

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			if (!image) return;
			Record("gui-texture", image.name, ToScreen(position));
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			string id = NextId();
			Rect screen = ToScreen(position);
			// A click on the track moves the thumb there too.
			bool clicked = Press(id, screen, false);
			if ((clicked || hotControl == id && (Input.PointerHeld || Input.ReleasedThisFrame)) && screen.width > 0)
			{
				float t = Math.Max(0f, Math.Min(1f, (Input.GuiPointer.x - screen.x) / screen.width));
				value = leftValue + t * (rightValue - leftValue);
			}
			Record("gui-slider", value.ToString("0.##", CultureInfo.InvariantCulture), screen);
			return value;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			return HorizontalSlider(position, value, leftValue, rightValue);
		}

		internal static string Field(Rect position, string text, string kind, char mask)
		{
			string id = NextId();
			Rect screen = ToScreen(position);
			Press(id, screen, true);
			if (firstTextField == null) firstTextField = id;
			text = text ?? "";
			if (typed != null && (focusedControl == id || focusedControl == null && firstTextField == id))
			{
				text += typed;
				typed = null;
				Focus(id);
			}
			Record(kind, Quote(mask == '\0' ? text : new string(mask, text.Length)), screen);
			return text;
		}

		public static string TextField(Rect position, string text) { return Field(position, text, "gui-textfield", '\0'); }
		/// <summary>
		/// maxLength is ignored and typed text is never cut; Unity limits the field to that many
		/// characters.
		/// </summary>
		public static string TextField(Rect position, string text, int maxLength) { return Field(position, text, "gui-textfield", '\0'); }
		public static string PasswordField(Rect position, string password, char maskChar) { return Field(position, password, "gui-password", maskChar); }

		/// <summary>
		/// Groups only offset what is drawn inside them; nothing is clipped to the group's rect,
		/// and a press outside it can still hit a control, unlike Unity.
		/// </summary>
		public static void BeginGroup(Rect position)
		{
			Rect screen = ToScreen(position);
			groups.Add(new Vector2(screen.x, screen.y));
		}

		public static void EndGroup()
		{
			if (groups.Count > 0) groups.RemoveAt(groups.Count - 1);
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Rect screen = ToScreen(clientRect);
			Record("gui-window", Quote(text), screen);
			groups.Add(new Vector2(screen.x, screen.y));
			GUILayout.BeginWindow(clientRect.width);
			// The window function runs at once, inside this call, and the rect comes back
			// unchanged; Unity calls window functions later in the frame, and a dragged window
			// returns its moved rect.
			try { func(id); }
			finally
			{
				GUILayout.EndWindow();
				groups.RemoveAt(groups.Count - 1);
			}
			return clientRect;
		}

		public static void SetNextControlName(string name) { nextName = name; }

		public static void FocusControl(string name)
		{
			string id;
			focusedControl = name != null && controlNames.TryGetValue(name, out id) ? id : null;
			focusedName = name;
		}

		static void Focus(string id)
		{
			focusedControl = id;
			focusedName = "";
			foreach (KeyValuePair<string, string> kv in controlNames)
				if (kv.Value == id) focusedName = kv.Key;
		}

		public static string GetNameOfFocusedControl() { return focusedName ?? ""; }
	}
}
