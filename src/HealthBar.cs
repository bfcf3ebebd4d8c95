/*
 * A serialized health bar that feeds fill levels to a shader material and draws it into a
 * registered GUISystem rectangle. Below a low-health threshold it tints the bar with a blinking
 * overlay color and plays a warning sound once per blink cycle.
 */
using UnityEngine;
using System;

[Serializable]
public class HealthBar
{
    [SerializeField]
    private Shader shader;
    [SerializeField]
    private float blendSize;
    [SerializeField]
    private Texture2D foreground;
    [SerializeField]
    private Texture2D background;
    [SerializeField]
    private Texture2D midground;
    [SerializeField]
    private Texture2D mask;
    [SerializeField]
    private Material mat;
    [SerializeField]
    private AudioAsset warningSound;

    [SerializeField]
    private float blinkThreshold = 0.25f;
    [SerializeField]
    private Color blinkColor = new Color(0.1f, 0, 0, 1);
    [SerializeField]
    private AnimationCurve blinkCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));

    private Material _material;

    /// <summary>
    /// -1 cannot match a rounded loop count while time runs forward, so the first low-health frame
    /// plays the sound.
    /// </summary>
    private int numLoops = -1;

    /// <summary>
    /// Clones the assigned material on first access, so each bar sets its own progress values
    /// without changing the shared asset.
    /// </summary>
    public Material material
    {
        get
        {
            if (_material == null)
            {
                _material = new Material(mat);
            }
            return _material;
        }
    }

    public void Draw(Enum rectangle, float progress, float midProgress)
    {
        Draw(rectangle, progress, midProgress, blendSize);
    }

    public void Draw(Enum rectangle, float progress, float midProgress, float blendSize)
    {
        // An empty bar gets no blend edge.
        if (progress == 0) blendSize = 0;

        material.SetFloat("_ForegroundProgress", progress);
        material.SetFloat("_MidgroundProgress", midProgress);
        material.SetFloat("_BlendSize", blendSize);

        // Transparent white means no overlay unless the blink below applies.
        Color finalColor = new Color(1, 1, 1, 0);

        if (progress < blinkThreshold)
        {
            float start = blinkCurve.keys[0].time;
            float end = blinkCurve.keys[blinkCurve.keys.Length - 1].time;
            float t = Math.Cycle(Time.time, start, end);
            finalColor = Color.Lerp(finalColor, blinkColor, blinkCurve.Evaluate(t));

            // Play a sound on the right modulus
            int numLoops = Mathf.RoundToInt(Time.time / (end - start));
            if (this.numLoops != numLoops)
            {
                this.numLoops = numLoops;
                AudioPlayer.Blast(warningSound);
            }
        }

        if (material.HasProperty("_ColorOverlay"))
            material.SetColor("_ColorOverlay", finalColor);

        GUIUtils.Draw(GUISystem.Master.Get(rectangle), material);
    }

}
