/*
 * Static facade for menu widgets. Each style enum value is cast to int and looked up in
 * prefabLookup; the named Resources prefab is loaded on first use and cached per key, and its
 * StyleGroup, UIBackgroundPanel or UICustomSlider supplies the GUIStyle, sound or drawing. All
 * enums share one key space, so their explicit values (buttons 0-3, panel 10, labels 20-22, slider
 * 30, toggles 40 and 50) must stay distinct. Button, Label and Toggle pass a fixed scale of 1,
 * alpha of 1 and no vertical offset to ButtonUtils.
 */
using UnityEngine;
using System.Collections.Generic;

public static class HobbitUI
{
	/// <summary>
	/// These take the implicit values 0 to 3, which are also prefabLookup keys, so a new member
	/// needs a number no other enum uses.
	/// </summary>
	public enum ButtonStyle
	{
		HIGHLIGHTED_LEFT,
		HIGHLIGHTED_CENTER,
        HIGHLIGHTED_SMALL,
		NO_BG
	}
	
	public enum LabelStyle
    {
        MENU_TITLE = 20,
        MENU_SUBTITLE = 21,
        MENU_TEXT = 22,
    }
	
	public enum BackgroundPanelStyle
	{
		POPUP = 10
	}
	
	public enum SliderStyle
    { 
		PERCENTAGE = 30 
	}

	public enum ToggleStyle
	{
		SETTINGS = 40,
        TEXT = 50
    }

    /// <summary>
    /// Only TYPE1 and TYPE2 have entries in gradientLookup, so GetGradient must not be given NONE's
    /// value.
    /// </summary>
    public enum GradientType
    {
        NONE,
        TYPE1,
        TYPE2
    }
	
	static Dictionary<int, string> gradientLookup = new Dictionary<int, string>()
    {
        {(int)GradientType.TYPE1, "gradient_1"},
        {(int)GradientType.TYPE2, "gradient_2"}
    };
	
	/// <summary>
	/// Every enum value passed to a public method needs an entry here, or the dictionary lookup
	/// throws KeyNotFoundException the first time that style is used.
	/// </summary>
	static Dictionary<int, string> prefabLookup = new Dictionary<int, string>()        
	{
        //buttons
		{(int)ButtonStyle.HIGHLIGHTED_LEFT, "MenuButton"},
		{(int)ButtonStyle.HIGHLIGHTED_CENTER, "MenuButtonCenter"},
        {(int)ButtonStyle.HIGHLIGHTED_SMALL, "MenuButtonSmall"},
		{(int)ButtonStyle.NO_BG, "MenuButtonNoBG"},

        //labels
        {(int)LabelStyle.MENU_TITLE, "MenuTitle"},
        {(int)LabelStyle.MENU_SUBTITLE, "MenuSubTitle"},
        {(int)LabelStyle.MENU_TEXT, "MenuText"},

        //panels
        {(int)BackgroundPanelStyle.POPUP, "MenuBackgroundPanel"},

        //sliders
		{(int)SliderStyle.PERCENTAGE, "MenuSlider"},

        //toggles
        {(int)ToggleStyle.SETTINGS, "MenuToggle"},
        {(int)ToggleStyle.TEXT, "MenuToggleText"}
	};
	
	/// <summary>
	/// Per-key caches filled lazily. GetStyle and GetAudioAsset share styleGroups, so a control's
	/// style and sound come from the same StyleGroup component.
	/// </summary>
	static Dictionary<int, StyleGroup> styleGroups = new Dictionary<int, StyleGroup>();
    static Dictionary<int, Texture2D> gradients = new Dictionary<int, Texture2D>();
	static Dictionary<int, UIBackgroundPanel> backgroundPanelStyles = new Dictionary<int, UIBackgroundPanel>();
	static Dictionary<int, UICustomSlider> sliders = new Dictionary<int, UICustomSlider>();
	
	public static bool Button(ButtonStyle styleEnum, Rect rect, string label)
	{
		int style = (int)styleEnum;
		
		float labelScale = 1;
		float fadeAlpha = 1;
		float offsetY = 0f;
		// The label is lower-cased through ToCachedLower before drawing, and the returned bool is
		// whatever ButtonUtils reports for the click.
		return ButtonUtils.Button(rect, label.ToCachedLower(), HobbitUI.GetStyle(style), labelScale, fadeAlpha, HobbitUI.GetAudioAsset(style), offsetY);
	}
	
	public static bool Button(ButtonStyle styleEnum, Rect rect, Rect clickRect, Rect textRect, string label)
	{
		int style = (int)styleEnum;
		
		float labelScale = 1;
		float fadeAlpha = 1;
		float offsetY = 0f;
		return ButtonUtils.Button(rect, clickRect, textRect, label.ToCachedLower(), HobbitUI.GetStyle(style), labelScale, fadeAlpha, HobbitUI.GetAudioAsset(style), offsetY);
	}

    public static bool Button(ButtonStyle styleEnum, Rect rect, Rect clickRect, Rect textRect, string label, GradientType gradientType)
    {
        return Button(styleEnum, rect, clickRect, textRect, label);
    }
	
    public static void Label(LabelStyle styleEnum, Rect rect, string label, GradientType gradient = GradientType.NONE )
    {
        int style = (int)styleEnum;

        float labelScale = 1;
        float fadeAlpha = 1;
        float offsetY = 0f;
        ButtonUtils.Label(rect, label.ToCachedLower(), HobbitUI.GetStyle(style), labelScale, fadeAlpha, offsetY);
    }
	
	public static void BackgroundPanel(BackgroundPanelStyle styleEnum, Rect rect)
	{
		int style = (int)styleEnum;
		
		// The first call for a style loads the prefab and keeps its UIBackgroundPanel; the asset
		// must be a GameObject prefab for the cast to succeed.
		if (!backgroundPanelStyles.ContainsKey(style))
        {
            backgroundPanelStyles[style] = ((GameObject)Resources.Load(prefabLookup[style])).GetComponent<UIBackgroundPanel>();
        }
		
		backgroundPanelStyles[style].DrawPanel(rect);
	}
	
	public static float Slider(SliderStyle styleEnum, Rect rect, float currentValue, float min, float max)
	{
		int style = (int)styleEnum;
		
		if (!sliders.ContainsKey(style))
        {
            sliders[style] = ((GameObject)Resources.Load(prefabLookup[style])).GetComponent<UICustomSlider>();
        }
		
		// Returns the value produced by UICustomSlider.DrawSlider for this frame, which the caller
		// stores and passes back on the next call.
		return sliders[style].DrawSlider(rect, currentValue, min, max);
	}
    
    public static bool Toggle(ToggleStyle styleEnum, ToggleStyle textStyleEnum, Rect rect, Rect clickRect, Rect textRect, bool value, string text)
    {
        int style = (int)styleEnum;
        int textStyle = (int)textStyleEnum;

        float labelScale = 1;
        float fadeAlpha = 1;
        float offsetY = 0f;
        
        // styleEnum picks both the toggle's GUIStyle and its sound; textStyleEnum supplies only
        // the text style.
        return ButtonUtils.Toggle(value, rect, clickRect, textRect, text, HobbitUI.GetStyle(style), HobbitUI.GetStyle(textStyle), labelScale, fadeAlpha, HobbitUI.GetAudioAsset(style), offsetY);
    }

    public static bool ToggleGroup(ToggleStyle styleEnum, ToggleStyle textStyleEnum, Rect rect, Rect clickRect, Rect textRect, bool value, string text)
    {
        bool group = Toggle(styleEnum, textStyleEnum, rect, clickRect, textRect, value, text);

        // Once value is true the result stays true, so the toggle can switch a group member on but
        // never off; for example, value true with a toggle result of false still returns true.
        return value || group;
    }
	
	private static GUIStyle GetStyle(int style)
	{
	    // Resources.Load and GetComponent run only on the first request for each key; later calls
	    // read the cache.
	    if (!styleGroups.ContainsKey(style))
		{
		    styleGroups[style] = ((GameObject)Resources.Load(prefabLookup[style])).GetComponent<StyleGroup>();
		}
		
		return styleGroups[style].Style;
	}

    public static Texture2D GetGradient(int gradient)
    {
        if (!gradients.ContainsKey(gradient))
        {
            // The 'as' cast yields null for an asset that is not a Texture2D, and that null is
            // cached and returned on later calls.
            gradients[gradient] = Resources.Load(gradientLookup[gradient]) as Texture2D;
        }

        return gradients[gradient];
    }
	
	private static AudioAsset GetAudioAsset(int style)
	{
	    // This is the same lazy load as GetStyle, so whichever of the two runs first for a key
	    // fills the cache for both.
	    if (!styleGroups.ContainsKey(style))
		{
		    styleGroups[style] = ((GameObject)Resources.Load(prefabLookup[style])).GetComponent<StyleGroup>();
		}
		
		return styleGroups[style].Audio;
	}
}
