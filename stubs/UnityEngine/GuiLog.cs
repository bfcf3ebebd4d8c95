// Host side of the engine stand-in: the controls the GUI drew in the last Repaint pass.
using System.Collections.Generic;
using UnityEngine;

namespace EngineHost
{
	public class DrawnControl
	{
		public string Kind;
		public Rect Rect;
		public string Text;
		public bool Value;
		public float Number;
	}

	public static class GuiLog
	{
		public static List<DrawnControl> LastFrame = new List<DrawnControl>();
	}
}
