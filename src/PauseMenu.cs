/*
 * Draws the pause menu HUD element and controls pausing. SetPause is the one path that changes
 * state. Pausing registers a zero time modifier under this component and asks the HUD to disable,
 * and unpausing removes the modifier and re-enables the HUD. While paused, DrawGUI draws a dimmed
 * backdrop and six buttons that resume, open other menus or hand replay and exit to
 * ConfirmationMenu, then consumes input events.
 */
using UnityEngine;

public class PauseMenu: HUDElement{
	[SerializeField] private Texture2D backgroundImage;
	[SerializeField] private GUIStyleAsset pauseHeaderStyle;
	[SerializeField] private GUIStyleAsset buttonStyle;
	[SerializeField] private GUIStyleAsset textStyle;
	[SerializeField] private Texture2D gradient;

	private bool _paused;

	/// <summary>
	/// The setter only calls SetPause on a real change. Pause, Unpause and Toggle call it
	/// unconditionally, so they send the HUD event again even when the state already matches.
	/// </summary>
	public bool paused {
		get {
			return _paused;
		}
		set {
			if (value != _paused) {
				SetPause(value);
			}
		}
	}

	public void Pause() {
		SetPause(true);
	}

	public void Unpause() {
		SetPause(false);
	}

	public void Toggle() {
		SetPause(!paused);
	}

	private void SetPause(bool to) {
		_paused = to;
		if (to) {
			// The time modifier with a factor of 0 is registered under this component, and
			// RemoveTimeModifier(this) removes it by the same key.
			TimeManager.AddTimeModifier(this, 0f);
			GameEvents.Invoke<DisableHudEvent>(new DisableHudEvent(true, this));
		} else {
			TimeManager.RemoveTimeModifier(this);
			GameEvents.Invoke<DisableHudEvent>(new DisableHudEvent(false, this));
		}
	}

	protected   override void DrawGUI() {
		if (paused) {
			// A negative depth draws this GUI above controls with higher depth values.
			GUI.depth = -69;
			// Backdrop opacity follows the inherited alpha and reaches 0.6 at full alpha.
			Imaging.DrawGUIRect(new Rect(0, 0, Screen.width, Screen.height), new Color(0, 0, 0, 0.6f*alpha));
			GUI.DrawTexture(GUISystem.Master.Get(GUISystem.pausepopup.title_treatment), Localization.GetImage("game", "title_treatment"), ScaleMode.ScaleToFit);

			if(HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_LEFT,GUISystem.Master.Get(GUISystem.pausepopup.button1),GUISystem.Master.Get(GUISystem.pausepopup.button_1_clickable),GUISystem.Master.Get(GUISystem.pausepopup.button_1_text), Localization.Translate("game","resume_button"))){Unpause();HobbitAnalytics.TrackButtonClick("pausemenu", "resume");}
			if(HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_LEFT,GUISystem.Master.Get(GUISystem.pausepopup.button2),GUISystem.Master.Get(GUISystem.pausepopup.button2_clickable),GUISystem.Master.Get(GUISystem.pausepopup.button_2_text), Localization.Translate("game","controls_button"))){Hierarchy.GetComponentWithTag<ControlsMenu>("ControlsMenu").Toggle();HobbitAnalytics.TrackButtonClick("pausemenu", "controls");}
			if(HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_LEFT,GUISystem.Master.Get(GUISystem.pausepopup.button3),GUISystem.Master.Get(GUISystem.pausepopup.button3_clickable),GUISystem.Master.Get(GUISystem.pausepopup.button_3_text), Localization.Translate("game","options_button"))){Hierarchy.GetComponentWithTag<OptionsMenu>("OptionsMenu").Toggle();HobbitAnalytics.TrackButtonClick("pausemenu", "options");}
			if(HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_LEFT,GUISystem.Master.Get(GUISystem.pausepopup.button4),GUISystem.Master.Get(GUISystem.pausepopup.button4_clickable),GUISystem.Master.Get(GUISystem.pausepopup.button_4_text), Localization.Translate("game","goals_button"))){Hierarchy.GetComponentWithTag<GoalsMenu>("GoalsMenu").Toggle();HobbitAnalytics.TrackButtonClick("pausemenu", "goals");}
			// Replay and exit do not change the screen here. ConfirmationMenu receives the
			// "PlayAgain" or "MainMenu" event name through ToggleEvent instead.
			if(HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_LEFT,GUISystem.Master.Get(GUISystem.pausepopup.button5),GUISystem.Master.Get(GUISystem.pausepopup.button5_clickable),GUISystem.Master.Get(GUISystem.pausepopup.button_5_text), Localization.Translate("game","play_again_button"))){Hierarchy.GetComponentWithTag<ConfirmationMenu>("ConfirmationMenu").ToggleEvent("PlayAgain");HobbitAnalytics.TrackButtonClick("pausemenu", "retry");}
			if(HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_LEFT,GUISystem.Master.Get(GUISystem.pausepopup.button6),GUISystem.Master.Get(GUISystem.pausepopup.button6_clickable),GUISystem.Master.Get(GUISystem.pausepopup.button_6_text), Localization.Translate("game","main_menu_button"))){Hierarchy.GetComponentWithTag<ConfirmationMenu>("ConfirmationMenu").ToggleEvent("MainMenu");HobbitAnalytics.TrackButtonClick("pausemenu", "exit");}

			// Marking every non-repaint, non-layout event as used keeps clicks and keys from
			// reaching GUI code that handles them later in the pass while the menu is up.
			if(Event.current.type != EventType.Repaint && Event.current.type != EventType.Layout){
				Event.current.Use();
			}
		}
	}
}
