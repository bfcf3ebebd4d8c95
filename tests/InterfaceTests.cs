/*
 * Each test starts with World.Clear and builds its own interface in code. It adds an
 * InterfaceManager with screen children, its firstScreen and from-event-to transitions, then steps
 * the host so the manager enters the first screen. Input arrives as World.ClickOn on GUISystem
 * layout ids, HostInput keys and clicks, or GameEvents. Results are read through IsActive,
 * World.Drawn of lowercased translations, Time.timeScale and component fields. Init.BuildLayout
 * comes first whenever a test clicks layout ids or draws layout text. The helpers share no state
 * except the World they fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EngineHost;
using UnityEngine;
using Xunit;

// The interface flow: screens and transitions built in code as Init builds them, driven by injected clicks and keys.
public class InterfaceTests
{
	/// <summary>
	/// The screen's object is named after its type, which is the name the tests pass to IsActive,
	/// such as "MainMenu".
	/// </summary>
	private static T AddScreen<T>(InterfaceManager manager) where T : InterfaceScreen
	{
		var go = new GameObject(typeof(T).Name);
		go.transform.parent = manager.transform;
		return go.AddComponent<T>();
	}

	private static void AddTransition(InterfaceManager manager, InterfaceScreen from, string eventName, InterfaceScreen to)
	{
		// Adds one transition: when eventName fires while from is active, the manager moves to to.
		manager.transitions.Add(new InterfaceManager.Transition { from = from, eventName = eventName, to = to });
	}

	/// <summary>
	/// Creates an object whose name and tag are both tag, with one component of type T.
	/// </summary>
	private static T AddTagged<T>(string tag) where T : Component
	{
		var go = new GameObject(tag);
		go.tag = tag;
		return go.AddComponent<T>();
	}

	private static string Text(string key)
	{
		// The menu screens are compared against the lowercased translation from the "game" sheet.
		return Localization.Translate("game", key).ToLower();
	}

	// The ride's part of the game level: GameState with its pause key, the pause menu and the popups.
	private static InterfaceManager GameLevel(out GameState game, out PauseMenu pause)
	{
		Init.BuildLayout();
		// currentGoals is static, so it is reset to an empty list to keep goals from earlier tests
		// out of the popups.
		GoalManager.currentGoals = new List<MissionGoal<MissionType>>();
		var manager = World.Add<InterfaceManager>("Interface");
		manager.gameObject.AddComponent<DependencyManager>();
		game = AddScreen<GameState>(manager);
		manager.firstScreen = game;
		pause = AddTagged<PauseMenu>("PauseMenu");
		AddTagged<ConfirmationMenu>("ConfirmationMenu");
		AddTagged<ControlsMenu>("ControlsMenu");
		return manager;
	}

	[Fact]
	public void IntroStartFadesIntoTheMainMenu()
	{
		World.Clear();
		Init.BuildLayout();
		// The static visited flag keeps its value between tests, so reflection sets it back to
		// false before the intro is built.
		typeof(IntroScreen).GetField("visited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		var manager = World.Add<InterfaceManager>("Interface");
		var intro = AddScreen<IntroScreen>(manager);
		var menu = AddScreen<MainMenu>(manager);
		manager.firstScreen = intro;
		AddTransition(manager, intro, "Next", menu);
		// Two steps let the manager enter firstScreen before any click.
		Host.Step(2);
		Assert.True(manager.IsActive("IntroScreen"));

		World.ClickOn(GUISystem.intro_screen.start_button);
		Host.Run(0.3f);
		// At 0.3 s after the click the intro is still fading. By 0.8 s the main menu is active, so
		// the fade ends between those times.
		Assert.True(manager.IsActive("IntroScreen"));
		Host.Run(0.5f);
		Assert.True(manager.IsActive("MainMenu"));
		Assert.True(World.Drawn(Text("play_button")));
		Assert.False(intro.enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MainMenuOpensTheLeaderboardAndComesBack()
	{
		World.Clear();
		Init.BuildLayout();
		var manager = World.Add<InterfaceManager>("Interface");
		var menu = AddScreen<MainMenu>(manager);
		var leaderboard = AddScreen<LeaderboardScreen>(manager);
		manager.firstScreen = menu;
		AddTransition(manager, menu, "Leaderboard", leaderboard);
		AddTransition(manager, leaderboard, "Next", menu);
		Host.Step(2);

		World.ClickOn(GUISystem.mainmenu.button4_clickable);
		// No step runs between the click and the check, so the click itself carries the manager
		// through the transition.
		Assert.True(manager.IsActive("LeaderboardScreen"));
		Assert.False(World.Drawn(Text("play_button")));

		World.ClickOn(GUISystem.leaderboards.close_click);
		Assert.True(manager.IsActive("MainMenu"));
		Assert.True(World.Drawn(Text("play_button")));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelInitializationRunsItsInitializersInOrderThenSendsNext()
	{
		World.Clear();
		var manager = World.Add<InterfaceManager>("Interface");
		var loading = AddScreen<LevelInitialization>(manager);
		var game = AddScreen<Game>(manager);
		manager.firstScreen = loading;
		AddTransition(manager, loading, "Next", game);
		var objects = new List<GameObject>();
		var initializers = new List<Initializer>();
		// Two ObjectActivationInitializer steps each get two inactive objects: objects 0 and 1
		// belong to the first step, and 2 and 3 to the second.
		for (int i = 0; i < 2; i++)
		{
			var step = World.Add<ObjectActivationInitializer>();
			var own = new List<GameObject> { new GameObject("a"), new GameObject("b") };
			own.ForEach(o => o.SetActive(false));
			objects.AddRange(own);
			World.Set(step, "objects", own);
			initializers.Add(step);
		}
		World.Set(loading, "initializers", initializers);

		var seen = new List<float>();
		// The 20-step cap makes a loading that never finishes fail the test instead of looping
		// forever.
		while (!manager.IsActive("Game") && seen.Count < 20)
		{
			Host.Step();
			// The second step's objects only once the first step's are all active.
			Assert.True(!objects[2].activeSelf || objects[1].activeSelf);
			seen.Add(loading.progress);
		}

		Assert.True(manager.IsActive("Game"));
		Assert.True(objects.All(o => o.activeSelf));
		// Finished steps count 1/2 each and the running one by its own progress: half of the second step is 0.75.
		Assert.Contains(0.75f, seen);
		// Sorting leaves the list unchanged only if progress never went down.
		Assert.Equal(seen.OrderBy(p => p), seen);
		Assert.Equal(1f, loading.progress);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PlayAgainAsksForConfirmationFirst()
	{
		World.Clear();
		GameState game;
		PauseMenu pause;
		var manager = GameLevel(out game, out pause);
		var playAgain = AddScreen<PlayAgainScreen>(manager);
		AddTransition(manager, game, "PlayAgain", playAgain);
		var loads = new List<string>();
		// The builder records each loaded level name, so the count of loads can be checked.
		Host.LevelBuilder = name => { loads.Add(name); new GameObject("Init").AddComponent<Init>(); };
		Host.Step(2);
		pause.Pause();
		Host.Step();

		// Play again on the pause popup first opens the confirmation popup.
		World.ClickOn(GUISystem.pausepopup.button5_clickable);
		Assert.True(World.Drawn(Text("confirmation_confirm")));
		// Cancelling closes the popup, loads nothing and leaves the ride in GameState.
		World.ClickOn(GUISystem.confirmation_popup.confirmation_cancel);
		Assert.False(World.Drawn(Text("confirmation_confirm")));
		Assert.True(manager.IsActive("GameState"));

		World.ClickOn(GUISystem.pausepopup.button5_clickable);
		World.ClickOn(GUISystem.confirmation_popup.confirmation_confirm);
		// Confirming loads exactly one level.
		Assert.Single(loads);
		// The paused menu went with the level: the new level's start fade runs the ride in time again.
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PauseKeyWorksOnlyWhileTheGameStateIsActive()
	{
		World.Clear();
		GameState game;
		PauseMenu pause;
		var manager = GameLevel(out game, out pause);
		var finished = AddScreen<GameFinished>(manager);
		AddTransition(manager, game, "Finished", finished);
		Host.Step(2);

		// Escape toggles the pause menu; two steps after each press let the key be handled.
		HostInput.PressKey(KeyCode.Escape);
		Host.Step(2);
		Assert.True(pause.paused);
		HostInput.PressKey(KeyCode.Escape);
		Host.Step(2);
		Assert.False(pause.paused);

		// The event moves the manager to GameFinished through the "Finished" transition without
		// any step in between.
		GameEvents.Invoke(new GameFinishedEvent());
		Assert.True(manager.IsActive("GameFinished"));
		HostInput.PressKey(KeyCode.Escape);
		Host.Step(2);
		// Outside GameState, Escape no longer opens the pause menu.
		Assert.False(pause.paused);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PausingStopsTimeAndResumingKeepsOtherModifiers()
	{
		World.Clear();
		GameState game;
		PauseMenu pause;
		GameLevel(out game, out pause);
		var slowMotion = new GameObject("SlowMotion");
		// A 0.5 modifier is registered under its own object before pausing.
		TimeManager.AddTimeModifier(slowMotion, 0.5f);
		Host.Step(2);

		HostInput.PressKey(KeyCode.Escape);
		Host.Step(2);
		Assert.Equal(0f, Time.timeScale);

		World.ClickOn(GUISystem.pausepopup.button_1_clickable);
		Assert.False(pause.paused);
		// Resuming removes only the pause's effect, so the slow motion's 0.5 comes back instead of
		// 1.
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PauseMenuTogglesTheControlsHelp()
	{
		World.Clear();
		GameState game;
		PauseMenu pause;
		GameLevel(out game, out pause);
		Host.Step(2);
		pause.Pause();
		Host.Step();

		// The second pause button shows the controls help on the first click and hides it on the
		// second.
		World.ClickOn(GUISystem.pausepopup.button2_clickable);
		Assert.True(World.Drawn(Text("respawn_help")));
		World.ClickOn(GUISystem.pausepopup.button2_clickable);
		Assert.False(World.Drawn(Text("respawn_help")));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OptionsMenuSetsQualityAndCloses()
	{
		World.Clear();
		Init.BuildLayout();
		var manager = World.Add<InterfaceManager>("Interface");
		manager.firstScreen = AddScreen<MainMenu>(manager);
		AddTagged<OptionsMenu>("OptionsMenu");
		// Setting "high" first lets the click on low show up as a change.
		Options.Manager.Get<Options.Quality>().Value = "high";
		Host.Step(2);

		World.ClickOn(GUISystem.mainmenu.button2_clickable);
		World.ClickOn(GUISystem.options_screen.graphics_quality_low_clickablearea);
		Assert.Equal("low", Options.Manager.Get<Options.Quality>().Value);

		// The bottom-centre button closes the options, so the graphics_quality text is no longer
		// drawn.
		World.ClickOn(GUISystem.generic.button_bottom_center_clickable);
		Assert.False(World.Drawn(Text("graphics_quality")));
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Draws a percentage slider 200 wide at the screen's origin over the range 0 to 100 and keeps
	/// the value it returns each frame.
	/// </summary>
	private class PercentSlider : MonoBehaviour
	{
		public float value;

		private void OnGUI()
		{
			value = HobbitUI.Slider(HobbitUI.SliderStyle.PERCENTAGE, new Rect(0f, 0f, 200f, 20f), value, 0f, 100f);
		}
	}

	[Fact]
	public void ASliderGivesTheValueOfItsOwnRangeWhereItIsClicked()
	{
		World.Clear();
		PercentSlider slider = World.Add<PercentSlider>();
		Host.Step();

		// Clicking at x 150 on a slider 200 wide at x 0 is 150 / 200 = 0.75 of the range, so with
		// 0 to 100 the value is 75.
		HostInput.Click(150f, 10f);
		Host.Step(3);
		Assert.Equal(75f, slider.value, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LayoutRectanglesFollowTheirContextAfterAResizeAndAfterAReparent()
	{
		World.Clear();
		Init.BuildLayout();
		Host.Step();
		GUISystem.Rectangle panel = GUISystem.Master.Get(GUISystem.generic.backdrop);
		GUISystem.Rectangle inner = GUISystem.Master.Get(GUISystem.generic.title);
		panel.basisRect = new Rect(100f, 100f, 200f, 100f);
		inner.Reparent(panel);
		inner.basisRect = new Rect(100f, 100f, 100f, 50f);

		// After the resize every coordinate is doubled: the panel's basis (100, 100, 200, 100)
		// becomes (200, 200, 400, 200), and the reparented inner (100, 100, 100, 50) becomes (200,
		// 200, 200, 100).
		Screen.SetResolution(2048, 1536, false);
		Host.Step();
		Assert.Equal(new Rect(200f, 200f, 400f, 200f), (Rect)panel);
		Assert.Equal(new Rect(200f, 200f, 200f, 100f), (Rect)inner);

		// A rect authored after the resize is placed in the resized screen.
		panel.basisRect = new Rect(50f, 50f, 100f, 100f);
		// (50, 50, 100, 100) doubled is (100, 100, 200, 200).
		Assert.Equal(new Rect(100f, 100f, 200f, 200f), (Rect)panel);
		Assert.Empty(Host.Errors);
	}
}
