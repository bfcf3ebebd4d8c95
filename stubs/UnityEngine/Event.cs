// Stand-in of the Unity engine: GUI events (Event, EventType). Only what the game's scripts call.
namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0,
		MouseUp = 1,
		KeyDown = 4,
		KeyUp = 5,
		Repaint = 7,
		Layout = 8,
		Used = 12,
		mouseDown = 0,
		mouseUp = 1
	}

	public partial class Event
	{
		public static Event current { get; set; }

		public EventType type { get; set; }
		public KeyCode keyCode { get; set; }
		public int button { get; set; }

		// Where the event happened, in screen GUI coordinates (top-left origin, before GUI.matrix and groups).
		internal Vector2 screenPosition;

		// The character a KeyDown event types ('\0' for none).
		internal char character;

		// Like the engine: in the coordinates of the group and GUI.matrix in force where it is read.
		public Vector2 mousePosition
		{
			get { return GUI.ToLocal(screenPosition); }
		}

		internal Event(EventType type, Vector2 screenPosition, KeyCode keyCode, int button)
		{
			this.type = type;
			this.screenPosition = screenPosition;
			this.keyCode = keyCode;
			this.button = button;
		}

		public void Use()
		{
			type = EventType.Used;
		}
	}
}
