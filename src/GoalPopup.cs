/*
 * Pops up a notice for each achieved mission goal. Achievement events queue an entry after a
 * staggered delay and play a sound. OnGUI draws each entry at a position handed out by the shared
 * PlacementManager, and drops and unregisters entries once their five-second timer expires.
 * goalCount ties the two together by counting entries that are pending or shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GoalPopup : MonoBehaviour{
	private struct GoalEntry{
		public MissionGoal<MissionType> goal;
		public Timer timer;

		public GoalEntry(MissionGoal<MissionType> goal, float duration){
			this.goal = goal;
			this.timer = new Timer(duration);
		}
	}

	public const float POPUP_TIMER = 5.0f;
	[SerializeField]private GUIStyleAsset headerStyle;
	[SerializeField]private GUIStyleAsset headerStyle2;
	[SerializeField]private GUIStyleAsset textStyle;
	private int goalCount;
	public AudioAsset audio;
	
	private PlacementManager placement;
	private List<GoalEntry> entries = new List<GoalEntry>();
	private List<GoalEntry> del = new List<GoalEntry>();

	void Start(){
		placement = Hierarchy.GetComponentWithTag<PlacementManager>("PlacementManager");
		GameEvents.Subscribe<GoalAchievedEvent<MissionType>>(OnAchieved);
	}

	private void OnAchieved(GoalAchievedEvent<MissionType> evt){
		StartCoroutine(Achieve(evt.goal));
	}

	private IEnumerator Achieve(MissionGoal<MissionType> goal){
		goalCount++;
		// Each pending or shown goal adds 0.3 seconds, so two goals achieved together appear at
		// 0.3 and 0.6 seconds instead of at the same moment.
		yield return new WaitForSeconds(goalCount*0.3f);
		AudioPlayer.Blast(audio);
		entries.Add(new GoalEntry(goal, POPUP_TIMER));
	}
	
	void OnGUI(){
		if(Event.current.type != EventType.Repaint){
			return;
		}

		foreach(GoalEntry entry in entries){
			// PlacementManager keeps the offset it first hands out for each goal, so a popup stays
			// put until it is unregistered.
			Vector2 offset = placement.RequestOffset(entry.goal, GUISystem.Master.Get(GUISystem.hud.achivement_popup));
			Rect displayRect = GUISystem.Master.Get(GUISystem.hud.achivement_popup) + offset;
			HobbitUI.BackgroundPanel(HobbitUI.BackgroundPanelStyle.POPUP, displayRect);
			if(entry.goal.icon != null){
				GUI.DrawTexture(GUISystem.Master.Get(GUISystem.hud.achivement_icon) + offset, entry.goal.icon);
			}
			ButtonUtils.Label(GUISystem.Master.Get(GUISystem.hud.achivement_header) + offset, Localization.Translate("game", "goal_achieved"), headerStyle.guiStyle, 1f, 1f, 0f);
			ButtonUtils.Label(GUISystem.Master.Get(GUISystem.hud.achievment_description) + offset, Localization.Translate("missiongoals",entry.goal.titleKey, entry.goal.threshold.ToString()), headerStyle2.guiStyle, 1f, 1f, 0f);
			ButtonUtils.Label(GUISystem.Master.Get(GUISystem.hud.achivement_text) + offset, Localization.Translate("missiongoals",entry.goal.descriptionKey, entry.goal.threshold.ToString()), textStyle.guiStyle, 1f, 1f, 0f);
		}

		del.Clear();

		// Expired entries are gathered into del first because removing from entries inside its own
		// foreach would throw.
		foreach(GoalEntry entry in entries){
			if(entry.timer.expired){
				del.Add(entry);
			}
		}

		foreach(GoalEntry entry in del){
			// Decrementing here shortens the delay for goals achieved later, and unregistering
			// removes this rectangle from the stacking of new popups.
			goalCount--;
			placement.Unregister(entry.goal);
			entries.Remove(entry);
		}
	}
}
