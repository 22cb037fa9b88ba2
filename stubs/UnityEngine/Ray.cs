// Stand-in for Unity's Ray: an origin and a unit direction.
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 originField, directionField;

		public Ray(Vector3 origin, Vector3 direction)
		{
			originField = origin;
			directionField = direction.normalized;
		}

		public Vector3 origin { get { return originField; } set { originField = value; } }
		public Vector3 direction { get { return directionField; } set { directionField = value.normalized; } }
	}
}
