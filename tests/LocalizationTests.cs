/*
 * The tests read texts as a player sees them: the goals menu is drawn from current goals and
 * checked with World.Drawn. The settings sheet is read through Localization.GetBool, which needs
 * no level.
 */
using System.Collections.Generic;
using EngineHost;
using UnityEngine;
using Xunit;

// Texts by sheet and key from the shipped data, as the screens draw them.
public class LocalizationTests
{
	[Fact]
	public void GoalsPopupFillsInTheThresholdAndShowsAMissingKeyItself()
	{
		World.Clear();
		Init.BuildLayout();
		// dodger_hard_goal has no translation, so the menu draws the key itself while its
		// description is still filled with 3.
		GoalManager.currentGoals = new List<MissionGoal<MissionType>>
		{
			new MissionGoal<MissionType>(MissionType.combat, "combat_goal", "combat_description", 500, 12, null),
			new MissionGoal<MissionType>(MissionType.dodger, "dodger_hard_goal", "dodger_description", 400, 3, null)
		};
		World.Add<GoalsMenu>().Show();
		Host.Step();

		Assert.True(World.Drawn("warrior"));
		Assert.True(World.Drawn("kill 12 enemies"));
		Assert.True(World.Drawn("dodger_hard_goal"));
		Assert.True(World.Drawn("finish hit by no more than 3 arrows"));
	}

	[Fact]
	public void GetBoolReadsTheSettingsAndFallsBackToTheDefault()
	{
		World.Clear();
		// The shipped settings set both of these to false, which overrides the true default; a
		// name that is not present returns the default.
		Assert.False(Localization.GetBool("settings", "disable_facebook", true));
		Assert.False(Localization.GetBool("settings", "disable_highscore", true));
		Assert.True(Localization.GetBool("settings", "no_such_setting", true));
	}
}
