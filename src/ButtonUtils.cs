/*
 * Immediate-mode drawing helpers for labels, shadowed labels, buttons and toggles, meant to be
 * called from OnGUI. Each call temporarily changes GUI.color or fields of the shared GUIStyle it
 * is given, draws, and then restores them, so callers get the style back as they passed it.
 * Buttons and toggles work out hover and click themselves from the mouse position and button
 * state. On a click they play the optional click sound through AudioPlayer.
 */
using UnityEngine;

public static class ButtonUtils
{
	private static Vector2 dropShadowOffset
	{
		get
		{
			return new Vector2(1.0f, 1.0f) * textScaleFactor;
		}
	}
	private static Color dropShadowColor
	{
		get
		{
			return new Color(0.3f, 0.3f, 0.3f, 1.0f);
		}
	}

	private static float textScaleFactor
	{
		get
		{
			return 1;
		}
	}
	
	public static void Label(Rect rect, string label, GUIStyle style, float scale = 1.0f, float alpha = 1.0f, float rotation = 0.0f)
	{
		if(alpha == 0.0f)
		{
			return;
		}
		Color color = GUI.color;
		GUI.color = new Color(color.r, color.g, color.b, color.a * alpha);
		int fontSize = style.fontSize;
		style.fontSize = Mathf.FloorToInt(fontSize*ButtonUtils.textScaleFactor);
		int normalTop = style.padding.top;
		// Top padding is set to 40% of the font size, for example 8 for a 20-point font, and is
		// restored after drawing.
		style.padding.top = Mathf.RoundToInt((style.fontSize*8.0f)/20.0f);
		TextUtils.Label(rect, label, style, 1.0f);
		style.padding.top = normalTop;
		style.fontSize = fontSize;
		GUI.color = color;
	}
	
	
	public static void LabelWithDropShadow(Rect rect, string text, GUIStyle style)
	{
		Color savedColor = GUI.contentColor;
		// Multiplying by black zeroes the colour channels but keeps alpha, which gives a dark
		// copy. The second pass draws the text in the saved colour 2 pixels up and left of it, so
		// the shadow shows below and to the right.
		GUI.contentColor = (savedColor*Color.black);
		int fontSize = style.fontSize;
		style.fontSize = Mathf.FloorToInt (fontSize*ButtonUtils.textScaleFactor);
		int normalTop = style.padding.top;
		style.padding.top = Mathf.RoundToInt((style.fontSize*8.0f)/20.0f);
		TextUtils.Label(rect, text, style, 1.0f);
		rect.x -= 2; rect.y -= 2;
		GUI.contentColor = (savedColor*Color.white);
		TextUtils.Label(rect, text, style, 1.0f);
		style.padding.top = normalTop;
		style.fontSize = fontSize;
		GUI.contentColor = savedColor;
	}
	
	
	/// <summary>
	/// Behaves mostly as a vanilla GUI.Button
	/// </summary>
	public static bool Button(Rect rect, string label, GUIStyle style, float scale = 1.0f, float alpha = 1.0f, AudioAsset clickSound = null, float rotation = 0.0f)
	{
		return Button (rect, rect, rect, label, style, scale, alpha, clickSound, rotation);
	}
	
	// clickArea has to be in coordinates where the mouse is
	public static bool Button(Rect rect, Rect clickArea, Rect textRect, string label, GUIStyle style, float scale = 1.0f, float alpha = 1.0f, AudioAsset clickSound = null, float rotation = 0.0f)
	{
		
		if(scale == 0.0f || alpha == 0.0f)
		{
			return false;
		}
		Color color = GUI.color;
		GUI.color = new Color(color.r, color.g, color.b, color.a * alpha);
		// Input.mousePosition counts y from the bottom of the screen while GUI rectangles count
		// from the top, so y is flipped here.
		bool hovering = clickArea.Contains(new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y));
		
		// GetKeyDown stays true for the whole frame, across every OnGUI event; the event-type
		// check lets only the MouseDown call report the click.
		bool clicked = hovering && Input.GetKeyDown (KeyCode.Mouse0) && Event.current.type == EventType.MouseDown;
		
		// Play Sound first so it may be pitched
		if(clicked && clickSound != null)
		{
			AudioPlayer.Blast(clickSound, Vector3.zero);
		}
		
		Texture2D normalTexture = style.normal.background;
		Color normalColor = style.normal.textColor;
		if(hovering)
		{
			// Hover is drawn by copying the hover look into normal and clearing hover, so GUI.Box
			// shows exactly the state computed here. Clearing normal's background afterwards lets
			// Label draw only text over the box.
			style.normal.background = style.hover.background;
			style.normal.
				textColor = style.hover.textColor;
		}
		
		Texture2D hoverTexture = style.hover.background;
		style.hover.
			background = null;
		GUI.Box(rect, string.Empty, style);
		
		style.normal.
			background = null;
		Label (textRect, label, style, 1.0f);
		style.hover.
			background = hoverTexture;
		style.normal.
			background = normalTexture;
		style.normal.
			textColor = normalColor;
		
		GUI.color = color;
		return clicked;
	}
	
	public static bool Toggle(bool toggleValue, Rect rect, Rect clickArea, Rect textRect, string label, GUIStyle style, GUIStyle textStyle, float scale = 1.0f, float alpha = 1.0f, AudioAsset clickSound = null, float rotation = 0.0f)
	{
		
		// At zero scale or alpha nothing is drawn and the value passed in is returned unchanged.
		if(scale == 0.0f || alpha == 0.0f)
		{
			return toggleValue;
		}
		Color color = GUI.color;
		GUI.color = new Color(color.r, color.g, color.b, color.a * alpha);
		bool hovering = clickArea.Contains(new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y));
		bool clicked = hovering && Input.GetKeyDown (KeyCode.Mouse0) && Event.current.type == EventType.MouseDown;
		// A click flips the value, and the flipped value is what the method returns.
		if(clicked)
		{
			toggleValue = !toggleValue;
		}
		
		if(clicked && clickSound != null)
		{
			AudioPlayer.Blast(clickSound, Vector3.zero);
		}
		
		// Drawing happens only in the Repaint event. The text's font size uses
		// TextUtils.textScaleFactor and is restored afterwards.
		if(Event.current.type == EventType.Repaint)
		{
			style.Draw (rect, hovering, clicked, toggleValue, false);

			int normalTop = textStyle.padding.top;
			textStyle.padding.top = Mathf.RoundToInt((textStyle.fontSize*8.0f)/20.0f);
			int fontSize = textStyle.fontSize;
			textStyle.fontSize = Mathf.RoundToInt(fontSize*TextUtils.textScaleFactor);
			textStyle.Draw (textRect, label, hovering, clicked, toggleValue, false);
			textStyle.fontSize = fontSize;
			textStyle.padding.top = normalTop;
		}
		
		GUI.color = color;
		return toggleValue;
	}
}
