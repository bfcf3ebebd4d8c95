/*
 * Shows a loading screen that streams and preloads the "Game" scene, drawing a progress bar and
 * then a start button that lets the loaded scene activate. Activate starts the LoadImpl coroutine,
 * which writes progress and showPlayButton. OnGUI reads both on every GUI pass and, on click,
 * releases the pending AsyncOperation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DemoLoadingScreen : DependentInterfaceScreen {

	private const string LEVEL_NAME = "Game";
	private float progress = 0;
	[SerializeField] private ProgressBar progressBar;
	[SerializeField] private Texture2D backgroundTexture;
	private AsyncOperation asynch;
	private bool showPlayButton;

	#region operations on dependencies

	private List<InterfaceDependency> FindDependencies(){
		return new List<InterfaceDependency>();
	}

	#endregion

	public override List<InterfaceDependency> OnDefineDependencies(){
		return FindDependencies();
	}

	#region actions when screen activates

	protected override void Activate() {
        base.Activate();
        Options.Manager.Get<Options.Quality>().ApplyExpensive();

        StartCoroutine(LoadImpl());
	}

	private IEnumerator LoadImpl() {
        progress = 0;

        Timer testingTimer = new Timer(3.0f);

		// Phase one fills 0 to 0.7 of the bar while the level is still streaming. In the editor it
		// also keeps waiting while the three-second timer converts to true, and shows the timer's
		// progress instead.
		while (!Application.CanStreamedLevelBeLoaded(LEVEL_NAME) || (Application.isEditor && testingTimer)) {
			yield return null;
			progress = Application.GetStreamProgressForLevel(LEVEL_NAME) * 0.7f;
			if (Application.isEditor) {
                progress = testingTimer.progress * 0.7f;
			}
		}

		progress = 0.7f;
		
		if (asynch == null) {
			asynch = Application.LoadLevelAsync(LEVEL_NAME);
			// Holding activation makes Unity stop the load at 0.9 progress, so the scene only
			// switches when the start button sets this back to true.
			asynch.allowSceneActivation = false;
		}

		while (asynch.progress < 0.9f) {
			// Rescales 0..0.9 onto the last 0.3 of the bar: asynch.progress 0.45 gives 0.7 + 0.5 *
			// 0.3 = 0.85.
			progress = 0.7f + (asynch.progress / 0.9f * 0.3f);
			yield return null;
		}

		showPlayButton = true;
	}

    private void OnGUI () {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundTexture, ScaleMode.ScaleAndCrop);

        if (showPlayButton) {
            if (GUI.Button(GUISystem.Master.Get(GUISystem.generic.button_bottom_right), Localization.Translate("game","start_button"))) {
                asynch.allowSceneActivation = true;
            }
        } else {
            progressBar.Draw(GUISystem.loading_screen.progress_bar, progress);
        }
    }
	#endregion
}
