/*
 * Shows the mission complete overlay. Activation starts a five-second timer and disables the HUD,
 * and deactivation re-enables it. OnGUI fades in a dark backdrop, frame and text, then sends
 * "Next" once the timer expires.
 */
using System;
using UnityEngine;

public class GameFinished : InterfaceScreen
{
    private const float FADE_IN_TIME = 2.5f;

	public GUIStyleAsset textStyle;

	private Timer timer;

    [SerializeField]
    private Texture2D frame;

	protected override void Activate() {
		base.Activate();
		timer = new Timer(5.0f);
        GameEvents.Invoke<DisableHudEvent>(new DisableHudEvent(true, this));
    }

    protected override void Deactivate() {
		base.Deactivate();
        GameEvents.Invoke<DisableHudEvent>(new DisableHudEvent(false, this));
    }

    private void OnGUI() {
        // Only repaint passes draw or check the timer, so layout and input events never trigger
        // "Next".
        if (Event.current.type != EventType.Repaint)
            return;

		if(timer.expired){
			SendEvent("Next");
		}

		// Alpha ramps from 0 to 1 as timer.time goes from 0 to 2.5: at 1.25 it is 0.5, giving a
		// backdrop alpha of 0.35.
		float a = Mathf.Clamp01(timer.time / FADE_IN_TIME);

        Imaging.DrawGUIRect(new Rect(0, 0, Screen.width, Screen.height), new Color(0, 0, 0, a * 0.7f));

        GUI.contentColor = new Color(1, 1, 1, a);
		GUI.DrawTexture(GUISystem.Master.Get(GUISystem.hud.gameover), frame,ScaleMode.StretchToFill);
        ButtonUtils.LabelWithDropShadow(GUISystem.Master.Get(GUISystem.hud.finish_text), Localization.Translate("game","mission_complete").ToUpper(), textStyle.guiStyle);
    }
}
