/*
 * Keeps a material's _Cube texture filled with a cubemap rendered from this object's position,
 * using a hidden, disabled camera that sees only layerMask. Start renders all six faces;
 * LateUpdate then refreshes one face per frame or all six, while doUpdates is true.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RenderCubemapToMaterial : MonoBehaviour 
{
	[SerializeField]
	private LayerMask layerMask;
	
	[SerializeField]
	private Material targetMaterial;
	
	private Camera cam;
	
	private RenderTexture rTex;
	
	[SerializeField]
	private int cubemapSize = 128;

	private int cachedCubemapSize;
	
	[SerializeField]
	private bool oneFacePerFrame = true;

	public bool doUpdates = true;
	
	private void Start() 
	{
		UpdateCubemap(63);
	}
	
	private void LateUpdate() {
		
		if(doUpdates == true)
		{	
			if (oneFacePerFrame) 
			{
				// Cycles faces by frame count: frame 13 gives face 1 and mask 2, so each face
				// refreshes every six frames.
				int faceToRender = Time.frameCount % 6;
				int faceMask = 1 << faceToRender;
				UpdateCubemap(faceMask);
			} else {
				UpdateCubemap(63); // all six faces
			}
		}
	}

	private void UpdateCubemap (int faceMask) {
		if (!cam) {
			GameObject go = new GameObject("CubemapCamera", typeof(Camera));
			go.hideFlags = HideFlags.HideAndDontSave;
			go.transform.position = transform.position;
			go.transform.rotation = Quaternion.identity;
			cam = go.camera;
			cam.farClipPlane = 100; // don't render very far into cubemap
			cam.cullingMask = layerMask.value;
			cam.enabled = false;
		}

		// A changed cubemapSize rebuilds the texture and rebinds it to the material.
		if (!rTex || cubemapSize != cachedCubemapSize) {
			if (rTex) DestroyImmediate(rTex);
			rTex = new RenderTexture(cubemapSize, cubemapSize, 8);
			rTex.isCubemap = true;
			rTex.hideFlags = HideFlags.HideAndDontSave;
			rTex.filterMode = FilterMode.Bilinear;
			targetMaterial.SetTexture("_Cube", rTex);
			cachedCubemapSize = cubemapSize;
		}
		
		cam.transform.position = transform.position;
		cam.RenderToCubemap(rTex, faceMask);
	}
	
	private void OnDisable()
	{
		if (cam) DestroyImmediate(cam.gameObject);
		DestroyImmediate(rTex);
	}
}
