// Stand-in for Unity's Rect: x, y, width and height, and Contains (edges: min inclusive,
// max exclusive).
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Holds a rectangle's corner and size and tests whether a point lies inside it; unlike Unity's
	/// Rect, this stub has no xMin, xMax, center, Overlaps or other members.
	/// </summary>
	public struct Rect
	{
		float xField, yField, widthField, heightField;

		public Rect(float left, float top, float width, float height)
		{
			xField = left;
			yField = top;
			widthField = width;
			heightField = height;
		}

		public Rect(Rect source) : this(source.x, source.y, source.width, source.height) { }

		public float x { get { return xField; } set { xField = value; } }
		public float y { get { return yField; } set { yField = value; } }
		public float width { get { return widthField; } set { widthField = value; } }
		public float height { get { return heightField; } set { heightField = value; } }

		public bool Contains(Vector2 point)
		{
			return point.x >= xField && point.x < xField + widthField && point.y >= yField && point.y < yField + heightField;
		}

		public bool Contains(Vector3 point)
		{
			return point.x >= xField && point.x < xField + widthField && point.y >= yField && point.y < yField + heightField;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", xField, yField, widthField, heightField);
		}
	}
}
