// Stand-in for Unity's Input, set by the host each frame: keys, virtual buttons and axes, one
// pointer that is both mouse button 0 and touch 0, and the accelerometer. Screen coordinates have
// their origin at the bottom-left, as in Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static readonly HashSet<string> buttonsHeld = new HashSet<string>(), buttonsDown = new HashSet<string>(), buttonsUp = new HashSet<string>();
		static readonly List<KeyValuePair<object, bool>> pending = new List<KeyValuePair<object, bool>>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		enum PointerEvent { None, Press, Move, Release }
		static PointerEvent pointerEvent;
		static Vector2 pointerTarget;        // GUI pixels, top-left origin
		static bool pointerHeld;
		static Vector2 pointerGui, pointerDelta;
		static TouchPhase phase;
		static bool touchThisFrame, mouseDown, mouseUp;

		static Vector3 accelerationField = new Vector3(0f, -1f, 0f);
		public static Vector3 acceleration { get { return accelerationField; } internal set { accelerationField = value; } }

		internal static void QueueKey(KeyCode key, bool down) { pending.Add(new KeyValuePair<object, bool>(key, down)); }
		internal static void QueueButton(string name, bool down) { pending.Add(new KeyValuePair<object, bool>(name, down)); }
		internal static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void QueuePointer(int kind, Vector2 guiPosition)
		{
			pointerEvent = (PointerEvent)kind;
			pointerTarget = guiPosition;
		}

		// Where the pointer is, in GUI pixels from the top-left.
		internal static Vector2 GuiPointer { get { return pointerGui; } }
		internal static bool PointerHeld { get { return pointerHeld; } }
		internal static bool PressedThisFrame { get { return mouseDown; } }
		internal static bool ReleasedThisFrame { get { return mouseUp; } }

		internal static void BeginFrame()
		{
			foreach (KeyValuePair<object, bool> e in pending)
			{
				if (e.Key is KeyCode)
				{
					KeyCode k = (KeyCode)e.Key;
					if (e.Value) { if (keysHeld.Add(k)) keysDown.Add(k); }
					else if (keysHeld.Remove(k)) keysUp.Add(k);
				}
				else
				{
					string b = (string)e.Key;
					if (e.Value) { if (buttonsHeld.Add(b)) buttonsDown.Add(b); }
					else if (buttonsHeld.Remove(b)) buttonsUp.Add(b);
				}
			}
			pending.Clear();

			pointerDelta = Vector2.zero;
			touchThisFrame = pointerHeld;
			phase = TouchPhase.Stationary;
			switch (pointerEvent)
			{
				case PointerEvent.Press:
					pointerHeld = true;
					touchThisFrame = true;
					pointerGui = pointerTarget;
					phase = TouchPhase.Began;
					mouseDown = true;
					break;
				case PointerEvent.Move:
					if (!pointerHeld) break;
					pointerDelta = new Vector2(pointerTarget.x - pointerGui.x, pointerGui.y - pointerTarget.y);
					pointerGui = pointerTarget;
					phase = TouchPhase.Moved;
					break;
				case PointerEvent.Release:
					if (!pointerHeld) break;
					pointerHeld = false;
					phase = TouchPhase.Ended;
					mouseUp = true;
					break;
			}
			pointerEvent = PointerEvent.None;
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			keysUp.Clear();
			buttonsDown.Clear();
			buttonsUp.Clear();
			mouseDown = mouseUp = false;
			touchThisFrame = false;
		}

		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		/// <summary>
		/// Here a button name the input settings do not define just reads as not pressed, while
		/// Unity throws an ArgumentException.
		/// </summary>
		public static bool GetButton(string buttonName) { return buttonsHeld.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return buttonsUp.Contains(buttonName); }

		/// <summary>
		/// An axis that was never set reads 0 in this stub, while Unity throws an ArgumentException
		/// for an axis the input settings do not define.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		/// <summary>
		/// Only button 0 is modeled, so buttons 1 and 2 always read false here, unlike Unity, which
		/// reports the right and middle mouse buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && pointerHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		public static Vector3 mousePosition
		{
			get { return new Vector3(pointerGui.x, Screen.height - pointerGui.y, 0f); }
		}

		public static int touchCount { get { return touchThisFrame ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			if (index != 0 || !touchThisFrame) throw new System.ArgumentException("Index out of bounds.");
			return CurrentTouch();
		}

		public static Touch[] touches
		{
			get { return touchThisFrame ? new Touch[] { CurrentTouch() } : new Touch[0]; }
		}

		static Touch CurrentTouch()
		{
			Touch t = new Touch();
			t.fingerIdField = 0;
			t.positionField = new Vector2(pointerGui.x, Screen.height - pointerGui.y);
			t.deltaPositionField = pointerDelta;
			t.phaseField = phase;
			// The tap count here is always 1, while Unity counts repeated quick taps.
			t.tapCountField = 1;
			return t;
		}
	}

	public struct Touch
	{
		internal int fingerIdField, tapCountField;
		internal Vector2 positionField, deltaPositionField;
		internal TouchPhase phaseField;

		public int fingerId { get { return fingerIdField; } }
		public Vector2 position { get { return positionField; } }
		public Vector2 deltaPosition { get { return deltaPositionField; } }
		public TouchPhase phase { get { return phaseField; } }
		public int tapCount { get { return tapCountField; } }
		/// <summary>
		/// This gives the frame's delta time, not the time since this touch last changed as in
		/// Unity.
		/// </summary>
		public float deltaTime { get { return Time.deltaTime; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Comma = 44, Minus = 45, Period = 46,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadEnter = 271,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl,
		Mouse0 = 323, Mouse1, Mouse2
	}
}
