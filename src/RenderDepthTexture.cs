using UnityEngine;

[ExecuteInEditMode]

/// <summary>
/// Renders depth texture.
/// </summary>
public class RenderDepthTexture : MonoBehaviour 
{
	/// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
    protected void Update()
    {
        //If the camera exists
        Camera current = Camera.current;
        if (current != null)
        {
            //Set the current camera's depthTextureMode as render depth texture
            current.depthTextureMode = DepthTextureMode.Depth;
        }

        //Disable this script if not in editor
        if (!Application.isEditor)
            this.enabled = false;
    }
}
