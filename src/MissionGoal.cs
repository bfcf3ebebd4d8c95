/*
 * Holds one mission goal's fixed data (type, title and description keys, reward, threshold,
 * optional icon) and its progress flags. Reset and Achieve both clear newlyCreated and set
 * achieved before broadcasting their event, so listeners see the updated flags.
 */
using UnityEngine;

public class MissionGoal<T> {

	public readonly T type;

	public readonly string titleKey;
	public readonly string descriptionKey;
	public readonly SecureInt reward;
	public readonly SecureInt threshold;
	public readonly Texture2D icon;

	public bool achieved { get; private set; }
	public bool newlyCreated { get; private set; }

	public MissionGoal(T type, string titleKey, string descriptionKey, SecureInt reward, SecureInt threshold, Texture2D icon = null) {
		this.type = type;

		this.titleKey = titleKey;
		this.descriptionKey = descriptionKey;
		this.reward = reward;
		this.threshold = threshold;
		this.icon = icon;

		achieved = false;
		newlyCreated = true;
	}


	public void Reset() {
		newlyCreated = false;
		achieved = false;

		GameEvents.Invoke(new GoalResetEvent<T>(this));
	}

	public void Achieve() {
		newlyCreated = false;
		achieved = true;

		GameEvents.Invoke(new GoalAchievedEvent<T>(this));
	}
}
