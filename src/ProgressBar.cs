/*
 * A serialized progress bar that lazily builds its own material from the given shader and
 * textures. On each draw it sets the fill level and blend width, then draws into a registered
 * GUISystem rectangle.
 */
using UnityEngine;
using System;

[Serializable]
public class ProgressBar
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
    private Texture2D mask;

    private Material mat;

    /// <summary>
    /// Called only from Draw, on first use. The textures are bound once here, and later draws
    /// change only two float properties.
    /// </summary>
    Material CreateMaterial()
	{
		Material material = new Material(shader);
        material.name = "Progress bar: " + shader.name;
        material.SetFloat("_AlphaCut", 1);
        material.SetFloat("_BlendSize", blendSize);
        material.SetTexture("_Background", background);
        material.SetTexture("_Foreground", foreground);
        material.SetTexture("_Mask", mask);

        return material;	
	}

    public void Draw(Enum rectangle, float progress)
    {
        Draw(rectangle, progress, blendSize);
    }

    public void Draw(Enum rectangle, float progress, float blendSize)
    {
        if (mat == null)
        {
            mat = CreateMaterial();
        }

        // A zero fill also zeroes the blend width.
        if (progress == 0) blendSize = 0;

        mat.SetFloat("_AlphaCut", progress);
        mat.SetFloat("_Blend", blendSize);

        GUIUtils.Draw(GUISystem.Master.Get(rectangle), mat);
    }

}
