/*
 * Shows the title screen once per run. Any click, on the start button or anywhere else on screen,
 * fades out and sends "Next", and later activations skip straight ahead.
 */
using System.Collections;
using UnityEngine;

public class IntroScreen : InterfaceScreen
{
    [SerializeField]
    private GUIStyleAsset buttonStyle = null;

	[SerializeField]private Texture2D backgroundTexture;
	[SerializeField]private Texture2D overlayTexture;

	private bool fading = false;
	
	/// <summary>
	/// Static, so it is shared by all instances and keeps its value when the screen is activated
	/// again.
	/// </summary>
	private static bool visited = false;

    protected override void Activate() {
        base.Activate();
		if(visited){
			SendEvent("Next");
		}
		visited = true;
    }

    void OnGUI() {

		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundTexture, ScaleMode.ScaleAndCrop);
		GUI.DrawTexture(GUISystem.Master.Get(GUISystem.intro_screen.overlay), overlayTexture, ScaleMode.StretchToFill);

		GUI.DrawTexture(GUISystem.Master.Get(GUISystem.intro_screen.title_treatment), Localization.GetImage("game", "title_treatment"), ScaleMode.ScaleToFit);

		bool clicked;

		clicked = HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_CENTER, GUISystem.Master.Get(GUISystem.intro_screen.start_button), GUISystem.Master.Get(GUISystem.intro_screen.start_button), GUISystem.Master.Get(GUISystem.intro_screen.start_button),Localization.Translate("game","intro_screen_start_button"), HobbitUI.GradientType.TYPE2);
		// An invisible full-screen button makes a click anywhere count as starting.
		clicked |= GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, GUIStyle.none);

		// The fading flag keeps repeated clicks during the fade from starting more coroutines or
		// analytics calls.
		if (clicked && !fading) {
			
			StartCoroutine(Next());
			HobbitAnalytics.TrackButtonClick("introscreen", "start");
		}
    }

	private IEnumerator Next() {
		fading = true;
		yield return FaderOnGUI.FadeOut();
		SendEvent("Next");
	}
}
