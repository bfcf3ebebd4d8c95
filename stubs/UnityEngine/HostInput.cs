// Host side of the engine stand-in: input the host injects (clicks, typing, keys).
using UnityEngine;

namespace EngineHost
{
	public static class HostInput
	{
		// x, y in GUI coordinates (top-left origin). Next free frame: the mouse moves there and Mouse0 goes down; the frame after, it goes up.
		public static void Click(float x, float y)
		{
			int f = Input.FreeFrame(KeyCode.Mouse0);
			Input.At(f, KeyCode.Mouse0, delegate { Input.Move(x, y); Input.Press(KeyCode.Mouse0); });
			Input.At(f + 1, KeyCode.Mouse0, delegate { Input.Release(KeyCode.Mouse0); });
		}

		// Next frame: the keyboard-focused text field or area takes the characters.
		public static void Type(string text)
		{
			Input.At(0, KeyCode.None, delegate { Input.Type(text); });
		}

		// Down for one frame, up the next.
		public static void PressKey(KeyCode key)
		{
			int f = Input.FreeFrame(key);
			Input.At(f, key, delegate { Input.Press(key); });
			Input.At(f + 1, key, delegate { Input.Release(key); });
		}

		public static void HoldKey(KeyCode key)
		{
			Input.At(Input.FreeFrame(key), key, delegate { Input.Press(key); });
		}

		public static void ReleaseKey(KeyCode key)
		{
			Input.At(Input.FreeFrame(key), key, delegate { Input.Release(key); });
		}

		public static void Reset()
		{
			Input.Reset();
		}
	}
}
