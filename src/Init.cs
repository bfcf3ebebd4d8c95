/*
 * Builds a whole level from code when it wakes. It lays out GUI canvases on a grid, creates the
 * kept singleton object once and adds a start fader. It then builds either the game screens and
 * HUD or the menu screens, chosen by the loaded level's name. Screens are children of one
 * InterfaceManager object and move between each other through named-event transitions, while
 * popups stand alone as tagged objects. Private serialized fields are filled by reflection through
 * Set, so a renamed field makes Set throw at run time.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/**
 * The start: the component each level holds. It builds what the level's scene held: the layout,
 * the objects kept across loads, the start fade, the level's interface with its screens and
 * transitions, the popups, the menu bar and the HUD, and sets the fields that the scene would have set.
 */
public class Init : MonoBehaviour
{
	void Awake()
	{
		BuildLayout();
		BuildKeptObjects();
		new GameObject("StartFader").AddComponent<StartFader>();
		// Only the level named exactly "Game" gets the gameplay screens; every other level gets
		// the menus.
		if (Application.loadedLevelName == "Game")
		{
			BuildGame();
		}
		else
		{
			BuildMenus();
		}
	}

	// The authored layout is not written: one canvas per GUISystem enum, one rectangle per member,
	// each in its own cell of a grid over the screen, so that no two overlap.
	public static void BuildLayout()
	{
		List<Type> enums = new List<Type>();
		int members = 0;
		// Counts the members of every top-level enum in the GUISystem namespace of the assembly
		// that holds GUISystem.Master.
		foreach (Type type in typeof(GUISystem.Master).Assembly.GetTypes())
		{
			if (type.IsEnum && !type.IsNested && type.Namespace == "GUISystem")
			{
				enums.Add(type);
				members += Enum.GetNames(type).Length;
			}
		}
		int columns = Mathf.CeilToInt(Mathf.Sqrt(members));
		// Screen sizes and columns are ints, so cell sizes are whole pixels rounded down: 10
		// members give 4 columns and, on a 1920x1080 screen, 480x270 cells.
		float width = Screen.width / columns, height = Screen.height / columns;
		int cell = 0;
		foreach (Type type in enums)
		{
			GameObject canvasObject = new GameObject(type.Name);
			// Kept inactive until all its rectangles are added and placed, so the canvas wakes
			// only once it is filled.
			canvasObject.SetActive(false);
			GUISystem.Canvas canvas = canvasObject.AddComponent<GUISystem.Canvas>();
			canvas.SetBasis(new Rect(0, 0, Screen.width, Screen.height));
			foreach (string member in Enum.GetNames(type))
			{
				// A rectangle's Awake subscribes to its context, so it wakes after Init gave it one.
				GameObject rectangleObject = new GameObject(member);
				rectangleObject.SetActive(false);
				GUISystem.Rectangle rectangle = rectangleObject.AddComponent<GUISystem.Rectangle>();
				canvas.Add(rectangle);
				rectangle.Init(canvas);
				// Cell 5 with 4 columns sits in column 1, row 1: x 481, y 271, size 478x268,
				// leaving a one-pixel gap on each side. The cell count runs across all enums, so
				// no two rectangles share a cell.
				rectangle.basisRect = new Rect(cell % columns * width + 1, cell / columns * height + 1, width - 2, height - 2);
				rectangleObject.SetActive(true);
				cell++;
			}
			canvasObject.SetActive(true);
		}
	}

	// The "Singletons" object of the first scene, kept across loads.
	private static void BuildKeptObjects()
	{
		// Runs before NewInterface tags this level's own object "Singletons", so only an object
		// kept from an earlier load stops it here.
		if (GameObject.FindWithTag("Singletons") != null)
		{
			return;
		}
		GameObject kept = new GameObject("Singletons");
		kept.tag = "Singletons";
		// Kept inactive while fields are set, because GoalManager's Awake reads its icons array
		// and must run only after Set has filled it.
		kept.SetActive(false);
		DontDestroyOnLoad(kept);
		kept.AddComponent<GameEvents>();
		List<MissionIcon> icons = new List<MissionIcon>();
		foreach (MissionType type in Enum.GetValues(typeof(MissionType)))
		{
			// One entry per MissionType value, each with a blank 1x1 texture, so every type
			// GoalManager parses has an icon in its lookup.
			icons.Add(new MissionIcon { type = type, texture = new Texture2D(1, 1) });
		}
		Set(kept.AddComponent<GoalManager>(), "icons", icons.ToArray());
		kept.AddComponent<FaderOnGUI>();
		kept.AddComponent<GameStartAnalytics>();
		kept.AddComponent<QualityAnalytics>();
		kept.AddComponent<SocialAnalytics>();
		kept.SetActive(true);
	}

	private static void BuildMenus()
	{
		InterfaceManager manager = NewInterface();
		IntroScreen intro = AddScreen<IntroScreen>(manager, "IntroScreen");
		MainMenu mainMenu = AddScreen<MainMenu>(manager, "MainMenu");
		LoadingScreen loading = AddScreen<LoadingScreen>(manager, "LoadingScreen");
		LeaderboardScreen leaderboard = AddScreen<LeaderboardScreen>(manager, "LeaderboardScreen");
		// Menu flow: intro leads to the main menu, which leads to loading or the leaderboard. Both
		// of those lead back to the main menu.
		manager.firstScreen = intro;
		AddTransition(manager, intro, "Next", mainMenu);
		AddTransition(manager, mainMenu, "Start", loading);
		AddTransition(manager, mainMenu, "Leaderboard", leaderboard);
		AddTransition(manager, leaderboard, "Next", mainMenu);
		AddTransition(manager, loading, "Previous", mainMenu);
		BuildPopups();
		BuildMenuBar();
	}

	private static void BuildGame()
	{
		InterfaceManager manager = NewInterface();
		manager.gameObject.AddComponent<DependencyManager>();
		manager.gameObject.AddComponent<Score>();

		GameObject hud = new GameObject("HUD");
		// The HUD stays inactive here and is handed to the level-initialization screen's
		// initializer through its objects field.
		hud.SetActive(false);
		hud.AddComponent<HUDVisibilityController>();
		hud.AddComponent<CutsceneHudToggler>();
		AddChild<PlayerHealthBar>(hud, "HealthBar");
		AddChild<GoalPopup>(hud, "GoalPopup");
		// These tags let other code find the respawn message and placement manager by tag.
		AddChild<RespawnMessage>(hud, "RespawnMessage").gameObject.tag = "RespawnMessage";
		new GameObject("PlacementManager").AddComponent<PlacementManager>().gameObject.tag = "PlacementManager";

		LevelInitialization initialization = AddScreen<LevelInitialization>(manager, "LevelInitialization");
		ObjectActivationInitializer initializer = AddChild<ObjectActivationInitializer>(initialization.gameObject, "HUDInitializer");
		Set(initializer, "objects", new List<GameObject> { hud });
		Set(initialization, "initializers", new List<Initializer> { initializer });

		IntroCutscene intro = AddScreen<IntroCutscene>(manager, "IS_IntroCutscene");
		Set(intro, "introAnimationComponent", intro.gameObject.AddComponent<Animation>());
		GameState game = AddScreen<GameState>(manager, "GameState");
		OutroCutscene outro = AddScreen<OutroCutscene>(manager, "OutroCutscene");
		Animation outroAnimation = outro.gameObject.AddComponent<Animation>();
		// The outro's three animation fields all share one Animation component.
		Set(outro, "introAnimationComponent", outroAnimation);
		Set(outro, "legolasAnimationComponent", outroAnimation);
		Set(outro, "taurielAnimationComponent", outroAnimation);
		GameFinished finished = AddScreen<GameFinished>(manager, "GameFinished");
		ResultScreen result = AddScreen<ResultScreen>(manager, "ResultScreen");
		PlayAgainScreen playAgain = AddScreen<PlayAgainScreen>(manager, "PlayAgainScreen");
		ToMainMenu toMainMenu = AddScreen<ToMainMenu>(manager, "ToMainMenu");

		manager.firstScreen = initialization;
		AddTransition(manager, initialization, "Next", intro);
		AddTransition(manager, intro, "Next", game);
		AddTransition(manager, game, "Finished", outro);
		AddTransition(manager, outro, "Next", finished);
		AddTransition(manager, finished, "Next", result);
		// Only these four screens can jump to the play-again or main-menu screens; GameFinished,
		// PlayAgain and ToMainMenu have no such transitions.
		foreach (InterfaceScreen screen in new InterfaceScreen[] { intro, game, outro, result })
		{
			AddTransition(manager, screen, "PlayAgain", playAgain);
			AddTransition(manager, screen, "MainMenu", toMainMenu);
		}

		Tagged<PauseMenu>("PauseMenu");
		BuildPopups();
		BuildMenuBar();
	}

	// The level's own object tagged "Singletons", where the screens find their InterfaceManager.
	private static InterfaceManager NewInterface()
	{
		GameObject interfaceObject = new GameObject("Interface");
		interfaceObject.tag = "Singletons";
		return interfaceObject.AddComponent<InterfaceManager>();
	}

	private static void BuildPopups()
	{
		Tagged<OptionsMenu>("OptionsMenu");
		Tagged<ControlsMenu>("ControlsMenu");
		Tagged<ConfirmationMenu>("ConfirmationMenu");
		Tagged<GoalsMenu>("GoalsMenu");
	}

	private static void BuildMenuBar()
	{
		GameObject menuBar = new GameObject("MenuBar");
		// The bar stays inactive until all three buttons and their analytics are wired, so none of
		// them wakes half-built.
		menuBar.SetActive(false);
		AVButton[] buttons = { AddChild<MenuBarAudio>(menuBar, "audio"), AddChild<MenuBarScreen>(menuBar, "screen"), AddChild<MenuBarPlayback>(menuBar, "playback") };
		foreach (AVButton button in buttons)
		{
			button.gameObject.tag = "UI";
			// Each button gets an AVAnalytics component whose button field points back at that
			// button.
			Set(button.gameObject.AddComponent<AVAnalytics>(), "button", button);
		}
		menuBar.SetActive(true);
	}

	private static T AddScreen<T>(InterfaceManager manager, string name) where T : InterfaceScreen
	{
		return AddChild<T>(manager.gameObject, name);
	}

	private static void AddTransition(InterfaceManager manager, InterfaceScreen from, string eventName, InterfaceScreen to)
	{
		manager.transitions.Add(new InterfaceManager.Transition { from = from, eventName = eventName, to = to });
	}

	private static T AddChild<T>(GameObject parent, string name) where T : Component
	{
		GameObject child = new GameObject(name);
		// Parenting before AddComponent means the component wakes already under its parent. Under
		// an inactive parent, such as the HUD or the menu bar, its Awake waits until the parent is
		// activated.
		child.transform.parent = parent.transform;
		return child.AddComponent<T>();
	}

	private static T Tagged<T>(string tag) where T : Component
	{
		GameObject tagged = new GameObject(tag);
		tagged.tag = tag;
		return tagged.AddComponent<T>();
	}

	// Sets a serialized field by its name, as the scene loader does.
	private static void Set(object target, string field, object value)
	{
		// Walks up the base types because GetField with NonPublic does not return private fields
		// declared on a base class.
		for (Type type = target.GetType(); type != null; type = type.BaseType)
		{
			FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
			{
				info.SetValue(target, value);
				return;
			}
		}
		throw new ArgumentException(target.GetType().Name + " has no field " + field);
	}
}
