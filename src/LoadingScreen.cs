/*
 * Shows a loading screen that first waits for the goal download, picks three goals and shows them,
 * then streams and preloads the "Game" level while a progress bar fills, and finally offers back
 * and start buttons. Activate resets showGoals and starts the LoadImpl coroutine, which is the
 * only code that sets progress, showGoals and showPlayButton; OnGUI reads those fields every
 * frame. The level loads with scene activation held back, so it stays pending until the start
 * button allows it.
 */
using Options;
using UnityEngine;

public class LoadingScreen : InterfaceScreen
{
	private const string LEVEL_NAME = "Game";

	/// <summary>
	/// Fill passed to the progress bar, from 0 to 1: it is 0.1 once goals are ready, 0.1 to 0.7
	/// while the level streams, and 0.7 to 1.0 while the async load runs.
	/// </summary>
	private float progress;

	[SerializeField]
	private ProgressBar progressBar;

	[SerializeField]
	private Texture2D backgroundTexture;

	[SerializeField]
	private GUIStyleAsset buttonStyle;

	[SerializeField]
	private GUIStyleAsset goalTitleStyle;

	[SerializeField]
	private GUIStyleAsset title;

	[SerializeField]
	private GUIStyleAsset goalDescStyle;

	[SerializeField]
	private Texture2D gradient;

	/// <summary>
	/// Pending level load, kept across activations, so returning through the back button and
	/// activating again reuses it instead of starting a second load.
	/// </summary>
	private AsyncOperation asynch;

	private bool showPlayButton;

	private bool showGoals;

	/// <summary>
	/// One entry per goal slot, each holding the layout ids for the icon panel, the header and the
	/// description in that order; OnGUI indexes it by goal position, so it can draw at most three
	/// current goals.
	/// </summary>
	private System.Collections.Generic.List<System.Collections.Generic.List<GUISystem.loading_screen>> goalRects = new System.Collections.Generic.List<System.Collections.Generic.List<GUISystem.loading_screen>>
	{
		new System.Collections.Generic.List<GUISystem.loading_screen>
		{
			GUISystem.loading_screen.goal_1,
			GUISystem.loading_screen.goal_1_header,
			GUISystem.loading_screen.goal_1_description
		},
		new System.Collections.Generic.List<GUISystem.loading_screen>
		{
			GUISystem.loading_screen.goal_2,
			GUISystem.loading_screen.goal_2_header,
			GUISystem.loading_screen.goal_2_description
		},
		new System.Collections.Generic.List<GUISystem.loading_screen>
		{
			GUISystem.loading_screen.goal_3,
			GUISystem.loading_screen.goal_3_header,
			GUISystem.loading_screen.goal_3_description
		}
	};

	private void Start()
	{
		GoalManager.instance.Download();
	}

	protected override void Activate()
	{
		base.Activate();
		showGoals = false;
		Manager.Get<Quality>().ApplyExpensive();
		StartCoroutine(LoadImpl());
	}

	private System.Collections.IEnumerator LoadImpl()
	{
		progress = 0f;

		// Download is also called from Start; this loop keeps yielding it until the downloaded
		// flag is set.
		while (!GoalManager.instance.downloaded)
		{
			yield return GoalManager.instance.Download();
		}

		GoalManager.AssignGoals(3);

		progress = 0.1f;
		showGoals = true;

		Timer testingTimer = new Timer(3f, true);

		// In the editor the loop also runs while the 3-second timer still tests true, and the
		// shown progress follows the timer instead of the stream.
		while (!Application.CanStreamedLevelBeLoaded(LEVEL_NAME) || (Application.isEditor && testingTimer))
		{
			yield return null;
			// Stream progress from 0 to 1 maps onto 0.1 to 0.7; for example, 0.5 gives 0.1 + 0.3 =
			// 0.4.
			progress = 0.1f + Application.GetStreamProgressForLevel(LEVEL_NAME) * 0.6f;

			if (Application.isEditor)
			{
				progress = 0.1f + testingTimer.progress * 0.6f;
			}
		}

		progress = 0.7f;

		if (asynch == null)
		{
			asynch = Application.LoadLevelAsync(LEVEL_NAME);
			// With activation off, Unity holds AsyncOperation.progress at 0.9 until activation is
			// allowed, so the next loop ends at 0.9.
			asynch.allowSceneActivation = false;
		}

		while (asynch.progress < 0.9f)
		{
			// Rescales 0 to 0.9 onto 0.7 to 1.0: a reported 0.45 gives 0.7 + 0.5 × 0.3 = 0.85.
			progress = 0.7f + asynch.progress / 0.9f * 0.3f;
			yield return null;
		}

		showPlayButton = true;
	}

	private void OnGUI()
	{
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), backgroundTexture, ScaleMode.ScaleAndCrop);

		if (showGoals)
		{
			GUI.Box(GUISystem.Master.Get(GUISystem.loading_screen.goal_area), string.Empty);
			TextUtils.LabelWithOverlay(GUISystem.Master.Get(GUISystem.loading_screen.goal_explanation), Localization.Translate("game", "goal_explanation"), title, gradient, 0.8f);

			int goalIndex = 0;

			foreach (MissionGoal<MissionType> missionGoal in GoalManager.currentGoals)
			{
				HobbitUI.BackgroundPanel(HobbitUI.BackgroundPanelStyle.POPUP, GUISystem.Master.Get(goalRects[goalIndex][0]));
				GUI.DrawTexture(GUISystem.Master.Get(goalRects[goalIndex][0]), missionGoal.icon);
				TextUtils.Label(GUISystem.Master.Get(goalRects[goalIndex][1]), Localization.Translate("missiongoals", missionGoal.titleKey, new string[]
				{
					missionGoal.threshold.ToString()
				}), goalTitleStyle.guiStyle, 1f);
				TextUtils.Label(GUISystem.Master.Get(goalRects[goalIndex][2]), Localization.Translate("missiongoals", missionGoal.descriptionKey, new string[]
				{
					missionGoal.threshold.ToString()
				}), goalDescStyle.guiStyle, 1f);
				goalIndex++;
			}
		}

		if (showPlayButton)
		{
			if (HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_CENTER, GUISystem.Master.Get(GUISystem.loading_screen.back), GUISystem.Master.Get(GUISystem.loading_screen.back_clickable), GUISystem.Master.Get(GUISystem.loading_screen.back_text), Localization.Translate("game", "main_menu_button"), HobbitUI.GradientType.TYPE2))
			{
				SendEvent("Previous");
				HobbitAnalytics.TrackButtonClick("loadingscreen", "back");
			}

			if (HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_CENTER, GUISystem.Master.Get(GUISystem.loading_screen.next), GUISystem.Master.Get(GUISystem.loading_screen.next_clickable), GUISystem.Master.Get(GUISystem.loading_screen.next_text), Localization.Translate("game", "start_button"), HobbitUI.GradientType.TYPE2))
			{
				// Allowing activation completes the level switch that was held at 0.9.
				asynch.allowSceneActivation = true;
				HobbitAnalytics.TrackButtonClick("loadingscreen", "next");
			}
		}
		else
		{
			TextUtils.LabelWithOverlay(GUISystem.Master.Get(GUISystem.loading_screen.progress_bar_title), Localization.Translate("game", "loading_feedback"), title, gradient, 0.8f);
			progressBar.Draw(GUISystem.loading_screen.progress_bar, progress);
		}
	}
}
