using EngineHost;
using UnityEngine;
using Xunit;

// Texts by sheet and key from the shipped data, as the screens draw them.
public class LocalizationTests
{
	[Fact]
	public void GoalsPopupFillsTheThresholdAndShowsAMissingKeyItself()
	{
		World.Clear();
		World.BuildLayout();
		// The game level played directly: the goal monitors fall back to their debugging goals.
		GoalManager.currentGoals = null;
		World.Add<GoalMonitorManager>();
		GameObject menuObject = new GameObject("GoalsMenu");
		menuObject.tag = "GoalsMenu";
		menuObject.AddComponent<GoalsMenu>().Show();
		Host.Step();

		Assert.True(World.Drawn("ride 200 metres without hitting an obstacle"));
		Assert.True(World.Drawn("agility_default_goal (localization only works when running full game)"));
	}

	[Fact]
	public void GetBoolReadsTheSettingsAndFallsBackToTheDefault()
	{
		World.Clear();
		Assert.False(Localization.GetBool("settings", "disable_facebook", true));
		Assert.False(Localization.GetBool("settings", "disable_highscore", true));
		Assert.True(Localization.GetBool("settings", "no_such_setting", true));
	}
}
