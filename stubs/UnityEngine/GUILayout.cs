// Stand-in for Unity's GUILayout: controls stacked down (or across, in a horizontal group) from
// the top-left of the screen or window, sized from their options or their text, drawn through GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal enum Kind { Width, Height, MinWidth, MinHeight }
		internal readonly Kind kind;
		internal readonly float value;
		internal GUILayoutOption(Kind kind, float value) { this.kind = kind; this.value = value; }
	}

	public static class GUILayout
	{
		const float Spacing = 4f, LineHeight = 22f;

		class Group
		{
			public bool horizontal;
			public float x, y, cursorX, cursorY, width, height;
		}

		static readonly List<Group> stack = new List<Group>();
		static readonly List<List<Group>> saved = new List<List<Group>>();

		internal static void Reset()
		{
			stack.Clear();
			saved.Clear();
		}

		internal static void BeginWindow(float width)
		{
			saved.Add(new List<Group>(stack));
			stack.Clear();
			Group g = new Group();
			g.x = g.cursorX = 8f;
			g.y = g.cursorY = 22f;
			stack.Add(g);
		}

		internal static void EndWindow()
		{
			stack.Clear();
			stack.AddRange(saved[saved.Count - 1]);
			saved.RemoveAt(saved.Count - 1);
		}

		static Group Current
		{
			get
			{
				if (stack.Count == 0) stack.Add(new Group());
				return stack[stack.Count - 1];
			}
		}

		static float Option(GUILayoutOption[] options, GUILayoutOption.Kind kind, float fallback)
		{
			if (options != null)
				foreach (GUILayoutOption o in options)
					if (o.kind == kind) return o.value;
			return fallback;
		}

		static Rect Next(GUILayoutOption[] options, float naturalWidth, float naturalHeight)
		{
			float w = Option(options, GUILayoutOption.Kind.Width, Math.Max(naturalWidth, Option(options, GUILayoutOption.Kind.MinWidth, 0f)));
			float h = Option(options, GUILayoutOption.Kind.Height, Math.Max(naturalHeight, Option(options, GUILayoutOption.Kind.MinHeight, 0f)));
			return Place(w, h);
		}

		static Rect Place(float w, float h)
		{
			Group g = Current;
			Rect r = new Rect(g.cursorX, g.cursorY, w, h);
			if (g.horizontal) g.cursorX += w + Spacing;
			else g.cursorY += h + Spacing;
			g.width = Math.Max(g.width, r.x + w - g.x);
			g.height = Math.Max(g.height, r.y + h - g.y);
			return r;
		}

		/// <summary>
		/// Widths are a fixed guess from the character count (9 per character plus 16), not
		/// measured with the style's font as Unity does.
		/// </summary>
		static float TextWidth(string text) { return (text ?? "").Length * 9f + 16f; }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(GUILayoutOption.Kind.Width, width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(GUILayoutOption.Kind.Height, height); }
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(GUILayoutOption.Kind.MinWidth, minWidth); }
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(GUILayoutOption.Kind.MinHeight, minHeight); }

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return GUI.Button(Next(options, TextWidth(text), LineHeight), text);
		}

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return Button(text, options); }

		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUI.Label(Next(options, TextWidth(text), LineHeight), text);
		}

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { Label(text, options); }

		public static void Label(Texture image, params GUILayoutOption[] options)
		{
			GUI.Label(Next(options, 64f, 64f), image);
		}

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			return GUI.TextField(Next(options, 100f, LineHeight), text);
		}

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			return GUI.HorizontalSlider(Next(options, 100f, 16f), value, leftValue, rightValue);
		}

		public static void Space(float pixels)
		{
			if (Current.horizontal) Place(pixels, 0f);
			else Place(0f, pixels);
		}

		static void Begin(bool horizontal)
		{
			Group parent = Current;
			Group g = new Group();
			g.horizontal = horizontal;
			g.x = g.cursorX = parent.cursorX;
			g.y = g.cursorY = parent.cursorY;
			stack.Add(g);
		}

		static void End()
		{
			if (stack.Count < 2) return;
			Group g = stack[stack.Count - 1];
			stack.RemoveAt(stack.Count - 1);
			Place(g.width, g.height);
		}

		/// <summary>
		/// Layout options on groups are ignored here.
		/// </summary>
		public static void BeginHorizontal(params GUILayoutOption[] options) { Begin(true); }
		public static void EndHorizontal() { End(); }
		public static void BeginVertical(params GUILayoutOption[] options) { Begin(false); }
		public static void EndVertical() { End(); }

		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options)
		{
			return GUI.Window(id, screenRect, func, text);
		}

		/// <summary>
		/// Nothing scrolls or is clipped: the position comes back unchanged, unlike Unity, where
		/// dragging or the scrollbars give a new one.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			Begin(false);
			return scrollPosition;
		}

		public static void EndScrollView() { End(); }
	}
}
