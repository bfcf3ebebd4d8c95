/*
 * Draws the options popup on every GUI call: a title, two quality toggles, music and effect
 * sliders, and a close button. Each control reads its current value from the instance that
 * Options.Manager shares, and writes back only when the player changes it. The setters, which
 * write to PlayerPrefs and reapply the quality level or the channel volume, therefore run only
 * then.
 */
using Options;
using UnityEngine;

// Graphics quality (high or low) and the music and sound effect volumes.
public class OptionsMenu : PopupMenu {
	protected override void DrawGUI() {
		HobbitUI.BackgroundPanel(HobbitUI.BackgroundPanelStyle.POPUP, GUISystem.Master.Get(GUISystem.generic.backdrop));
		HobbitUI.Label(HobbitUI.LabelStyle.MENU_TITLE, GUISystem.Master.Get(GUISystem.generic.title), Localization.Translate("game", "options_button"), HobbitUI.GradientType.TYPE1);

		Quality quality = Manager.Get<Quality>();
		string value = quality.Value;
		HobbitUI.Label(HobbitUI.LabelStyle.MENU_SUBTITLE, GUISystem.Master.Get(GUISystem.options_screen.graphics_quality_header), Localization.Translate("game", "graphics_quality"));
		// A click on the level already chosen is skipped, since each set reapplies the quality
		// level and raises onValueChanged.
		if (HobbitUI.ToggleGroup(HobbitUI.ToggleStyle.SETTINGS, HobbitUI.ToggleStyle.TEXT, GUISystem.Master.Get(GUISystem.options_screen.graphics_quality_high_radiobtn), GUISystem.Master.Get(GUISystem.options_screen.graphics_quality_high_clickablearea), GUISystem.Master.Get(GUISystem.options_screen.graphics_quality_high_text), value == "high", Localization.Translate("game", "high")) && value != "high") {
			quality.Value = "high";
		}
		if (HobbitUI.ToggleGroup(HobbitUI.ToggleStyle.SETTINGS, HobbitUI.ToggleStyle.TEXT, GUISystem.Master.Get(GUISystem.options_screen.graphics_quality_low_radiobtn), GUISystem.Master.Get(GUISystem.options_screen.graphics_quality_low_clickablearea), GUISystem.Master.Get(GUISystem.options_screen.graphics_quality_low_text), value == "low", Localization.Translate("game", "low")) && value != "low") {
			quality.Value = "low";
		}

		HobbitUI.Label(HobbitUI.LabelStyle.MENU_SUBTITLE, GUISystem.Master.Get(GUISystem.options_screen.music_volume_slider_header), Localization.Translate("game", "music_volume"));
		Volume(Manager.Get<MusicVolume>(), GUISystem.options_screen.music_volume_slider);
		HobbitUI.Label(HobbitUI.LabelStyle.MENU_SUBTITLE, GUISystem.Master.Get(GUISystem.options_screen.sfx_volume_slider_header), Localization.Translate("game", "sfx_volume"));
		Volume(Manager.Get<SoundEffectVolume>(), GUISystem.options_screen.sfx_volume_slider);

		// Close hides the popup, and it is not drawn again until Show or Toggle is called.
		if (HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_CENTER, GUISystem.Master.Get(GUISystem.generic.button_bottom_center), GUISystem.Master.Get(GUISystem.generic.button_bottom_center_clickable), GUISystem.Master.Get(GUISystem.generic.button_bottom_center_label), Localization.Translate("game", "close_button"))) {
			Close();
		}
	}

	/// <summary>
	/// Draws one slider between the option's Min and Max. The comparison with the stored value
	/// keeps an untouched slider from writing to PlayerPrefs on every GUI call.
	/// </summary>
	private void Volume(VolumeOption option, GUISystem.options_screen slider) {
		float value = HobbitUI.Slider(HobbitUI.SliderStyle.PERCENTAGE, GUISystem.Master.Get(slider), option.Value, option.Min, option.Max);
		if (value != option.Value) {
			option.Value = value;
		}
	}
}
