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
	// The authored layout is not written: one canvas per GUISystem enum, one rectangle per member, each in its own cell.
	private static void BuildLayout()
	{
		var enums = typeof(GUISystem.Master).Assembly.GetTypes().Where(t => t.IsEnum && !t.IsNested && t.Namespace == "GUISystem").ToList();
		int columns = (int)Math.Ceiling(Math.Sqrt(enums.Sum(e => Enum.GetNames(e).Length)));
		float w = Screen.width / columns, h = Screen.height / columns;
		int cell = 0;
		foreach (var e in enums)
		{
			var canvasObject = new GameObject(e.Name);
			canvasObject.SetActive(false);
			var canvas = canvasObject.AddComponent<GUISystem.Canvas>();
			canvas.SetBasis(new Rect(0, 0, Screen.width, Screen.height));
			foreach (string member in Enum.GetNames(e))
			{
				var rectangle = new GameObject(member).AddComponent<GUISystem.Rectangle>();
				canvas.Add(rectangle);
				rectangle.Init(canvas);
				rectangle.basisRect = new Rect(cell % columns * w + 1, cell / columns * h + 1, w - 2, h - 2);
				cell++;
			}
			canvasObject.SetActive(true);
		}
	}

	private static void ClickOn(Enum member)
	{
		Rect r = GUISystem.Master.Get(member);
		HostInput.Click(r.center.x, r.center.y);
		Host.Step(3);
	}

	private static void Set(object target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null)
			{
				f.SetValue(target, value);
				return;
			}
		}
		throw new ArgumentException(field);
	}

	private static T AddScreen<T>(InterfaceManager manager) where T : InterfaceScreen
	{
		var go = new GameObject(typeof(T).Name);
		go.transform.parent = manager.transform;
		return go.AddComponent<T>();
	}

	private static void AddTransition(InterfaceManager manager, InterfaceScreen from, string eventName, InterfaceScreen to)
	{
		manager.transitions.Add(new InterfaceManager.Transition { from = from, eventName = eventName, to = to });
	}

	private static T AddTagged<T>(string tag) where T : Component
	{
		var go = new GameObject(tag);
		go.tag = tag;
		return go.AddComponent<T>();
	}

	private static string Text(string key)
	{
		return Localization.Translate("game", key).ToLower();
	}

	// The ride's part of the game level: GameState with its pause key, the pause menu and the popups.
	private static InterfaceManager GameLevel(out GameState game, out PauseMenu pause)
	{
		BuildLayout();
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
		BuildLayout();
		typeof(IntroScreen).GetField("visited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		var manager = World.Add<InterfaceManager>("Interface");
		var intro = AddScreen<IntroScreen>(manager);
		var menu = AddScreen<MainMenu>(manager);
		manager.firstScreen = intro;
		AddTransition(manager, intro, "Next", menu);
		Host.Step(2);
		Assert.True(manager.IsActive("IntroScreen"));

		ClickOn(GUISystem.intro_screen.start_button);
		Host.Run(0.3f);
		Assert.True(manager.IsActive("IntroScreen"));
		Host.Run(0.5f);
		Assert.True(manager.IsActive("MainMenu"));
		Assert.True(World.Drawn(Text("play_button")));
		Assert.False(intro.enabled);
	}

	[Fact]
	public void MainMenuOpensTheLeaderboardAndComesBack()
	{
		World.Clear();
		BuildLayout();
		var manager = World.Add<InterfaceManager>("Interface");
		var menu = AddScreen<MainMenu>(manager);
		var leaderboard = AddScreen<LeaderboardScreen>(manager);
		manager.firstScreen = menu;
		AddTransition(manager, menu, "Leaderboard", leaderboard);
		AddTransition(manager, leaderboard, "Next", menu);
		Host.Step(2);

		ClickOn(GUISystem.mainmenu.button4_clickable);
		Assert.True(manager.IsActive("LeaderboardScreen"));
		Assert.False(World.Drawn(Text("play_button")));

		ClickOn(GUISystem.leaderboards.close_click);
		Assert.True(manager.IsActive("MainMenu"));
		Assert.True(World.Drawn(Text("play_button")));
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
		for (int i = 0; i < 2; i++)
		{
			var step = World.Add<ObjectActivationInitializer>();
			var own = new List<GameObject> { new GameObject(), new GameObject() };
			own.ForEach(o => o.SetActive(false));
			objects.AddRange(own);
			Set(step, "objects", own);
			initializers.Add(step);
		}
		Set(loading, "initializers", initializers);

		var seen = new List<float>();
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
		Assert.Equal(seen.OrderBy(p => p), seen);
		Assert.Equal(1f, loading.progress);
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
		Host.LevelBuilder = name => loads.Add(name);
		Host.Step(2);
		pause.Pause();
		Host.Step();

		ClickOn(GUISystem.pausepopup.button5_clickable);
		Assert.True(World.Drawn(Text("confirmation_confirm")));
		ClickOn(GUISystem.confirmation_popup.confirmation_cancel);
		Assert.False(World.Drawn(Text("confirmation_confirm")));
		Assert.True(manager.IsActive("GameState"));

		ClickOn(GUISystem.pausepopup.button5_clickable);
		ClickOn(GUISystem.confirmation_popup.confirmation_confirm);
		Assert.Single(loads);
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

		HostInput.PressKey(KeyCode.Escape);
		Host.Step(2);
		Assert.True(pause.paused);
		HostInput.PressKey(KeyCode.Escape);
		Host.Step(2);
		Assert.False(pause.paused);

		GameEvents.Invoke(new GameFinishedEvent());
		Assert.True(manager.IsActive("GameFinished"));
		HostInput.PressKey(KeyCode.Escape);
		Host.Step(2);
		Assert.False(pause.paused);
	}

	[Fact]
	public void PausingStopsTimeAndResumingKeepsOtherModifiers()
	{
		World.Clear();
		GameState game;
		PauseMenu pause;
		GameLevel(out game, out pause);
		var slowMotion = new GameObject("SlowMotion");
		TimeManager.AddTimeModifier(slowMotion, 0.5f);
		Host.Step(2);

		HostInput.PressKey(KeyCode.Escape);
		Host.Step(2);
		Assert.Equal(0f, Time.timeScale);

		ClickOn(GUISystem.pausepopup.button_1_clickable);
		Assert.False(pause.paused);
		Assert.Equal(0.5f, Time.timeScale);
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

		ClickOn(GUISystem.pausepopup.button2_clickable);
		Assert.True(World.Drawn(Text("respawn_help")));
		ClickOn(GUISystem.pausepopup.button2_clickable);
		Assert.False(World.Drawn(Text("respawn_help")));
	}

	[Fact]
	public void OptionsMenuSetsQualityAndCloses()
	{
		World.Clear();
		BuildLayout();
		var manager = World.Add<InterfaceManager>("Interface");
		manager.firstScreen = AddScreen<MainMenu>(manager);
		AddTagged<OptionsMenu>("OptionsMenu");
		Options.Manager.Get<Options.Quality>().Value = "high";
		Host.Step(2);

		ClickOn(GUISystem.mainmenu.button2_clickable);
		ClickOn(GUISystem.options_screen.graphics_quality_low_clickablearea);
		Assert.Equal("low", Options.Manager.Get<Options.Quality>().Value);

		ClickOn(GUISystem.generic.button_bottom_center_clickable);
		Assert.False(World.Drawn(Text("graphics_quality")));
	}
}
