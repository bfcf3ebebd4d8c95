/**
 * The menu bar's buttons: sound mute, full screen and pause.
 */
public enum MenuBarButtonType
{
	AUDIO,
	SCREEN,
	PLAYBACK
}
