/*
 * Collects small image and colour helpers for immediate-mode GUI drawing. Two 1x1 textures, one
 * white and one clear, are built on first use, cached in static fields and shared by every caller,
 * and DrawGUIRect tints the white one to paint solid rectangles. The other methods read or set a
 * material's tint, sample a texture under a screen point, draw a texture fitted and anchored
 * inside a rectangle, and turn colours into "(r,g,b,a)" text and back.
 */
using UnityEngine;

/// <summary>
/// Utility for giving an image some nice effects...
/// not really - it's just a spot for some code about images that I don't have
/// anywhere else to put
/// </summary>
public static class Imaging {

    /// <summary>
    /// Each is built on first use by the properties below and then reused; Unity's null check also
    /// treats a destroyed texture as null, so a destroyed one gets rebuilt.
    /// </summary>
    private static Texture2D _blankTexture;
    private static Texture2D _clearTexture;

    public static Texture2D blankTexture {
        get {
            if (_blankTexture == null) {
                // No mipmaps; Apply uploads the pixel set below, and without it the texture would
                // not show that colour.
                _blankTexture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
                _blankTexture.SetPixel(0, 0, Color.white);
                _blankTexture.Apply();
            }
            return _blankTexture;
        }
    }

    public static Texture2D clearTexture {
        get {
            if (_clearTexture == null) {
                _clearTexture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
                _clearTexture.SetPixel(0, 0, Color.clear);
                _clearTexture.Apply();
            }
            return _clearTexture;
        }
    }

    public static Color randomColor {
        // Each channel, alpha included, is an independent Random.value in 0..1, so the result can
        // be partly or fully transparent; randomOpaqueColor fixes alpha at 1.
        get { return new Color(Random.value, Random.value, Random.value, Random.value); }
    }

    public static Color randomOpaqueColor {
        get { return new Color(Random.value, Random.value, Random.value, 1); }
    }

    public static Color ReadTexture(Vector2 position, Rect rectangle, Texture2D image) {
        // translate to relative coordinates
        // and then mirrors so it's mapped correctly in the texture
        position = position.TransformToBoundsSpace(rectangle);
        // GetPixelBilinear takes normalised coordinates whose v axis runs upward, while GUI
        // positions grow downward, hence 1 - y.
        return image.GetPixelBilinear(position.x, 1 - position.y);
    }

    /// <summary>
    /// Tries _Color first, then _TintColor; a material with neither gives Color.clear here, and
    /// SetColor below leaves it unchanged.
    /// </summary>
    public static Color GetColor(Material m) {
        if (m.HasProperty("_Color")) {
            return m.GetColor("_Color");
        } else if (m.HasProperty("_TintColor")) {
            return m.GetColor("_TintColor");
        } else {
            return Color.clear;
        }
    }

    public static void SetColor(Material m, Color c) {
        if (m.HasProperty("_Color")) {
            m.SetColor("_Color", c);
        } else if (m.HasProperty("_TintColor")) {
            m.SetColor("_TintColor", c);
        }
    }

    public static void DrawGUIRect(Rect r, Color c) {
        Color oldColor = GUI.color;
        // Multiplying keeps any tint already set on GUI, and the old colour is restored so later
        // GUI calls are not tinted by c.
        GUI.color *= c;
        GUI.DrawTexture(r, blankTexture);
        GUI.color = oldColor;
    }

    public static void DrawAlignedGUITexture(Rect position, Texture2D texture,
                                             TextAnchor alignment = TextAnchor.MiddleCenter) {
        // create resized version of image first
        // (gonna use them later)
        Rect resizedTexture = new Rect(0, 0, texture.width, texture.height).Fit(position);
        // Each anchor moves only the axes it names, so the centre anchors keep the x or y that Fit
        // produced; MiddleCenter has no case and is drawn exactly where Fit put it.
        switch (alignment) {
            case TextAnchor.LowerCenter:
                resizedTexture.y = position.yMax - resizedTexture.height;
                break;

            case TextAnchor.LowerLeft:
                resizedTexture.x = position.xMin;
                resizedTexture.y = position.yMax - resizedTexture.height;
                break;

            case TextAnchor.LowerRight:
                resizedTexture.x = position.xMax - resizedTexture.width;
                resizedTexture.y = position.yMax - resizedTexture.height;
                break;

            case TextAnchor.MiddleLeft:
                resizedTexture.x = position.xMin;
                break;

            case TextAnchor.MiddleRight:
                resizedTexture.x = position.xMax - resizedTexture.width;
                break;

            case TextAnchor.UpperCenter:
                resizedTexture.y = position.yMin;
                break;

            case TextAnchor.UpperLeft:
                resizedTexture.x = position.xMin;
                resizedTexture.y = position.yMin;
                break;

            case TextAnchor.UpperRight:
                resizedTexture.x = position.xMax - resizedTexture.width;
                resizedTexture.y = position.yMin;
                break;
        }
        GUI.DrawTexture(resizedTexture, texture);
    }

    public static string ToColorBytes(Color c) {
        // The Color32 conversion clamps each channel and scales it to a 0..255 byte before
        // formatting.
        return ToColorBytes((Color32)c);
    }

    public static string ToColorBytes(Color32 c) {
        return string.Format("({0},{1},{2},{3})", c.r, c.g, c.b, c.a);
    }

    public static string ToColorFloats(Color32 c) {
        return ToColorFloats((Color)c);
    }

    public static string ToColorFloats(Color c) {
        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0},{1},{2},{3})", c.r, c.g, c.b, c.a);
    }

    public static Color ParseColorBytes(string c) {
        // Splitting on the separators leaves empty pieces, which TryParse skips. Example:
        // "(255,128,0,255)" gives r 1, g about 0.502, b 0, a 1; if fewer than four numbers are
        // found, the rest keep Color.black's 0,0,0,1.
        string[] components = c.Split(new []{ ',', '(', ')' });

        int channel = 0;
        int val = 0;
        Color color = Color.black;
        for (int i = 0; i < components.Length; i++) {
            if (int.TryParse(components[i], out val)) {
                color[channel] = val / 255f;
                channel++;
            }
        }

        return color;
    }

    public static Color ParseColorFloats(string c) {
        string[] components = c.Split(new []{ ',', '(', ')' });

        int channel = 0;
        float val = 0;
        Color color = Color.black;
        for (int i = 0; i < components.Length; i++) {
            if (float.TryParse(components[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out val)) {
                color[channel] = val;
                channel++;
            }
        }

        return color;
    }
}
