/*
 * Draws the main menu: a full-screen background cropped to fill, an overlay, a localized title
 * image and a column of buttons. The play button raises the "Start" event and the leaderboard
 * button raises "Leaderboard", while options and controls open menus looked up by tag; every click
 * is also reported to analytics.
 */
using Options;
using UnityEngine;

public class MainMenu : InterfaceScreen
{
	[SerializeField]
	private GUIStyleAsset buttonStyle;

	[SerializeField]
	private GUIStyleAsset textStyle;

	[SerializeField]
	private Texture2D backgroundTexture;

	[SerializeField]
	private Texture2D overlayTexture;

	[SerializeField]
	private Texture2D gradient;

	protected override void Activate()
	{
		base.Activate();
		// The fader is set to its maxed state before FadeIn, so each activation starts the fade
		// from the same point.
		FaderOnGUI.Maxxed();
		FaderOnGUI.FadeIn();
	}

	protected void OnGUI()
	{
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), backgroundTexture, ScaleMode.ScaleAndCrop);
		GUI.DrawTexture(GUISystem.Master.Get(GUISystem.mainmenu.overlay), overlayTexture, ScaleMode.StretchToFill);
		GUI.DrawTexture(GUISystem.Master.Get(GUISystem.mainmenu.title_treatment), Localization.GetImage("game", "title_treatment"), ScaleMode.ScaleToFit);

		// Each HobbitUI.Button takes the drawn rect, a separate clickable rect and a text rect,
		// and its true result is treated as a click.
		if (HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_LEFT, GUISystem.Master.Get(GUISystem.mainmenu.button1), GUISystem.Master.Get(GUISystem.mainmenu.button_1_clickable), GUISystem.Master.Get(GUISystem.mainmenu.button_1_text), Localization.Translate("game", "play_button"), HobbitUI.GradientType.TYPE2))
		{
			SendEvent("Start");
			HobbitAnalytics.TrackButtonClick("mainmenu", "play");
		}

		if (HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_LEFT, GUISystem.Master.Get(GUISystem.mainmenu.button2), GUISystem.Master.Get(GUISystem.mainmenu.button2_clickable), GUISystem.Master.Get(GUISystem.mainmenu.button_2_text), Localization.Translate("game", "options_button"), HobbitUI.GradientType.TYPE2))
		{
			Hierarchy.GetComponentWithTag<OptionsMenu>("OptionsMenu").Show();
			HobbitAnalytics.TrackButtonClick("mainmenu", "options");
		}

		if (HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_LEFT, GUISystem.Master.Get(GUISystem.mainmenu.button3), GUISystem.Master.Get(GUISystem.mainmenu.button3_clickable), GUISystem.Master.Get(GUISystem.mainmenu.button_3_text), Localization.Translate("game", "controls_button"), HobbitUI.GradientType.TYPE2))
		{
			Hierarchy.GetComponentWithTag<ControlsMenu>("ControlsMenu").Show();
			HobbitAnalytics.TrackButtonClick("mainmenu", "controls");
		}

		// The leaderboard button appears only when the disable_highscore setting is false, which
		// is also the value used when the setting is absent.
		if (!Localization.GetBool("settings", "disable_highscore", false))
		{
			if (HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_LEFT, GUISystem.Master.Get(GUISystem.mainmenu.button4), GUISystem.Master.Get(GUISystem.mainmenu.button4_clickable), GUISystem.Master.Get(GUISystem.mainmenu.button_4_text), Localization.Translate("game", "leaderboard_button"), HobbitUI.GradientType.TYPE2))
			{
				SendEvent("Leaderboard");
				HobbitAnalytics.TrackButtonClick("mainmenu", "leaderboard");
			}
		}
	}
}
