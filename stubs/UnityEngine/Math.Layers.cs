// Stand-in of the Unity engine: LayerMask with the layer name table, and the Resolution struct. Only what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial struct LayerMask
	{
		int m_Mask;

		// The engine's built-in layers; any other name gets the next free user layer (8..31) the first time it is asked for.
		static readonly List<string> s_Names = new List<string> {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", ""
		};

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		public static int NameToLayer(string layerName) {
			if (string.IsNullOrEmpty(layerName)) return -1;
			int i = s_Names.IndexOf(layerName);
			if (i >= 0) return i;
			if (s_Names.Count >= 32) return -1;
			s_Names.Add(layerName);
			return s_Names.Count - 1;
		}
	}

	public partial struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}
}
