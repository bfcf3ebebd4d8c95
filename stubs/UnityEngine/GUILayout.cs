// Stand-in of the Unity engine: GUILayout (+GUILayoutOption), laying controls out one after another in areas, rows and columns. Only what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed partial class GUILayoutOption
	{
		internal float minWidth;

		internal GUILayoutOption(float minWidth)
		{
			this.minWidth = minWidth;
		}
	}

	public partial class GUILayout
	{
		/// <summary>
		/// Sizes are fixed here: each control is 20 high, and as wide as 8 per character plus 4 on
		/// each side (so "OK" is 24 wide), unlike Unity, which measures the text with the style.
		/// </summary>
		const float Spacing = 4f;
		const float LineHeight = 20f;
		const float CharWidth = 8f;

		// A row or column: its corner, whether it runs horizontally, how far it has run and how thick it is.
		class Scope
		{
			public float x, y;
			public bool horizontal;
			public float used, thickness;
		}

		static List<Scope> scopes = new List<Scope>();

		public static void BeginArea(Rect screenRect)
		{
			GUI.BeginGroup(screenRect);
			scopes.Add(new Scope());
		}

		public static void EndArea()
		{
			scopes.RemoveAt(scopes.Count - 1);
			GUI.EndGroup();
		}

		/// <summary>
		/// The options are ignored here, unlike Unity, which applies them to the group.
		/// </summary>
		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
			Begin(true);
		}

		public static void EndHorizontal()
		{
			End();
		}

		public static void BeginVertical(params GUILayoutOption[] options)
		{
			Begin(false);
		}

		public static void EndVertical()
		{
			End();
		}

		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUI.Label(Next(text, options), text);
		}

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
		{
			return GUI.Toggle(Next(text, options), value, text);
		}

		public static GUILayoutOption MinWidth(float minWidth)
		{
			return new GUILayoutOption(minWidth);
		}

		static Scope Top()
		{
			if (scopes.Count == 0)
				scopes.Add(new Scope());
			return scopes[scopes.Count - 1];
		}

		static Rect Place(float width, float height)
		{
			Scope s = Top();
			Rect r = s.horizontal ? new Rect(s.x + s.used, s.y, width, height) : new Rect(s.x, s.y + s.used, width, height);
			s.used += (s.horizontal ? width : height) + Spacing;
			s.thickness = Mathf.Max(s.thickness, s.horizontal ? height : width);
			return r;
		}

		static Rect Next(string text, GUILayoutOption[] options)
		{
			float width = (text ?? "").Length * CharWidth + 2 * Spacing;
			foreach (GUILayoutOption o in options)
				width = Mathf.Max(width, o.minWidth);
			return Place(width, LineHeight);
		}

		static void Begin(bool horizontal)
		{
			Scope parent = Top();
			Scope s = new Scope();
			s.x = parent.horizontal ? parent.x + parent.used : parent.x;
			s.y = parent.horizontal ? parent.y : parent.y + parent.used;
			s.horizontal = horizontal;
			scopes.Add(s);
		}

		static void End()
		{
			Scope s = scopes[scopes.Count - 1];
			scopes.RemoveAt(scopes.Count - 1);
			float length = Mathf.Max(0f, s.used - Spacing);
			if (s.horizontal)
				Place(length, s.thickness);
			else
				Place(s.thickness, length);
		}

		internal static void Reset()
		{
			scopes.Clear();
		}
	}
}
