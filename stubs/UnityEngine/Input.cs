// Stand-in of the Unity engine: Input (keys, mouse, buttons, axes), fed frame by frame from what EngineHost.HostInput queued. Only what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static HashSet<KeyCode> up = new HashSet<KeyCode>();
		static Vector2 mouse;
		static List<Event> frameInput = new List<Event>();

		// Host input waiting for its frame: queue[0] is applied by the next BeginFrame.
		static List<List<System.Action>> queue = new List<List<System.Action>>();
		static Dictionary<KeyCode, int> lastQueued = new Dictionary<KeyCode, int>();

		// Where Mouse0 last went down, in screen GUI coordinates.
		internal static Vector2 pressPosition;

		static Dictionary<string, KeyCode[]> buttons = new Dictionary<string, KeyCode[]>
		{
			{ "Fire1", new[] { KeyCode.Mouse0, KeyCode.LeftControl } },
			{ "Fire2", new[] { KeyCode.Mouse1, KeyCode.LeftAlt } },
			{ "Jump", new[] { KeyCode.Space } },
			{ "Cover", new[] { KeyCode.Space } }
		};

		public static Vector3 mousePosition
		{
			get { return new Vector3(mouse.x, Screen.height - mouse.y, 0f); }
		}

		public static bool anyKeyDown
		{
			get { return down.Count > 0; }
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}

		public static bool GetButton(string buttonName)
		{
			return AnyOf(buttonName, held);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return AnyOf(buttonName, down);
		}

		static bool AnyOf(string buttonName, HashSet<KeyCode> keys)
		{
			KeyCode[] codes;
			// A name missing from the table makes GetButton and GetButtonDown return false here,
			// where Unity throws an ArgumentException for a button that is not set up in its input
			// settings.
			if (!buttons.TryGetValue(buttonName, out codes))
				return false;
			foreach (KeyCode k in codes)
				if (keys.Contains(k))
					return true;
			return false;
		}

		public static float GetAxis(string axisName)
		{
			// Returns the raw -1, 0 or 1 at once, while Unity's GetAxis smooths keyboard axes
			// toward the target over several frames, so there the value ramps instead of jumping.
			return GetAxisRaw(axisName);
		}

		public static float GetAxisRaw(string axisName)
		{
			if (axisName == "Horizontal")
				return Keys(KeyCode.RightArrow, KeyCode.D) - Keys(KeyCode.LeftArrow, KeyCode.A);
			if (axisName == "Vertical")
				return Keys(KeyCode.UpArrow, KeyCode.W) - Keys(KeyCode.DownArrow, KeyCode.S);
			// Any other axis name gives 0 here, while Unity throws an ArgumentException for an
			// axis that is not set up.
			return 0f;
		}

		static float Keys(KeyCode a, KeyCode b)
		{
			return held.Contains(a) || held.Contains(b) ? 1f : 0f;
		}

		// Frame loop hooks (EngineHost.Host.Step).
		internal static void BeginFrame()
		{
			down.Clear();
			up.Clear();
			frameInput.Clear();
			if (queue.Count == 0)
				return;
			List<System.Action> now = queue[0];
			queue.RemoveAt(0);
			foreach (KeyCode k in new List<KeyCode>(lastQueued.Keys))
			{
				if (lastQueued[k] == 0)
					lastQueued.Remove(k);
				else
					lastQueued[k]--;
			}
			foreach (System.Action a in now)
				a();
		}

		// Layout first, each input event of the frame after a Layout of its own, Repaint last.
		internal static IEnumerable<Event> FrameEvents()
		{
			List<Event> list = new List<Event>();
			list.Add(new Event(EventType.Layout, mouse, KeyCode.None, 0));
			for (int i = 0; i < frameInput.Count; i++)
			{
				Event e = frameInput[i];
				if (i > 0)
					list.Add(new Event(EventType.Layout, mouse, KeyCode.None, 0));
				list.Add(new Event(e.type, e.screenPosition, e.keyCode, e.button) { character = e.character });
			}
			list.Add(new Event(EventType.Repaint, mouse, KeyCode.None, 0));
			return list;
		}

		internal static void Reset()
		{
			held.Clear();
			down.Clear();
			up.Clear();
			frameInput.Clear();
			queue.Clear();
			lastQueued.Clear();
			mouse = Vector2.zero;
			pressPosition = Vector2.zero;
		}

		// Host side (EngineHost.HostInput).
		internal static int FreeFrame(KeyCode key)
		{
			int last;
			return lastQueued.TryGetValue(key, out last) ? last + 1 : 0;
		}

		internal static void At(int frame, KeyCode key, System.Action action)
		{
			while (queue.Count <= frame)
				queue.Add(new List<System.Action>());
			queue[frame].Add(action);
			int last;
			if (key != KeyCode.None && (!lastQueued.TryGetValue(key, out last) || last < frame))
				lastQueued[key] = frame;
		}

		internal static void Move(float x, float y)
		{
			mouse = new Vector2(x, y);
		}

		internal static void Press(KeyCode key)
		{
			if (!held.Add(key))
				return;
			down.Add(key);
			if (key == KeyCode.Mouse0)
				pressPosition = mouse;
			if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6)
				frameInput.Add(new Event(EventType.MouseDown, mouse, KeyCode.None, key - KeyCode.Mouse0));
			else
				frameInput.Add(new Event(EventType.KeyDown, mouse, key, 0));
		}

		internal static void Release(KeyCode key)
		{
			if (!held.Remove(key))
				return;
			up.Add(key);
			if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6)
				frameInput.Add(new Event(EventType.MouseUp, mouse, KeyCode.None, key - KeyCode.Mouse0));
			else
				frameInput.Add(new Event(EventType.KeyUp, mouse, key, 0));
		}

		// One KeyDown event a character, as the engine sends typed text.
		internal static void Type(string text)
		{
			foreach (char c in text)
				frameInput.Add(new Event(EventType.KeyDown, mouse, KeyCode.None, 0) { character = c });
		}
	}
}
