/*
 * HUD toggle that mirrors PauseMenu.paused. The menu is found once in Awake, and if none exists
 * the button reads as off and ignores clicks.
 */
using UnityEngine;

public class MenuBarPlayback : AVButton {
	private PauseMenu pauseMenu;

	public override Rect Rectangle {
        get { return GUISystem.Master.Get (GUISystem.hud.menubar_playback); }
	}

	public override bool IsOn {
		get { return pauseMenu == null ? false : pauseMenu.paused; }
		set {
			if (pauseMenu != null) 
			{
				pauseMenu.paused = value;
			}
		}
	}

	protected void Awake ()
    {
        pauseMenu = Hierarchy.GetComponentWithTag<PauseMenu>();
    }
}
