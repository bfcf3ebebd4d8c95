/*
 * Shows the end-of-round results. It registers a zero time modifier, fades effects and voices to
 * silence, and animates the score counting up. Each achieved goal is then lit and its reward
 * counted into a bonus total; a wall-post bonus is counted in later. Unless a setting disables it,
 * it also tries to save the score to a server for the logged-in social user. AnimateScreen writes
 * the display fields that OnGUI reads, and the posting coroutines set the mode and status fields
 * that choose OnGUI's buttons and messages.
 */
using Options;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultScreen : InterfaceScreen
{
	/// <summary>
	/// State of one request: normal before any attempt, waiting while it runs, posted on success,
	/// and failed with error_key set.
	/// </summary>
	private enum Mode
	{
		normal,
		waiting,
		posted,
		failed
	}

	/// <summary>
	/// Which social action the screen offers: auto during the automatic attempt (no button), submit
	/// when a manual login is needed, post once the score is saved, and done after a successful
	/// wall post.
	/// </summary>
	private enum Status
	{
		auto,
		submit,
		post,
		done
	}

	private delegate void SubmitFunc();

	[SerializeField]
	private Texture2D backgroundTexture;

	[SerializeField]
	private Texture2D defaultIcon;

	[SerializeField]
	private GUIStyleAsset errorStyle;

	[SerializeField]
	private GUIStyleAsset bonusTitleStyle;

	[SerializeField]
	private GUIStyleAsset scoreTitleStyle;

	[SerializeField]
	private GUIStyleAsset scoreStyle;

	[SerializeField]
	private GUIStyleAsset bonusStyle;

	[SerializeField]
	private GUIStyleAsset buttonStyle;

	[SerializeField]
	private Texture2D backgroundPanel;

	[SerializeField]
	private Texture2D facebookIcon;

	[SerializeField]
	private GUIStyleAsset emptyButtonStyle;

	[SerializeField]
	private GUIStyleAsset postFeedbackStyle;

	[SerializeField]
	private AudioAsset counterAudio;

	[SerializeField]
	private AudioAsset goalSound;

	private string reward = "500";

	private Mode submit_mode;

	private Mode wallpost_mode;

	private Status status = Status.auto;

	/// <summary>
	/// Localization key of the latest failure; the submit and wall-post paths share it, and
	/// DrawButton shows it when its mode is failed.
	/// </summary>
	private string error_key = string.Empty;

	private int scoreVisual;

	private float goalAnim;

	private bool showExtra;

	/// <summary>
	/// The goal whose pop animation is running, or null; GrayGoals skips it, so only its lit
	/// version is drawn.
	/// </summary>
	private MissionGoal<MissionType> animatingGoal;

	/// <summary>
	/// Layout ids for each goal slot, icon rect then title rect, indexed by the goal's position in
	/// GoalManager.currentGoals.
	/// </summary>
	private List<System.Collections.Generic.List<GUISystem.result_screen>> goalRects = new List<System.Collections.Generic.List<GUISystem.result_screen>>
	{
		new System.Collections.Generic.List<GUISystem.result_screen>
		{
			GUISystem.result_screen.icon_1,
			GUISystem.result_screen.icon_1_desc
		},
		new System.Collections.Generic.List<GUISystem.result_screen>
		{
			GUISystem.result_screen.icon_2,
			GUISystem.result_screen.icon_2_desc
		},
		new System.Collections.Generic.List<GUISystem.result_screen>
		{
			GUISystem.result_screen.icon_3,
			GUISystem.result_screen.icon_3_desc
		}
	};

	/// <summary>
	/// Achieved goals in the order they were revealed; only the last one is scaled in LitGoals.
	/// </summary>
	private System.Collections.Generic.List<MissionGoal<MissionType>> lit = new System.Collections.Generic.List<MissionGoal<MissionType>>();

	/// <summary>
	/// Counting speed for every counter: a 6000-point base score takes 6000 / 3000 = 2 seconds.
	/// </summary>
	private float scorePerSecond = 3000f;

	private int bonusGoalScore;

	/// <summary>
	/// Channel volumes saved before muting; Deactivate writes them back through the volume options,
	/// and they stay 1 if nothing was saved.
	/// </summary>
	private float cachedSFX = 1f;

	private float cachedVoices = 1f;

	private Score score;

	/// <summary>
	/// Login request of the last successful score post; WallPostImpl reuses it to post the score
	/// again.
	/// </summary>
	private Request<Person> lastSubmit;

	protected override void Awake()
	{
		base.Awake();
		score = Hierarchy.GetComponentWithTag<Score>("Singletons");
	}

	protected override void Activate()
	{
		base.Activate();
		TimeManager.AddTimeModifier(this, 0f);
		StartCoroutine(AnimateScreen());
		// When the disable_facebook setting is true, no automatic post is tried; status then stays
		// auto, and OnGUI shows no social button.
		if (!Localization.GetBool("settings", "disable_facebook", false))
		{
			StartCoroutine("AttemptAutoPost");
		}
	}

	protected override void Deactivate()
	{
		base.Deactivate();
		TimeManager.RemoveTimeModifier(this);
		// Restores the volumes saved by AnimateScreen; that coroutine saves them before its first
		// yield, so they are already saved by the end of Activate.
		Manager.CreateOption<SoundEffectVolume>().Set(cachedSFX);
		Manager.CreateOption<VoiceVolume>().Set(cachedVoices);
	}

	private System.Collections.IEnumerator AnimateScreen()
	{
		// A half-second pause while the effect and voice channels fade to silence before counting
		// starts.
		Timer t = new Timer(0.5f, true);
		cachedSFX = Channel.GetChannel(Channel.Identifier.SFX).Volume;
		cachedVoices = Channel.GetChannel(Channel.Identifier.VOICES).Volume;
		Channel.GetChannel(Channel.Identifier.SFX).FadeVolume(0f, 0.5f);
		Channel.GetChannel(Channel.Identifier.VOICES).FadeVolume(0f, 0.5f);

		while (t)
		{
			yield return null;
		}

		AudioSource src = AudioPlayer.Blast(counterAudio).source;
		src.loop = true;

		if (score.baseScore > 0)
		{
			t = new Timer(score.baseScore / scorePerSecond, true);

			while (t)
			{
				// Linear count: with a baseScore of 6000 and timer progress 0.25, the display
				// shows 1500.
				scoreVisual = (int)Mathf.Lerp(0f, score.baseScore, t.progress);
				yield return null;
			}
		}

		src.Stop();
		scoreVisual = score.baseScore;
		bonusGoalScore = 0;

		// Handles each achieved goal in turn: its icon pops for 0.5 s with a sound, then its
		// reward counts into both the bonus and the total; a reward of 1500 counts for 0.5 s.
		foreach (MissionGoal<MissionType> goal in GoalManager.currentGoals)
		{
			if (goal.achieved)
			{
				animatingGoal = goal;
				showExtra = true;
				lit.Add(goal);

				AudioPlayer.Blast(goalSound);

				t = new Timer(0.5f, true);

				while (t)
				{
					goalAnim = t.progress;
					yield return null;
				}

				goalAnim = 1f;

				int baseScore = scoreVisual;
				int baseGoal = bonusGoalScore;
				int tgtScore = scoreVisual + goal.reward;
				t = new Timer(goal.reward / scorePerSecond, true);
				src = AudioPlayer.Blast(counterAudio).source;
				src.loop = true;

				while (t)
				{
					bonusGoalScore = (int)Mathf.Lerp(baseGoal, baseGoal + goal.reward, t.progress);
					scoreVisual = (int)Mathf.Lerp(baseScore, tgtScore, t.progress);
					yield return null;
				}

				src.Stop();
				scoreVisual = tgtScore;
				bonusGoalScore = baseGoal + goal.reward;
				animatingGoal = null;
			}
		}

		// Sets the display to the total minus any post bonus, so the final count ends exactly at
		// score.score.
		scoreVisual = score.score - score.postBonus;

		// Waits until a post bonus appears; DoWallPost calls score.SetPostScoreBonus before the
		// wall post, and this count then adds the bonus.
		while (score.postBonus <= 0)
		{
			yield return null;
		}

		int current = scoreVisual;
		int target = score.score;
		t = new Timer(score.postBonus / scorePerSecond, true);
		src = AudioPlayer.Blast(counterAudio).source;
		src.loop = true;

		while (t)
		{
			scoreVisual = (int)Mathf.Lerp(current, target, t.progress);
			yield return null;
		}

		src.Stop();
		scoreVisual = target;
	}

	private void DoScoreSubmit()
	{
		StartCoroutine("RequestFacebookUser");
		HobbitAnalytics.TrackButtonClick("resultmenu", "submit");
	}

	/// <summary>
	/// Automatic path: checks the connected status; if connected, it posts the score and sets
	/// status to post on success, or to submit for a manual login on failure or when no user is
	/// logged in.
	/// </summary>
	private System.Collections.IEnumerator AttemptAutoPost()
	{
		Debug.Log("[SOCIAL] Attempting auto-post");
		status = Status.auto;
		JSFacebookConnectedStatusRequest facebookRequest = new JSFacebookConnectedStatusRequest();
		yield return facebookRequest.Start();

		if (facebookRequest.state == RequestState.CANCELLED)
		{
			GameEvents.Invoke<FacebookEvent>(new FacebookEvent(FacebookEvent.Type.LOGIN_AUTO, false));
			status = Status.submit;
			error_key = "submit_error_cancelled";
			Debug.Log("[SOCIAL] no facebook user logged in");
		}
		else
		{
			GameEvents.Invoke<FacebookEvent>(new FacebookEvent(FacebookEvent.Type.LOGIN_AUTO, true));
			yield return StartCoroutine("PostScore", facebookRequest);

			if (submit_mode != Mode.failed)
			{
				status = Status.post;
				GameEvents.Invoke<FacebookEvent>(new FacebookEvent(FacebookEvent.Type.SUBMIT_SCORE, true));
			}
			else
			{
				status = Status.submit;
				GameEvents.Invoke<FacebookEvent>(new FacebookEvent(FacebookEvent.Type.SUBMIT_SCORE, false));
			}
		}
	}

	/// <summary>
	/// Manual path started by the submit button: it leaves fullscreen, requests the user, then
	/// posts as the automatic path does; submit_mode drives the button's waiting and failed states.
	/// </summary>
	private System.Collections.IEnumerator RequestFacebookUser()
	{
		Debug.Log("[SOCIAL] Manual login post");
		ExitFullscreen();
		submit_mode = Mode.waiting;

		JSFacebookUserRequest facebookRequest = new JSFacebookUserRequest();
		yield return facebookRequest.Start();

		if (facebookRequest.state == RequestState.CANCELLED)
		{
			GameEvents.Invoke<FacebookEvent>(new FacebookEvent(FacebookEvent.Type.LOGIN_MANUAL, false));
			submit_mode = Mode.failed;
			error_key = "submit_error_cancelled";
			Debug.Log("[SOCIAL] Manual login failed!");
		}
		else
		{
			GameEvents.Invoke<FacebookEvent>(new FacebookEvent(FacebookEvent.Type.LOGIN_MANUAL, true));
			yield return StartCoroutine("PostScore", facebookRequest);

			if (submit_mode != Mode.failed)
			{
				GameEvents.Invoke<FacebookEvent>(new FacebookEvent(FacebookEvent.Type.SUBMIT_SCORE, true));
				status = Status.post;
			}
			else
			{
				GameEvents.Invoke<FacebookEvent>(new FacebookEvent(FacebookEvent.Type.SUBMIT_SCORE, false));
				status = Status.submit;
			}
		}
	}

	private System.Collections.IEnumerator PostScore(Request<Person> facebookRequest)
	{
		string post = Web.API_BASE_URL + "index.php?module=game&method=save";
		Hashtable table = new Hashtable();
		// Form fields sent to the save method: user id, picture, name and the current total score.
		table.Add("fb_id", facebookRequest.result.id.ToString());
		table.Add("picture", facebookRequest.result.pictureUrl);
		table.Add("name", facebookRequest.result.name);
		table.Add("score", score.score.ToString());
		Debug.Log("[SOCIAL] posting for user: " + facebookRequest.result.name + " -> " + score.score);
		WWW call = Web.Call(post, table);
		yield return call;
		object reply = Web.ParseRequest(call);

		// Only the exact reply "RESPONSE_SUCCESS" counts as success; any other string, or a reply
		// that is not a string, counts as failure.
		if (reply as string != "RESPONSE_SUCCESS")
		{
			submit_mode = Mode.failed;
			error_key = "submit_error_connection";
			Debug.Log("[SOCIAL] posting failed!");
		}
		else
		{
			submit_mode = Mode.posted;
			lastSubmit = facebookRequest;
			Debug.Log("[SOCIAL] posting succeeded.");
		}
	}

	private void ExitFullscreen()
	{
		if (Screen.fullScreen)
		{
			FullScreen.SetFullScreen(false);
		}
	}

	private void DoWallPost()
	{
		// The bonus is applied before posting, so score.score already includes it when the
		// wall-post request and the second score post read it.
		score.SetPostScoreBonus();
		StartCoroutine("WallPostImpl");
		HobbitAnalytics.TrackButtonClick("resultmenu", "wallpost");
	}

	private System.Collections.IEnumerator WallPostImpl()
	{
		ExitFullscreen();
		wallpost_mode = Mode.waiting;
		JSWallPostRequest wallpostRequest = new JSWallPostRequest(score.score);
		yield return wallpostRequest.Start();

		if (wallpostRequest.result == WallPostResult.failed)
		{
			GameEvents.Invoke<FacebookEvent>(new FacebookEvent(FacebookEvent.Type.POST_TO_FACEBOOK, false));
			Debug.Log("[SOCIAL] Facebook post failed");
			wallpost_mode = Mode.failed;
			error_key = "postwall_error";
		}
		else
		{
			GameEvents.Invoke<FacebookEvent>(new FacebookEvent(FacebookEvent.Type.POST_TO_FACEBOOK, true));
			Debug.Log("[SOCIAL] Facebook post succeeded");
			wallpost_mode = Mode.posted;
			// On success the score is posted again for the stored user, so the saved total
			// includes the bonus; lastSubmit is set by then, because status becomes post only
			// after a successful PostScore.
			status = Status.done;
			StartCoroutine("PostScore", lastSubmit);
		}
	}

	/// <summary>
	/// Draws one social button and its feedback: the button is clickable in normal and failed
	/// modes, failed adds a red error label, waiting shows the in-progress text in the same rect,
	/// and posted shows nothing here.
	/// </summary>
	private void DrawButton(Mode mode, System.Enum button, System.Enum clickRect, System.Enum error, string buttonKey, string submittingKey, string submittedKey, string errorKey, SubmitFunc func, HobbitUI.ButtonStyle buttonStyle, GUIStyle buttonDoneStyle)
	{
		if (mode == Mode.normal || mode == Mode.failed)
		{
			if (HobbitUI.Button(buttonStyle, GUISystem.Master.Get(button), GUISystem.Master.Get(clickRect), GUISystem.Master.Get(button), Localization.Translate("game", buttonKey)))
			{
				func();
				// Returning early skips the feedback label on the frame of the click.
				return;
			}
		}

		if (mode == Mode.failed)
		{
			GUI.contentColor = Color.red * 0.8f;
			ButtonUtils.Label(GUISystem.Master.Get(error), Localization.Translate("game", errorKey), postFeedbackStyle.guiStyle, 1f, 1f, 0f);
			GUI.contentColor = Color.white;
		}
		else if (mode == Mode.waiting)
		{
			ButtonUtils.Label(GUISystem.Master.Get(error), Localization.Translate("game", submittingKey), postFeedbackStyle.guiStyle, 1f, 1f, 0f);
		}
	}

	/// <summary>
	/// Draws every goal except the animating one in gray, using defaultIcon when a goal has no
	/// icon; LitGoals then redraws achieved goals over them in full color.
	/// </summary>
	private void GrayGoals()
	{
		int goalIndex = 0;

		foreach (MissionGoal<MissionType> current in GoalManager.currentGoals)
		{
			if (animatingGoal != current)
			{
				Texture2D icon = current.icon ?? defaultIcon;
				GUI.color = Color.gray;
				GUI.DrawTexture(GUISystem.Master.Get(goalRects[goalIndex][0]), backgroundPanel);
				GUI.DrawTexture(GUISystem.Master.Get(goalRects[goalIndex][0]), icon);
				ButtonUtils.Label(GUISystem.Master.Get(goalRects[goalIndex][1]), Localization.Translate("missiongoals", current.titleKey), postFeedbackStyle.guiStyle, 1f, 1f, 0f);
				GUI.color = Color.white;
			}

			goalIndex++;
		}
	}

	private float IconScale(float f)
	{
		// Maps animation progress from 0 to 1 onto a scale that rises from 1 to 2 and back: f =
		// 0.5 gives 2·0.5 − 1 = 0, then −0 + 2 = 2, while f = 0 or 1 gives 1.
		f = f * 2f - 1f;
		f = -(f * f) + 2f;
		return f;
	}

	private void LitGoals()
	{
		int goalIndex = 0;

		foreach (MissionGoal<MissionType> current in GoalManager.currentGoals)
		{
			if (lit.Contains(current))
			{
				if (lit.IndexOf(current) == lit.Count - 1)
				{
					// Only the newest lit goal is scaled, around its rect's center; GUI.matrix is
					// reset to identity after each goal, so the scale never carries over to the
					// next drawing.
					GUIUtility.ScaleAroundPivot(IconScale(goalAnim) * Vector3.one, GUISystem.Master.Get(goalRects[goalIndex][0]).currentRect.center);
				}

				Texture2D icon = current.icon ?? defaultIcon;
				GUI.DrawTexture(GUISystem.Master.Get(goalRects[goalIndex][0]), backgroundPanel);
				GUI.DrawTexture(GUISystem.Master.Get(goalRects[goalIndex][0]), icon);
				ButtonUtils.Label(GUISystem.Master.Get(goalRects[goalIndex][1]), Localization.Translate("missiongoals", current.titleKey), postFeedbackStyle.guiStyle, 1f, 1f, 0f);
				GUI.matrix = Matrix4x4.identity;
			}

			goalIndex++;
		}
	}

	private void OnGUI()
	{
		GUI.depth = -150;
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), backgroundTexture, ScaleMode.StretchToFill);

		GrayGoals();
		LitGoals();

		if (showExtra)
		{
			TextUtils.Label(GUISystem.Master.Get(GUISystem.result_screen.bonus_title), Localization.Translate("game", "bonus_reward"), bonusTitleStyle, 1f);
			TextUtils.Label(GUISystem.Master.Get(GUISystem.result_screen.extra_bonus), bonusGoalScore.ToString(), bonusStyle, 1f);
		}

		TextUtils.Label(GUISystem.Master.Get(GUISystem.result_screen.total_score_text), Localization.Translate("game", "total_score_indicator"), scoreTitleStyle, 1f);
		TextUtils.Label(GUISystem.Master.Get(GUISystem.result_screen.score_field), scoreVisual.ToString(), scoreStyle.guiStyle, 1f);

		// Invites a wall post once the score is saved and no wall post has been tried;
		// DrawButton's feedback uses the same prompt rect.
		if (submit_mode == Mode.posted && wallpost_mode == Mode.normal)
		{
			ButtonUtils.Label(GUISystem.Master.Get(GUISystem.result_screen.submit_prompt), Localization.Translate("game", "post_score_invitation", new string[]
			{
				reward
			}), postFeedbackStyle.guiStyle, 1f, 1f, 0f);
		}

		if (status == Status.done)
		{
			ButtonUtils.Label(GUISystem.Master.Get(GUISystem.result_screen.submit_prompt), Localization.Translate("game", "wall_post_submitted", new string[]
			{
				reward
			}), postFeedbackStyle.guiStyle, 1f, 1f, 0f);
		}

		if (HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_CENTER, GUISystem.Master.Get(GUISystem.result_screen.main_menu_button), GUISystem.Master.Get(GUISystem.result_screen.main_menu_clickable), GUISystem.Master.Get(GUISystem.result_screen.main_menu_button), Localization.Translate("game", "main_menu_button")))
		{
			SendEvent("MainMenu");
			HobbitAnalytics.TrackButtonClick("resultmenu", "exit");
		}

		if (HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_CENTER, GUISystem.Master.Get(GUISystem.result_screen.play_again), GUISystem.Master.Get(GUISystem.result_screen.play_again_clickable), GUISystem.Master.Get(GUISystem.result_screen.play_again), Localization.Translate("game", "play_again_button")))
		{
			SendEvent("PlayAgain");
			HobbitAnalytics.TrackButtonClick("resultmenu", "retry");
		}

		// Social buttons appear only when the setting allows them, and none while status is auto
		// or done.
		if (!Localization.GetBool("settings", "disable_facebook", false))
		{
			if (status == Status.post)
			{
				GUI.DrawTexture(GUISystem.Master.Get(GUISystem.result_screen.facebook_icon), facebookIcon);
				DrawButton(wallpost_mode, GUISystem.result_screen.post_wall, GUISystem.result_screen.post_wall_clickable, GUISystem.result_screen.submit_prompt, "wall_post_button", "wall_post_submitting", "wall_post_submitted", error_key, new SubmitFunc(DoWallPost), HobbitUI.ButtonStyle.NO_BG, postFeedbackStyle.guiStyle);
			}
			else if (status == Status.submit)
			{
				DrawButton(submit_mode, GUISystem.result_screen.post_score, GUISystem.result_screen.post_score_clickable, GUISystem.result_screen.submit_prompt, "submit_score_button", "score_submitting", "score_submitted", error_key, new SubmitFunc(DoScoreSubmit), HobbitUI.ButtonStyle.HIGHLIGHTED_CENTER, postFeedbackStyle.guiStyle);
			}
		}
	}
}
