// Stand-in for Unity's Bounds: an axis-aligned box given by its centre and size.
namespace UnityEngine
{
	public struct Bounds
	{
		Vector3 centerField, extentsField;

		public Bounds(Vector3 center, Vector3 size)
		{
			centerField = center;
			extentsField = size * 0.5f;
		}

		public Vector3 center { get { return centerField; } set { centerField = value; } }
		public Vector3 size { get { return extentsField * 2f; } set { extentsField = value * 0.5f; } }
		public Vector3 extents { get { return extentsField; } set { extentsField = value; } }
	}
}
