/*
 * HUD toggle bound to fullscreen mode. Pressing F calls ForceClick, which flips the state and
 * fires onClick just as a mouse click would.
 */
using UnityEngine;

public class MenuBarScreen : AVButton {

    public override Rect Rectangle {
        get { return GUISystem.Master.Get(GUISystem.hud.menubar_screen); }
    }

    public override bool IsOn {
        get {
            return Screen.fullScreen;
        }
        set {
            // The guard avoids calling SetFullScreen when the requested state already matches
            // Screen.fullScreen.
            if (value != IsOn) {
                FullScreen.SetFullScreen(value);
            }
        }
    }

    protected void Update() {
        if(Input.GetKeyDown(KeyCode.F)) {
            ForceClick();
        }
    }
}
