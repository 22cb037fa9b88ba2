// Stand-in for Unity's rendering types as plain data: nothing is drawn in 3D, textures are
// named blank placeholders, particles and lights only keep their settings.

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
		public FilterMode filterMode { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, DXT1 = 10, DXT5 = 12 }
	public enum CubemapFace { PositiveX, NegativeX, PositiveY, NegativeY, PositiveZ, NegativeZ }

	public class Cubemap : Texture
	{
		/// <summary>
		/// The format and mipmap arguments are ignored and only the size is kept, whereas a Unity
		/// cubemap keeps the format it was given.
		/// </summary>
		public Cubemap(int size, TextureFormat format, bool mipmap)
		{
			width = size;
			height = size;
		}

		/// <summary>
		/// Both do nothing here, so no pixels are ever stored; in Unity, SetPixel writes the texel
		/// and Apply uploads the changes.
		/// </summary>
		public void SetPixel(CubemapFace face, int x, int y, Color color) { }
		public void Apply() { }
	}

	public class Material : Object
	{
		public Color color { get; set; }
		public Texture mainTexture { get; set; }
		/// <summary>
		/// Offsets and scales are discarded, unlike Unity, which stores them on the named texture
		/// property.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { }
		public void SetTextureScale(string propertyName, Vector2 scale) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; }
		public void RecalculateNormals() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public void Emit() { }
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
	}

	public class GUIText : GUIElement
	{
		public string text { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class OcclusionArea : Component { }

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; }
		public static Color fogColor { get; set; }
		public static Material skybox { get; set; }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
}
