/*
 * Static helper that switches the game between windowed and full-screen modes. On the first
 * SetFullScreen it reads the available resolutions and records the current screen size as the
 * windowed size. Each switch applies the chosen resolution and then notifies onResolutionChanged
 * listeners with it.
 */
using UnityEngine;
using System.Text;


public class FullScreen : MonoBehaviour {

    /// <summary>
    /// The empty default delegate lets the event be invoked when nobody has subscribed.
    /// </summary>
    public static event System.Action<Resolution, bool> onResolutionChanged = delegate {};

    static Resolution[] resolutions = null;
    static Resolution nativeResolution;
    static Resolution fullScreenResolution;
    static Resolution maxResolution;
    static Resolution windowedResolution;

	private static void GetResolutions() {
        resolutions = Screen.resolutions;
        // The last listed resolution is treated as native and caps the full-screen choice.
        nativeResolution = resolutions[resolutions.Length-1];
        maxResolution = nativeResolution;
        windowedResolution = new Resolution();
        windowedResolution.width = Screen.width;
        windowedResolution.height = Screen.height;
        StringBuilder sb = new StringBuilder("Resolutions acquired:\n");
        for (int i = 0; i < resolutions.Length; ++i) {
            Resolution r = resolutions[i];
            sb.Append("Resolution[").Append(i).Append("] = (").Append(r.width).Append("x").Append(r.height).Append(")\n");
            // The loop keeps the last entry that fits within the cap, so that entry becomes the
            // full-screen resolution.
            if (r.width <= maxResolution.width && r.height <= maxResolution.height) {
                fullScreenResolution = r;
            }
        }
        sb.Append("FullScreen Resolution = (").Append(fullScreenResolution.width).Append("x").Append(fullScreenResolution.height).Append(")");
        Debug.Log(sb.ToString());
    }

    public static void ToggleFullScreen() {
        SetFullScreen(!Screen.fullScreen);
    }

    public static void SetFullScreen(bool fullscreen) {
        if (resolutions == null) {
            GetResolutions();
        }
        Resolution r = fullscreen ? fullScreenResolution : windowedResolution;
        Screen.SetResolution(r.width, r.height, fullscreen);
        onResolutionChanged(r, fullscreen);
    }
}
