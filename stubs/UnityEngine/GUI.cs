// Stand-in of the Unity engine: the immediate-mode GUI (GUI, ScaleMode). Draws nothing; records what the Repaint pass draws in EngineHost.GuiLog and answers clicks. Only what the game's scripts call.
using System.Collections.Generic;
using EngineHost;

namespace UnityEngine
{
	public enum ScaleMode
	{
		StretchToFill = 0,
		ScaleAndCrop = 1,
		ScaleToFit = 2
	}

	public partial class GUI
	{
		public static Color color { get; set; }
		public static Color contentColor { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static int depth { get; set; }
		public static bool enabled { get; set; }
		public static bool changed { get; set; }

		// Offset of the innermost group, and those of the groups around it.
		internal static Vector2 offset;
		static List<Vector2> groups = new List<Vector2>();
		static Event repaint;
		static string nextControlName;
		static string focusedControl;
		// Where the text field or area with keyboard focus is drawn, in screen coordinates.
		static Rect? keyboardField;

		static GUI()
		{
			ResetState();
		}

		public static void BeginGroup(Rect position)
		{
			groups.Add(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup()
		{
			offset = groups[groups.Count - 1];
			groups.RemoveAt(groups.Count - 1);
		}

		public static void Label(Rect position, string text)
		{
			Record("Label", position, text, false, 0f);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("Label", position, text, false, 0f);
		}

		public static void Box(Rect position, string text)
		{
			Record("Box", position, text, false, 0f);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Record("Box", position, text, false, 0f);
		}

		public static bool Button(Rect position, string text)
		{
			return Button(position, text, GUIStyle.none);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			bool clicked = Clicked(position);
			Record("Button", position, text, false, 0f);
			return clicked;
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			return Toggle(position, value, text, GUIStyle.none);
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			if (Clicked(position))
			{
				value = !value;
				changed = true;
			}
			Record("Toggle", position, text, value, 0f);
			return value;
		}

		// A press inside sets the value at the press's x; so does the release of a press that began inside.
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			Event e = Event.current;
			if (e != null && enabled && e.button == 0 && (e.type == EventType.MouseDown || e.type == EventType.MouseUp))
			{
				Vector2 p = ToLocal(e.screenPosition);
				if (position.Contains(p) && (e.type == EventType.MouseDown || position.Contains(ToLocal(Input.pressPosition))))
				{
					float v = Mathf.Lerp(leftValue, rightValue, Mathf.Clamp01((p.x - position.x) / position.width));
					if (v != value)
					{
						value = v;
						changed = true;
					}
					e.Use();
				}
			}
			Record("Slider", position, "", false, value);
			return value;
		}

		public static string TextField(Rect position, string text)
		{
			text = Edit(position, text);
			Record("TextField", position, text, false, 0f);
			return text;
		}

		public static string TextArea(Rect position, string text)
		{
			text = Edit(position, text);
			Record("TextArea", position, text, false, 0f);
			return text;
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0f)
		{
			DrawTextureWithTexCoords(position, image, new Rect(0f, 0f, 1f, 1f), alphaBlend);
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend = true)
		{
			if (image == null)
			{
				Debug.LogWarning("null texture passed to GUI.DrawTexture");
				return;
			}
			Record("Texture", position, image.name, false, 0f);
		}

		public static void SetNextControlName(string name)
		{
			nextControlName = name;
		}

		public static void FocusControl(string name)
		{
			focusedControl = name;
		}

		// A press inside takes the mouse (the event is used); the release inside, of a press that began inside, is the click.
		static bool Clicked(Rect position)
		{
			Event e = Event.current;
			if (e == null || !enabled || e.button != 0)
				return false;
			if (e.type == EventType.MouseDown && position.Contains(ToLocal(e.screenPosition)))
			{
				e.Use();
				return false;
			}
			if (e.type == EventType.MouseUp && position.Contains(ToLocal(e.screenPosition)) && position.Contains(ToLocal(Input.pressPosition)))
			{
				e.Use();
				return true;
			}
			return false;
		}

		// A press inside gives the field keyboard focus; the focused field adds each typed character and drops one on Backspace.
		static string Edit(Rect position, string text)
		{
			Event e = Event.current;
			if (e == null || !enabled)
				return text;
			if (e.type == EventType.MouseDown && e.button == 0 && position.Contains(ToLocal(e.screenPosition)))
			{
				keyboardField = ToScreen(position);
				e.Use();
			}
			else if (e.type == EventType.KeyDown && keyboardField == ToScreen(position))
			{
				if (e.character != '\0')
					text += e.character;
				else if (e.keyCode == KeyCode.Backspace && text.Length > 0)
					text = text.Substring(0, text.Length - 1);
				else
					return text;
				changed = true;
				e.Use();
			}
			return text;
		}

		internal static void Record(string kind, Rect position, string text, bool value, float number)
		{
			if (repaint == null || Event.current != repaint)
				return;
			DrawnControl c = new DrawnControl();
			c.Kind = kind;
			c.Rect = ToScreen(position);
			c.Text = text ?? "";
			c.Value = value;
			c.Number = number;
			GuiLog.LastFrame.Add(c);
		}

		internal static Vector2 ToLocal(Vector2 screen)
		{
			Vector3 p = matrix.inverse.MultiplyPoint3x4(new Vector3(screen.x, screen.y, 0f));
			return new Vector2(p.x - offset.x, p.y - offset.y);
		}

		// The bounds of the rect's corners through the groups and GUI.matrix.
		static Rect ToScreen(Rect r)
		{
			float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue;
			for (int i = 0; i < 4; i++)
			{
				Vector3 p = matrix.MultiplyPoint3x4(new Vector3(offset.x + (i % 2 == 0 ? r.xMin : r.xMax), offset.y + (i < 2 ? r.yMin : r.yMax), 0f));
				xMin = Mathf.Min(xMin, p.x);
				yMin = Mathf.Min(yMin, p.y);
				xMax = Mathf.Max(xMax, p.x);
				yMax = Mathf.Max(yMax, p.y);
			}
			return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
		}

		static void ResetState()
		{
			color = Color.white;
			contentColor = Color.white;
			matrix = Matrix4x4.identity;
			depth = 0;
			enabled = true;
			changed = false;
			offset = Vector2.zero;
			groups.Clear();
			GUILayout.Reset();
		}

		// Frame loop hook: before the OnGUI calls of each event (may be called again before each behaviour's OnGUI of the same event).
		// The log of a frame starts with the first call for its Repaint event.
		internal static void BeginPass(Event e)
		{
			Event.current = e;
			ResetState();
			if (e.type == EventType.Repaint && e != repaint)
			{
				repaint = e;
				GuiLog.LastFrame = new List<DrawnControl>();
			}
		}

		internal static void Reset()
		{
			ResetState();
			repaint = null;
			nextControlName = null;
			focusedControl = null;
			keyboardField = null;
			Event.current = null;
			GuiLog.LastFrame = new List<DrawnControl>();
		}
	}
}
