// Stand-in for Unity's LayerMask: a bit mask of layers (layer L is bit 1 << L), interchangeable
// with int, and the layer names of this game's project settings.
namespace UnityEngine
{
	public struct LayerMask
	{
		int mask;

		// Layer number -> name; unnamed layers are "".
		static readonly string[] names = MakeNames();

		static string[] MakeNames()
		{
			string[] n = new string[32];
			for (int i = 0; i < 32; i++) n[i] = "";
			n[0] = "Default";
			n[1] = "TransparentFX";
			n[2] = "Ignore Raycast";
			n[4] = "Water";
			n[5] = "UI";
			n[8] = "UI Layer";
			return n;
		}

		public int value { get { return mask; } set { mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.mask; }

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask m;
			m.mask = intVal;
			return m;
		}

		// -1 for a name no layer has.
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			for (int i = 0; i < names.Length; i++)
				if (names[i] == layerName) return i;
			return -1;
		}

		public static string LayerToName(int layer)
		{
			if (layer < 0 || layer >= names.Length) return "";
			return names[layer];
		}
	}
}
