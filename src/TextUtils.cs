/*
 * Menu text and control helpers that scale GUIStyle font sizes to the screen width and language,
 * then draw labels, shadowed or outlined labels, buttons and toggles. Each scaling method changes
 * the passed style's fontSize for the call and then restores it, because the style object is
 * shared with its owner. Buttons and toggles read the mouse from Input, draw only in Repaint and
 * report a click only on the mouse-up pass.
 */
using UnityEngine;
using System.Collections;

public static class TextUtils
{
    /// <summary>
    /// Screen width over 1024, reduced by 15 percent for Dutch, French and Portuguese: a 1280-wide
    /// screen gives 1.25, or 1.0625 in French.
    /// </summary>
    public static float textScaleFactor
    {
        get
        {
            float res = (float)Screen.width / 1024;

            if (Localization.currentIndex != null)
            {
                switch (Localization.currentIndex.usedLocale.language)
                {
                    case GameLocalizer.Language.Dutch:
                    case GameLocalizer.Language.French:
                    case GameLocalizer.Language.Portuguese:
                        res *= 0.85f;
                        break;
                    default:
                        break;
                }
            }

            if (res > 1)
            {
                float diff = res - 1;
                res = 1 + diff * 1f;
            }

            return res;
        }
    }

    /// <summary>
    /// Offsets are in units of font size and are later multiplied by the scaled size, so shadow
    /// distance grows with the text.
    /// </summary>
    static Vector2[] shadowOffsets = new Vector2[] { new Vector2(0.05f, 0.07f), new Vector2(0.000f, 0.07f), new Vector2(0.03f, 0.03f), new Vector2(0.05f, 0.05f), new Vector2(0.05f, 0.07f) };

    /// <summary>
    /// Input uses a bottom-left origin and GUI a top-left one, so y is flipped: mouse y 100 on a
    /// 1080-high screen is GUI y 980.
    /// </summary>
    public static Vector2 guiMousePos { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }

    /// <summary>
    /// Special scaling label that will scale its text. Great for menus.
    /// </summary>
    public static void Label(Rect rect, string text, GUIStyle guiStyle, float additionalFontScalingFactor = 1)
    {
        int origFont = guiStyle.fontSize;

        // A style with fontSize 20 on a 2048-wide screen in English draws at 40.
        guiStyle.fontSize = Mathf.RoundToInt(origFont * textScaleFactor * additionalFontScalingFactor);
        GUI.Label(rect, text, guiStyle);

        guiStyle.fontSize = origFont;
    }

    /// <summary>
    /// Special scaling button that is meant for use in menus
    /// </summary>
    public static bool Button(Rect rect, string text, GUIStyle guiStyle, float additionalFontScalingFactor = 1)
    {
        return Button(rect, rect, text, guiStyle, additionalFontScalingFactor);
    }

    /// <summary>
    /// Special scaling button that is meant for use in menus. This version allows you to scale up the clickable section without scaling the actual rect
    /// </summary>
    public static bool Button(Rect rect, string text, GUIStyle guiStyle, Vector2 interactScale, float additionalFontScalingFactor = 1)
    {
        return Button(rect, Math.ScaleRect(rect, interactScale), text, guiStyle, additionalFontScalingFactor);
    }

    /// <summary>
    /// Special scaling button that is meant for use in menus. This version allows you to specify a custom clickable area.
    /// </summary>
    public static bool Button(Rect rect, Rect clickRect, string text, GUIStyle guiStyle, float additionalFontScalingFactor = 1)
    {
        int origFont = guiStyle.fontSize;

        guiStyle.fontSize = Mathf.RoundToInt(origFont * textScaleFactor * additionalFontScalingFactor);

        // The click area can differ from the drawn rect, and only the pointer position decides
        // hover.
        bool mouseOver = clickRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        bool mouseDown = mouseOver;
        // A click needs the cursor inside clickRect, the left button released this frame and the
        // current event to be MouseUp or KeyUp, so only that OnGUI pass of the frame returns true.
        bool clicked = mouseOver && (Input.GetKeyUp(KeyCode.Mouse0) && (Event.current.type == EventType.MouseUp || Event.current.type == EventType.KeyUp));

        if (Event.current.type == EventType.Repaint)
            guiStyle.Draw(rect, text, mouseDown, clicked, false, false);

        guiStyle.fontSize = origFont;

        return clicked;
    }

    /// <summary>
    /// Special scaling toggle button that is meant for use in menus.
    /// </summary>
    public static bool Toggle(Rect rect, bool on, string text, GUIStyle guiStyle, Vector2 interactScale, float additionalFontScalingFactor = 1)
    {
        return Toggle(rect, Math.ScaleRect(rect, interactScale), on, text, guiStyle, additionalFontScalingFactor);
    }

    /// <summary>
    /// Special scaling toggle button that is meant for use in menus. This version allows you to specify a custom clickable area.
    /// </summary>
    public static bool Toggle(Rect rect, Rect clickRect, bool on, string text, GUIStyle guiStyle, float additionalFontScalingFactor = 1)
    {
        int origFont = guiStyle.fontSize;

        guiStyle.fontSize = Mathf.RoundToInt(origFont * textScaleFactor * additionalFontScalingFactor);

        bool mouseOver = clickRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        bool mouseDown = mouseOver;
        bool clicked = mouseOver && (Input.GetKeyUp(KeyCode.Mouse0) && (Event.current.type == EventType.MouseUp || Event.current.type == EventType.KeyUp));
        
        if (Event.current.type == EventType.Repaint)
            guiStyle.Draw(rect, text, mouseDown, clicked, on, false);

        guiStyle.fontSize = origFont;

        // A click flips the state: with on true, a click returns false; otherwise the passed state
        // comes back unchanged.
        return (clicked) ? !on : on;
    }

    static Material _overlayMat;
    static Material overlayMat
    {
        get
        {
            // Blend DstColor Zero multiplies what is already on screen by the texture color.
            if (_overlayMat == null)
                _overlayMat = new Material(@"Shader ""Hidden/Overlay""
					{
						Properties 
						{ 
							_MainTex (""Tex"", 2D) = ""white"" {}
						}
						SubShader
						{
							Tags {""Queue""=""Transparent"" ""RenderType""=""Transparent""}
							ZWrite Off
							ZTest Always
							
							Blend DstColor Zero
							Pass 
							{
								Lighting Off
								SetTexture [_MainTex] { combine texture }
							}
						}
					}");

            return _overlayMat;
        }
    }

    public static void LabelWithOverlay(Rect rect, string text, GUIStyle style, Texture2D overlay, float additionalFontScalingFactor = 1)
    {
        if (Event.current.type != EventType.Repaint)
            return;

        Label(rect, text, style, additionalFontScalingFactor);
    }

    public static void LabelWithShadow(Rect rect, string text, GUIStyle guiStyle)
    {
        LabelWithShadow(rect, text, guiStyle, 1.0f);
    }

    public static void LabelWithShadow(Rect rect, string text, GUIStyle guiStyle, float distanceMultiplier)
    {
        Color backupColor = GUI.color;

        // Draw the shadow first
        float maxIntensity = 0.9f;
        // Each of the five shadow copies gets 0.9 / 5 = 0.18 of the current alpha, and overlapping
        // copies stack darker.
        GUI.color = new Color(0, 0, 0, backupColor.a * (maxIntensity / shadowOffsets.Length));
        int origFont = guiStyle.fontSize;
        // The shadow and the text both use the scaled size, and fontSize is restored after the
        // final label.
        guiStyle.fontSize = Mathf.RoundToInt(origFont * textScaleFactor);
        foreach (Vector2 offset in shadowOffsets)
        {
            // At scaled size 20 and multiplier 1, offset (0.05, 0.07) moves the copy 1 pixel right
            // and 1.4 pixels down.
            GUI.Label(Math.MoveRect(rect, offset * guiStyle.fontSize * distanceMultiplier), text, guiStyle);
        }

        // Now draw the actual text
        GUI.color = backupColor;
        GUI.Label(rect, text, guiStyle);

        guiStyle.fontSize = origFont;
	}

	public static void LabelWithOutline(Rect rect, string text, GUIStyle guiStyle, Color outlineColor)
	{
		Color backupColor = GUI.color;
		// Draw the outline first
		GUI.color = outlineColor;

		// Draws eight copies at one-pixel offsets around rect in outlineColor and skips the centre
		// cell. The font size is not scaled here.
		for(int i=-1; i<2; i++) {
			for(int j=-1; j<2; j++) {
				if(i == 0 && j == 0) {
					continue;
				}
				Rect outlineRect = new Rect(rect.x + i, rect.y + j, rect.width, rect.height);
				Math.MoveRect(outlineRect, Vector2.one);
				GUI.Label(outlineRect, text, guiStyle);
			}
		}
		GUI.color = backupColor;
		GUI.Label(rect, text, guiStyle);
	}
}
