/*
 * The camera settings of one quality level (SwitchCameraSettingsOnQuality).
 */
[System.Serializable]
public class CameraSetting
{
	public string qualityLevelName;
	public bool sunShaftsEnabled;
	public bool realtimeReflectionEnabled;
	public float secondCameraDistance;
}
