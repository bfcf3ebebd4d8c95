// Stand-in of the Unity engine: GUI styles and content (GUIStyle, GUIStyleState, RectOffset, Font and the style enums). Only what the game's scripts call.
using System;

namespace UnityEngine
{
	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}

	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	public enum TextClipping
	{
		Overflow = 0,
		Clip = 1
	}

	public enum ImagePosition
	{
		ImageLeft = 0,
		ImageAbove = 1,
		ImageOnly = 2,
		TextOnly = 3
	}

	public partial class Font : Object
	{
	}

	[Serializable]
	public partial class RectOffset
	{
		public int left;
		public int right;
		public int top;
		public int bottom;

		public RectOffset()
		{
		}

		public RectOffset(int left, int right, int top, int bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}
	}

	[Serializable]
	public partial class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	[Serializable]
	public partial class GUIStyle
	{
		static GUIStyle noneStyle;

		public static GUIStyle none
		{
			get
			{
				if (noneStyle == null)
					noneStyle = new GUIStyle();
				return noneStyle;
			}
		}

		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState();
		public GUIStyleState onHover = new GUIStyleState();
		public GUIStyleState onActive = new GUIStyleState();
		public RectOffset border = new RectOffset();
		public RectOffset margin = new RectOffset();
		public RectOffset padding = new RectOffset();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		public TextClipping clipping;
		public ImagePosition imagePosition;

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = Copy(other.normal);
			hover = Copy(other.hover);
			active = Copy(other.active);
			onNormal = Copy(other.onNormal);
			onHover = Copy(other.onHover);
			onActive = Copy(other.onActive);
			border = Copy(other.border);
			margin = Copy(other.margin);
			padding = Copy(other.padding);
			font = other.font;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
			clipping = other.clipping;
			imagePosition = other.imagePosition;
		}

		static GUIStyleState Copy(GUIStyleState s)
		{
			GUIStyleState c = new GUIStyleState();
			c.background = s.background;
			c.textColor = s.textColor;
			return c;
		}

		static RectOffset Copy(RectOffset o)
		{
			return new RectOffset(o.left, o.right, o.top, o.bottom);
		}

		/// <summary>
		/// Nothing is drawn: during the Repaint pass this only logs a Style entry with its on flag,
		/// and it ignores the hover, active and focus flags, unlike Unity, which renders the
		/// style's background for that state.
		/// </summary>
		public void Draw(Rect position, bool isHover, bool isActive, bool on, bool hasKeyboardFocus)
		{
			GUI.Record("Style", position, "", on, 0f);
		}

		public void Draw(Rect position, string text, bool isHover, bool isActive, bool on, bool hasKeyboardFocus)
		{
			GUI.Record("Style", position, text, on, 0f);
		}
	}
}
