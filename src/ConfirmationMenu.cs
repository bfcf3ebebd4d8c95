/*
 * A popup that asks the player to confirm before leaving. ToggleEvent stores which request to
 * raise, then toggles the popup. When the player confirms, the popup closes and raises a
 * ReplayEvent or a RequestMainMenuEvent through GameEvents, depending on the stored name. Cancel
 * only closes it.
 */
using UnityEngine;

// Asks before leaving the ride: confirm raises the event asked for ("PlayAgain" or "MainMenu"), cancel closes.
public class ConfirmationMenu : PopupMenu {
	/// <summary>
	/// Kept between frames and read only when confirm is clicked, so a later ToggleEvent replaces
	/// the pending choice.
	/// </summary>
	private string eventName;

	public void ToggleEvent(string eventName) {
		this.eventName = eventName;
		Toggle();
	}

	protected override void DrawGUI() {
		HobbitUI.BackgroundPanel(HobbitUI.BackgroundPanelStyle.POPUP, GUISystem.Master.Get(GUISystem.confirmation_popup.popup_background));
		HobbitUI.Label(HobbitUI.LabelStyle.MENU_TEXT, GUISystem.Master.Get(GUISystem.confirmation_popup.confirmation_text), Localization.Translate("game", "confirmation_text"));

		if (HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_CENTER, GUISystem.Master.Get(GUISystem.confirmation_popup.confirmation_confirm), Localization.Translate("game", "confirmation_confirm"))) {
			// The popup closes before the event is raised, whichever event it is.
			Close();
			if (eventName == "PlayAgain") {
				GameEvents.Invoke(new ReplayEvent());
			} else if (eventName == "MainMenu") {
				GameEvents.Invoke(new RequestMainMenuEvent());
			}
		}
		if (HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_CENTER, GUISystem.Master.Get(GUISystem.confirmation_popup.confirmation_cancel), Localization.Translate("game", "confirmation_cancel"))) {
			Close();
		}
	}
}
