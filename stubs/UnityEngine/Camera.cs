// Stand-in for Unity's Camera: a perspective or orthographic projection (screen origin bottom-left,
// z = distance along forward), Camera.main, OnBecameVisible/OnBecameInvisible for what Camera.main
// sees, and what each camera draws.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;     // vertical, in degrees
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public bool orthographic;
		public float orthographicSize = 5f;  // half the view's height, in world units
		public int cullingMask = -1;         // the layers it draws

		// The part of the screen drawn to, as fractions of the screen (0..1).
		Rect viewport = new Rect(0f, 0f, 1f, 1f);

		[Obsolete("use Camera.fieldOfView instead.")]
		public float fov
		{
			get { return fieldOfView; }
			set { fieldOfView = value; }
		}

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Runtime.SceneObjects())
				{
					if (go.destroyed || !go.CompareTag("MainCamera") || !go.activeInHierarchy) continue;
					foreach (Component c in go.components)
					{
						Camera cam = c as Camera;
						if (!ReferenceEquals(cam, null) && !cam.destroyed && cam.enabled) return cam;
					}
				}
				return null;
			}
		}

		// In screen pixels; follows the screen's size (the whole screen unless set).
		public Rect pixelRect
		{
			get { return new Rect(viewport.x * Screen.width, viewport.y * Screen.height, viewport.width * Screen.width, viewport.height * Screen.height); }
			set
			{
				float w = Screen.width, h = Screen.height;
				viewport = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
			}
		}

		float Aspect
		{
			get
			{
				Rect r = pixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
		}

		float TanHalfFov { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		// x, y in 0..1 across the camera's rect, z the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			float z = local.z;
			float depthForDivide = Math.Abs(z) < 1e-6f ? (z < 0f ? -1e-6f : 1e-6f) : z;
			float half = orthographic ? orthographicSize : depthForDivide * TanHalfFov;
			float nx = local.x / (half * Aspect);
			float ny = local.y / half;
			return new Vector3(nx * 0.5f + 0.5f, ny * 0.5f + 0.5f, z);
		}

		// Pixels from the screen's bottom-left, z the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		// The world point at viewport (x, y) and z in front of the camera.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float z = position.z;
			float half = orthographic ? orthographicSize : z * TanHalfFov;
			Vector3 local = new Vector3((position.x * 2f - 1f) * half * Aspect, (position.y * 2f - 1f) * half, z);
			Transform t = transform;
			return t.position + t.rotation * local;
		}

		// The ray from the near plane through a screen point (pixels from the bottom-left).
		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect r = pixelRect;
			float vx = r.width != 0f ? (position.x - r.x) / r.width : 0.5f;
			float vy = r.height != 0f ? (position.y - r.y) / r.height : 0.5f;
			Vector3 near = ViewportToWorldPoint(new Vector3(vx, vy, nearClipPlane));
			return new Ray(near, near - transform.position);
		}

		// Visibility

		static readonly HashSet<GameObject> visible = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);

		// Once a frame: an active object with an enabled Renderer is visible when its position
		// projects inside Camera.main's view in front of it. Changes send OnBecameVisible or
		// OnBecameInvisible; objects start invisible.
		internal static void UpdateVisibility()
		{
			Camera cam = main;
			HashSet<GameObject> now = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
			List<GameObject> became = new List<GameObject>();
			foreach (GameObject go in Runtime.SceneObjects())
			{
				if (go.destroyed || !go.activeInHierarchy || !HasEnabledRenderer(go)) continue;
				if (ReferenceEquals(cam, null) || !cam.Sees(go.transform.position)) continue;
				now.Add(go);
				if (!visible.Contains(go)) became.Add(go);
			}
			List<GameObject> gone = new List<GameObject>();
			foreach (GameObject go in visible)
				if (!now.Contains(go)) gone.Add(go);
			visible.Clear();
			visible.UnionWith(now);
			foreach (GameObject go in gone)
				if (!go.destroyed && go.activeInHierarchy) Messages.Send(go, "OnBecameInvisible", null);
			foreach (GameObject go in became)
				if (!go.destroyed) Messages.Send(go, "OnBecameVisible", null);
		}

		// What each enabled camera draws, in depth order, for the screen print, behind what the UI
		// layers and the GUI draw over it: each active object with an enabled Renderer on a layer of
		// the camera's cullingMask whose position lies in the camera's view, at the point it projects
		// to (GUI pixels from the top-left): a TextMesh's text, else the renderer's texture (its
		// material's name without one).
		internal static void Draw()
		{
			List<string> lines = new List<string>();
			foreach (Camera cam in FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).OrderBy(c => c.depth))
				foreach (GameObject go in Runtime.SceneObjects())
				{
					if (!go.activeInHierarchy || !HasEnabledRenderer(go) || (cam.cullingMask & 1 << go.layer) == 0) continue;
					if (!cam.Sees(go.transform.position)) continue;
					Vector3 p = cam.WorldToScreenPoint(go.transform.position);
					string at = (int)Math.Round(p.x) + "," + (int)Math.Round(Screen.height - p.y);
					TextMesh text = go.GetComponent<TextMesh>();
					Material m = go.GetComponent<Renderer>().material;
					if (!ReferenceEquals(text, null)) lines.Add("mesh-text " + GUI.Quote(text.text) + " " + at);
					else if (!ReferenceEquals(m, null))
						lines.Add("mesh " + (ReferenceEquals(m.mainTexture, null) ? m.name : m.mainTexture.name) + " " + at);
				}
			EngineHost.drawn.InsertRange(0, lines);
		}

		// The position lies in the camera's view, in front of it.
		bool Sees(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return !(v.z <= 0f || v.x < 0f || v.x > 1f || v.y < 0f || v.y > 1f);
		}

		static bool HasEnabledRenderer(GameObject go)
		{
			foreach (Component c in go.components)
			{
				Renderer r = c as Renderer;
				if (!ReferenceEquals(r, null) && !r.destroyed && r.enabled) return true;
			}
			return false;
		}
	}
}
