/*
 * A popup that lists the current goals. Each goal from GoalManager.currentGoals is drawn into the
 * next row of goal rects: a panel with the goal's icon on it, a header, and a description. Title
 * and description are localized from the goal's keys, with its threshold passed as text. A button
 * at the bottom closes it.
 */
using System.Collections.Generic;
using UnityEngine;

// The goals of this ride, as the loading screen showed them.
public class GoalsMenu : PopupMenu {
	/// <summary>
	/// Three rows, one per goal slot. Each row holds the panel/icon rect, the header rect and the
	/// description rect, in that order, so the layout covers up to three goals.
	/// </summary>
	private List<List<GUISystem.goals_screen>> goalRects = new List<List<GUISystem.goals_screen>> {
		new List<GUISystem.goals_screen> { GUISystem.goals_screen.goal_1, GUISystem.goals_screen.goal_1_header, GUISystem.goals_screen.goal_1_description },
		new List<GUISystem.goals_screen> { GUISystem.goals_screen.goal_2, GUISystem.goals_screen.goal_2_header, GUISystem.goals_screen.goal_2_description },
		new List<GUISystem.goals_screen> { GUISystem.goals_screen.goal_3, GUISystem.goals_screen.goal_3_header, GUISystem.goals_screen.goal_3_description }
	};

	protected override void DrawGUI() {
		HobbitUI.BackgroundPanel(HobbitUI.BackgroundPanelStyle.POPUP, GUISystem.Master.Get(GUISystem.goals_screen.area));
		HobbitUI.Label(HobbitUI.LabelStyle.MENU_TITLE, GUISystem.Master.Get(GUISystem.goals_screen.header), Localization.Translate("game", "goals_button"), HobbitUI.GradientType.TYPE1);

		// Counts goals in enumeration order to pick the row; the first goal uses goal_1 rects, the
		// second goal_2, and so on.
		int goalIndex = 0;
		foreach (MissionGoal<MissionType> goal in GoalManager.currentGoals) {
			HobbitUI.BackgroundPanel(HobbitUI.BackgroundPanelStyle.POPUP, GUISystem.Master.Get(goalRects[goalIndex][0]));
			// The icon is drawn over the panel in the same rect, and only for goals that have one.
			if (goal.icon != null) {
				GUI.DrawTexture(GUISystem.Master.Get(goalRects[goalIndex][0]), goal.icon);
			}
			// The threshold is converted with ToString and passed to Translate alongside the key,
			// both for the title and for the description.
			HobbitUI.Label(HobbitUI.LabelStyle.MENU_SUBTITLE, GUISystem.Master.Get(goalRects[goalIndex][1]), Localization.Translate("missiongoals", goal.titleKey, goal.threshold.ToString()));
			HobbitUI.Label(HobbitUI.LabelStyle.MENU_TEXT, GUISystem.Master.Get(goalRects[goalIndex][2]), Localization.Translate("missiongoals", goal.descriptionKey, goal.threshold.ToString()));
			goalIndex++;
		}

		if (HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_CENTER, GUISystem.Master.Get(GUISystem.goals_screen.finished_button), Localization.Translate("game", "close_button"))) {
			Close();
		}
	}
}
