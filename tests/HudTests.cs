/*
 * The tests load the Game level through Host, advance simulated time with Host.Run and Host.Step,
 * and then read back the results. They check what was drawn through GuiLog's last frame or
 * World.Drawn, and they read component state and material properties. GameLevel must run before a
 * test builds anything, because it clears World and then loads the level. Player adds the object
 * whose Health takes the hits and whose collider is sent into triggers. All four tests end by
 * requiring Host.Errors to be empty, so a recorded error fails a test even when everything drawn
 * is right.
 */
using System.Linq;
using System.Reflection;
using EngineHost;
using UnityEngine;
using Xunit;

// The ride's HUD as Init builds it in the Game level: goal popups, the respawn message, the health bar, attack
// indicators and trigger messages. The stand-in's physics reports no triggers, so the tests send them themselves.
public class HudTests
{
	// No concrete paused message is in src: this one draws the base's dimmed screen.
	private class Tutorial : PausedTriggerMessage
	{
	}

	// The Game level as the player loads it: past its initialization, which activates the HUD, into the ride.
	internal static void GameLevel()
	{
		World.Clear();
		// The builder runs when LoadLevel is called; it ignores the level name and adds only the
		// Init object.
		Host.LevelBuilder = level => new GameObject("Init").AddComponent<Init>();
		Application.LoadLevel("Game");
		Host.Run(0.5f);
	}

	/// <summary>
	/// Builds an object tagged "Player" with Entity, BoxCollider and Health. World.Set fills
	/// Health's _entity with that same object's Entity before any step runs, and the Health is
	/// returned so tests can damage it or take its collider.
	/// </summary>
	private static Health Player()
	{
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		Entity entity = player.AddComponent<Entity>();
		player.AddComponent<BoxCollider>();
		Health health = player.AddComponent<Health>();
		World.Set(health, "_entity", entity);
		return health;
	}

	/// <summary>
	/// Returns the rect of every control drawn last frame whose text is exactly this string, so the
	/// length shows how many copies were drawn, which World.Drawn's bool cannot.
	/// </summary>
	private static Rect[] Drawn(string text)
	{
		return GuiLog.LastFrame.Where(c => c.Text == text).Select(c => c.Rect).ToArray();
	}

	[Fact]
	public void TheHudIsHiddenWhileTheIntroCutsceneRunsAndShownAgainInTheRide()
	{
		World.Clear();
		Host.LevelBuilder = level =>
		{
			new GameObject("Init").AddComponent<Init>();
			// The scene's camera pan, one second long.
			IntroCutscene intro = Object.FindObjectOfType<IntroCutscene>();
			// With a one-second clip, the check at 0.5 s sees the cutscene still running and the
			// check at 1.5 s sees the ride.
			intro.animation.AddClip(new AnimationClip { length = 1f }, "pan");
			World.Set(intro, "panName", "pan");
		};
		Application.LoadLevel("Game");
		Host.Run(0.5f);
		InterfaceManager manager = Object.FindObjectOfType<InterfaceManager>();
		HUDElement[] elements = GameObject.Find("HUD").GetComponentsInChildren<HUDElement>();
		Assert.True(manager.IsActive("IS_IntroCutscene"));
		Assert.All(elements, e => Assert.Equal(0f, e.alpha));
		Host.Run(1f);
		Assert.True(manager.IsActive("GameState"));
		Assert.All(elements, e => Assert.Equal(1f, e.alpha));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GoalPopupsStackAndTheRespawnMessageShowsEachForItsTime()
	{
		GameLevel();
		new MissionGoal<MissionType>(MissionType.combat, "combat_goal", "combat_description", 500, 12).Achieve();
		new MissionGoal<MissionType>(MissionType.dodger, "dodger_goal", "dodger_description", 400, 3).Achieve();
		Hierarchy.GetComponentWithTag<RespawnMessage>("RespawnMessage").show = true;
		// At 0.7 s both goal popups and the respawn message are on screen together.
		Host.Run(0.7f);

		Rect[] headers = Drawn("Goal achieved!");
		Assert.Equal(2, headers.Length);
		// Different y values show that the two popups are stacked rather than drawn over each
		// other.
		Assert.NotEqual(headers[0].y, headers[1].y);
		// "Kill 12 enemies" shows the goal's threshold of 12 filled into the combat_description
		// text.
		Assert.True(World.Drawn("Warrior") && World.Drawn("Kill 12 enemies") && World.Drawn("Finish hit by no more than 3 arrows"));
		Assert.True(World.Drawn("Press R to return to the last checkpoint"));

		// At 3.2 s the respawn message is gone but both popups remain; at 5.7 s the popups are
		// gone too. Each popup's time therefore lies between 3.2 and 5.7 s.
		Host.Run(2.5f);
		Assert.False(World.Drawn("Press R to return to the last checkpoint"));
		Assert.Equal(2, Drawn("Goal achieved!").Length);
		Host.Run(2.5f);
		Assert.Empty(Drawn("Goal achieved!"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AHitReachesTheHealthBarWithItsTrailAndAnAimingEnemyGetsAnIndicator()
	{
		GameLevel();
		Health player = Player();
		Host.Step();
		// PlayerHealthBar's healthBar field is private, so reflection reaches its HealthBar, whose
		// material holds the progress values as shader floats.
		Material bar = ((HealthBar)typeof(PlayerHealthBar).GetField("healthBar", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Object.FindObjectOfType<PlayerHealthBar>())).material;
		Assert.Equal(1f, bar.GetFloat("_ForegroundProgress"));

		// From full, 40 damage gives a foreground of 0.6, so the bar shows 60 of 100.
		player.Damage(DamageType.PROJECTILE, Entity.Type.ORC, 40f);
		Host.Run(0.4f);
		Assert.Equal(0.6f, bar.GetFloat("_ForegroundProgress"));
		// The midground trails the foreground: 0.4 s after the hit it is near 0.8, about halfway
		// from 1 down to 0.6, and by 1 s it has caught up.
		Assert.InRange(bar.GetFloat("_MidgroundProgress"), 0.78f, 0.82f);
		Host.Run(0.6f);
		Assert.Equal(0.6f, bar.GetFloat("_MidgroundProgress"));

		// The scene's spawner and its indicator prefab; an enemy ahead of the camera starts aiming.
		AttackIndicatorSpawner spawner = World.Add<AttackIndicatorSpawner>();
		World.Set(spawner, "AttackIndicatorPrefab", Resources.Load("AttackIndicator", typeof(AttackIndicator)));
		World.Add<Camera>("Camera").tag = "MainCamera";
		GameObject orc = new GameObject("Orc");
		orc.transform.position = new Vector3(3f, 0f, 20f);
		Collider body = orc.AddComponent<BoxCollider>();
		World.Add<Entity>("Tree").type = Entity.Type.TREE;
		Host.Step();
		// The tree-type entity is the aimer and the orc's transform is the second argument. The
		// indicator is gone at 1.1 s, just after the 1f passed here.
		GameEvents.Invoke(new OnStartAiming(GameObject.Find("Tree").transform, orc.transform, 1f));
		Host.Step();

		// The expected spot is two units above the orc's collider centre. Its y is flipped with
		// Screen.height because screen points count up from the bottom, while GUI rects count down
		// from the top.
		Vector3 point = Camera.main.WorldToScreenPoint(body.bounds.center + Vector3.up * 2f);
		Assert.Contains(GuiLog.LastFrame, c => c.Kind == "Texture" && (c.Rect.center - new Vector2(point.x, Screen.height - point.y)).magnitude < 1f);
		Host.Run(1.1f);
		Assert.Null(Object.FindObjectOfType<AttackIndicator>());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TriggerMessagesShowWhileThePlayerIsInsideAndAPausedOneStopsTimeUntilItsTimeIsUp()
	{
		GameLevel();
		Collider player = Player().collider;
		TriggerMessage help = World.Add<TriggerMessage>();
		World.Set(help, "headerKey", "shoot_help");
		World.Set(help, "messageKey", "space_text");
		Host.Step();

		// The physics sends no trigger calls, so SendMessage calls OnTriggerEnter directly with
		// the player's collider.
		help.SendMessage("OnTriggerEnter", player);
		Host.Step();
		// The keys shoot_help and space_text are drawn as their translations "AIM AND SHOOT" and
		// "SPACE".
		Assert.True(World.Drawn("AIM AND SHOOT") && World.Drawn("SPACE"));
		help.SendMessage("OnTriggerExit", player);
		Host.Step();
		Assert.False(World.Drawn("AIM AND SHOOT"));

		Tutorial tutorial = World.Add<Tutorial>();
		Host.Step();
		tutorial.SendMessage("OnTriggerEnter", player);
		Host.Run(1f);
		// One second after entering, the paused message has set the time scale to 0. By 5 s its
		// time is up and the scale is back to 1.
		Assert.Equal(0f, Time.timeScale);
		Host.Run(4f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Errors);
	}
}
