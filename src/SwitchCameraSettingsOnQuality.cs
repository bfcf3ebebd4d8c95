/*
 * Applies a camera profile whenever the active quality level changes: Update compares level names,
 * and ApplyChange copies the matching entry into the sun shafts, cubemap updates and the split
 * between main and distance cameras.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwitchCameraSettingsOnQuality : MonoBehaviour
{
    [SerializeField]
    private Camera mainCam;
    [SerializeField]
    private Camera distanceCam;
    [SerializeField] 
    private List<CameraSetting> settings = new List<CameraSetting>();

    private string currentQualitySetting;
    private SunShafts _ss;
    private RenderCubemapToMaterial _cubemapRenderer;

    /// <summary>
    /// Example: with secondCameraDistance 500, the main camera ends at 500 and the distance camera
    /// starts at 499.999, so their ranges overlap slightly.
    /// </summary>
    private float camOverlapValue = 0.001f;

    private SunShafts ss
    {
        get
        {
            if (_ss == null)
            {
                _ss = GetComponent<SunShafts>();
            }

            return _ss;
        }
    }

    private RenderCubemapToMaterial cubemapRenderer
    {
        get
        {
            if (_cubemapRenderer == null)
            {
                _cubemapRenderer = GetComponent<RenderCubemapToMaterial>();
            }

            return _cubemapRenderer;
        }
    }

	private void Start()
	{

	}

	private string prevQuality;
    private void Update()
    {
        currentQualitySetting = QualitySettings.names[QualitySettings.GetQualityLevel()];
        // prevQuality starts null, so the first Update always applies the current level.
        if(currentQualitySetting != prevQuality)
        {
            ApplyChange(currentQualitySetting);
            prevQuality = currentQualitySetting;
        }
    }

    private void ApplyChange(string settingName)
    {
        foreach(CameraSetting setting in settings)
        {
            // If several entries share the name, each is applied in order and the last wins; with
            // no match nothing changes.
            if(setting.qualityLevelName == settingName)
            {
                ss.enabled = setting.sunShaftsEnabled;
                cubemapRenderer.doUpdates = setting.realtimeReflectionEnabled;
                mainCam.farClipPlane = setting.secondCameraDistance;
                distanceCam.nearClipPlane = setting.secondCameraDistance - camOverlapValue;
            }
        }
    }

}
