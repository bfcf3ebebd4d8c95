/*
 * A popup that shows the controls help. Each input has an image in its own pause_screen rect, with
 * localized text beside it. Dodge and respawn each get two labels: the text on the key and the
 * help line. A close button is placed at the bottom.
 */
using UnityEngine;

// The controls help: move, shoot, dodge and respawn with their keys.
public class ControlsMenu : PopupMenu {
	/// <summary>
	/// Shown next to the move help.
	/// </summary>
	[SerializeField] private Texture2D arrows;
	/// <summary>
	/// Shown next to the shoot help.
	/// </summary>
	[SerializeField] private Texture2D leftMouse;
	/// <summary>
	/// One texture serves both the space key and the R key; only the rect and the scale mode
	/// differ.
	/// </summary>
	[SerializeField] private Texture2D key;

	protected override void DrawGUI() {
		HobbitUI.BackgroundPanel(HobbitUI.BackgroundPanelStyle.POPUP, GUISystem.Master.Get(GUISystem.generic.backdrop));
		HobbitUI.Label(HobbitUI.LabelStyle.MENU_TITLE, GUISystem.Master.Get(GUISystem.generic.title), Localization.Translate("game", "controls_button"), HobbitUI.GradientType.TYPE1);

		GUI.DrawTexture(GUISystem.Master.Get(GUISystem.pause_screen.arrows), arrows, ScaleMode.ScaleToFit);
		HobbitUI.Label(HobbitUI.LabelStyle.MENU_TEXT, GUISystem.Master.Get(GUISystem.pause_screen.move_help), Localization.Translate("game", "move_help"));

		GUI.DrawTexture(GUISystem.Master.Get(GUISystem.pause_screen.left_mouse), leftMouse, ScaleMode.ScaleToFit);
		HobbitUI.Label(HobbitUI.LabelStyle.MENU_TEXT, GUISystem.Master.Get(GUISystem.pause_screen.shoot_help), Localization.Translate("game", "shoot_help"));

		// StretchToFill bends the key image to the exact shape of the space rect. The R key below
		// uses ScaleToFit and keeps the image's proportions.
		GUI.DrawTexture(GUISystem.Master.Get(GUISystem.pause_screen.space), key, ScaleMode.StretchToFill);
		HobbitUI.Label(HobbitUI.LabelStyle.MENU_TEXT, GUISystem.Master.Get(GUISystem.pause_screen.space_text), Localization.Translate("game", "space_text"));
		// Each key gets two labels: space_text is drawn in its own rect beside the dodge help.
		HobbitUI.Label(HobbitUI.LabelStyle.MENU_TEXT, GUISystem.Master.Get(GUISystem.pause_screen.dodge_help), Localization.Translate("game", "dodge_help"));

		GUI.DrawTexture(GUISystem.Master.Get(GUISystem.pause_screen.r_key), key, ScaleMode.ScaleToFit);
		HobbitUI.Label(HobbitUI.LabelStyle.MENU_TEXT, GUISystem.Master.Get(GUISystem.pause_screen.r_text), Localization.Translate("game", "r_text"));
		HobbitUI.Label(HobbitUI.LabelStyle.MENU_TEXT, GUISystem.Master.Get(GUISystem.pause_screen.respawn_help), Localization.Translate("game", "respawn_help"));

		// This Button overload takes separate generic rects named for the button, its clickable
		// area and its label, rather than the single rect the other menus pass.
		if (HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_CENTER, GUISystem.Master.Get(GUISystem.generic.button_bottom_center), GUISystem.Master.Get(GUISystem.generic.button_bottom_center_clickable), GUISystem.Master.Get(GUISystem.generic.button_bottom_center_label), Localization.Translate("game", "close_button"))) {
			Close();
		}
	}
}
