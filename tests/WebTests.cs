/*
 * Tests that drive the game's leaderboard, loading and result screens against a local HTTP server,
 * seeding scores through its save endpoint with direct form posts. Each test clears the World,
 * starts a StandInServer and points Host.AbsoluteURL at it, builds the singletons and interface it
 * needs, then runs frames with Host.Step until the background replies land. Assertions read the
 * text the GUI drew in the last frame and click layout rectangles. The static port and
 * GoalManager.currentGoals carry over between tests, so tests reset the goals before relying on
 * them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using EngineHost;
using Leaderboard;
using UnityEngine;
using Xunit;

// The web jobs against the stand-in server on a loopback port and the stand-in page: leaderboard, goals, score posting.
public class WebTests
{
	/// <summary>
	/// Used only to seed scores, outside the game's own requests.
	/// </summary>
	private static readonly HttpClient http = new HttpClient();

	// The game keeps the first page address it reads, so every test serves on the same port.
	private static int port;

	/// <summary>
	/// The first call passes the field's default of 0, then records the port the server actually
	/// reports, so later starts reuse it. Callers dispose the returned server with using.
	/// </summary>
	private static StandInServer StartServer()
	{
		StandInServer server = StandInServer.Start(port);
		port = new Uri(server.Address).Port;
		Host.AbsoluteURL = server.Address + "game.html";
		return server;
	}

	/// <summary>
	/// Sends the fields the save endpoint reads, with an empty picture; throws on a non-success
	/// status.
	/// </summary>
	private static void Save(StandInServer server, string id, string name, int score)
	{
		var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "fb_id", id }, { "name", name }, { "picture", "" }, { "score", score.ToString() } });
		http.PostAsync(server.Address + "index.php?module=game&method=save", form).Result.EnsureSuccessStatusCode();
	}

	// The replies come in the background: frames go on until the condition holds.
	private static void StepUntil(Func<bool> done)
	{
		// The condition is checked before each frame, so nothing steps if it already holds; the 2
		// ms sleep gives background replies time to arrive.
		var watch = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(watch.ElapsedMilliseconds < 5000, "timed out");
			Host.Step();
			Thread.Sleep(2);
		}
	}

	/// <summary>
	/// The constructor starts the first load with five entries per page; the board returned may
	/// have ended in Error rather than loaded.
	/// </summary>
	private static Leaderboard<HobbitLeaderboardEntry> LoadedLeaderboard()
	{
		var board = new Leaderboard<HobbitLeaderboardEntry>(5);
		StepUntil(() => board.status != Status.Loading);
		return board;
	}

	// The Singletons object as the scene holds it: GoalManager with an icon per mission type, and the Score.
	private static void AddSingletons()
	{
		// The object stays inactive until the icons are set by reflection, so they are in place
		// before it becomes active.
		var singletons = new GameObject("Singletons");
		singletons.tag = "Singletons";
		singletons.SetActive(false);
		var icons = Enum.GetValues(typeof(MissionType)).Cast<MissionType>().Select(t => new MissionIcon { type = t, texture = new Texture2D(1, 1) }).ToArray();
		typeof(GoalManager).GetField("icons", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(singletons.AddComponent<GoalManager>(), icons);
		singletons.AddComponent<Score>();
		singletons.SetActive(true);
	}

	private static InterfaceManager Show<T>() where T : InterfaceScreen
	{
		// BuildLayout has to run first, or ClickOn has no rectangles to look up.
		Init.BuildLayout();
		var manager = World.Add<InterfaceManager>("Interface");
		manager.firstScreen = new GameObject(typeof(T).Name).AddComponent<T>();
		return manager;
	}

	[Fact]
	public void LeaderboardScreenPagesThroughTheSavedScoresFivePerPage()
	{
		World.Clear();
		using (var server = StartServer())
		{
			// Scores run from 100 to 1200, so five per page gives three pages: 5, 5 and 2 entries.
			for (int i = 1; i <= 12; i++)
				Save(server, "id" + i, "Player " + i, i * 100);
			Show<LeaderboardScreen>();

			StepUntil(() => World.Drawn("Player 12"));
			Assert.True(World.Drawn("1 / 3"));
			// Highest first: Player 12 with 1200 is rank 1, down to Player 8 at rank 5.
			Assert.True(World.Drawn("1200") && World.Drawn("Player 8") && World.Drawn("4") && World.Drawn("5"));
			Assert.False(World.Drawn("Player 7"));
			// Previous on the first page changes nothing, so no frame is awaited.
			World.ClickOn(GUISystem.leaderboards.previous);
			Assert.True(World.Drawn("1 / 3") && World.Drawn("Player 12"));

			World.ClickOn(GUISystem.leaderboards.next);
			StepUntil(() => World.Drawn("Player 7"));
			Assert.True(World.Drawn("2 / 3") && World.Drawn("6") && World.Drawn("10") && World.Drawn("Player 3"));

			World.ClickOn(GUISystem.leaderboards.next);
			StepUntil(() => World.Drawn("Player 1"));
			Assert.True(World.Drawn("3 / 3") && World.Drawn("11") && World.Drawn("12"));
			Assert.False(World.Drawn("Player 3"));
			// Next on the last page likewise stays on page 3.
			World.ClickOn(GUISystem.leaderboards.next);
			Assert.True(World.Drawn("3 / 3") && World.Drawn("Player 1"));

			World.ClickOn(GUISystem.leaderboards.previous);
			StepUntil(() => World.Drawn("Player 7"));
			Assert.True(World.Drawn("2 / 3"));
		}
	}

	[Fact]
	public void LeaderboardTakesNoPageRequestWhileAPageIsLoading()
	{
		World.Clear();
		using (var server = StartServer())
		{
			for (int i = 1; i <= 12; i++)
				Save(server, "id" + i, "Player " + i, i * 100);
			var board = new Leaderboard<HobbitLeaderboardEntry>(5);
			// On page 1 PrevPage leaves the number at 1.
			board.PrevPage();
			Assert.Equal(1, board.currentPageNumber);
			StepUntil(() => board.status != Status.Loading);

			board.NextPage();
			// This call arrives while page 2 is still loading and is ignored, so the number stays
			// 2 and page 2 starts with Player 7.
			board.NextPage();
			Assert.Equal(2, board.currentPageNumber);
			StepUntil(() => board.status != Status.Loading);
			Assert.Equal("Player 7", board.currentPage.First().person.name);
		}
	}

	[Fact]
	public void LeaderboardWithoutNetworkFailsWithNoConnection()
	{
		World.Clear();
		// With no network the constructor fails at once, without any frame.
		Host.InternetReachable = false;

		var board = new Leaderboard<HobbitLeaderboardEntry>(5);

		Assert.Equal(Status.Error, board.status);
		Assert.Equal(Error.NoConnection, board.error);
		Assert.Null(board.currentPage);
	}

	[Fact]
	public void LeaderboardFailsWithInvalidResponseOnAReplyThatIsNotJson()
	{
		World.Clear();
		string address;
		// The server runs only long enough to learn its address; the listener then answers there.
		using (var server = StartServer())
			address = server.Address;
		// Something else answers at the server's address with a page.
		var page = new HttpListener();
		page.Prefixes.Add(address);
		page.Start();
		// Only the first request gets the HTML reply.
		page.GetContextAsync().ContinueWith(t =>
		{
			byte[] html = Encoding.UTF8.GetBytes("<html>Service unavailable</html>");
			t.Result.Response.OutputStream.Write(html, 0, html.Length);
			t.Result.Response.Close();
		});
		try
		{
			var board = LoadedLeaderboard();

			Assert.Equal(Status.Error, board.status);
			Assert.Equal(Error.InvalidResponse, board.error);
		}
		finally
		{
			// Closed even when an assertion fails, freeing the address for later tests.
			page.Close();
		}
	}

	[Fact]
	public void LoadingScreenDownloadsTheGoalsAndShowsThreeOfDistinctTypes()
	{
		World.Clear();
		using (StartServer())
		{
			// Cleared so the wait below sees this download, not goals left from another test.
			GoalManager.currentGoals = null;
			AddSingletons();
			Show<LoadingScreen>();

			StepUntil(() => GoalManager.currentGoals != null);
			// One more frame so the screen draws the goals it now has.
			Host.Step();

			Assert.Equal(3, GoalManager.currentGoals.Select(g => g.type).Distinct().Count());
			foreach (var goal in GoalManager.currentGoals)
			{
				Assert.True(World.Drawn(Localization.Translate("missiongoals", goal.titleKey, goal.threshold.ToString())));
				Assert.True(World.Drawn(Localization.Translate("missiongoals", goal.descriptionKey, goal.threshold.ToString())));
			}

			// Achieved goals are replaced by goals of the types not in play.
			List<MissionType> achieved = GoalManager.currentGoals.Select(g => g.type).ToList();
			foreach (var goal in GoalManager.currentGoals)
				goal.Achieve();
			// All three are achieved, so three new goals must come from types not yet played.
			GoalManager.AssignGoals(3);
			Assert.Equal(3, GoalManager.currentGoals.Select(g => g.type).Except(achieved).Distinct().Count());
		}
	}

	[Fact]
	public void LoadingScreenGetsTheGoalsOnceTheServerAnswersAfterAFailedDownload()
	{
		World.Clear();
		// The empty block only sets the port and URL, then stops the server, so the download
		// fails.
		using (StartServer())
		{
		}
		GoalManager.currentGoals = null;
		AddSingletons();
		Show<LoadingScreen>();
		var watch = Stopwatch.StartNew();
		// Frames run for 300 ms with nothing listening; the goals stay null and no error is
		// logged.
		while (watch.ElapsedMilliseconds < 300)
		{
			Host.Step();
			Thread.Sleep(2);
		}
		Assert.Null(GoalManager.currentGoals);
		Assert.Empty(Host.Errors);

		// A server on the same port lets the next attempt succeed.
		using (StartServer())
			StepUntil(() => GoalManager.currentGoals != null);
	}

	[Fact]
	public void ResultScreenSubmitsAfterAManualLoginThenTheWallPostAddsTheBonus()
	{
		World.Clear();
		using (StartServer())
		{
			Host.Page = new PageStandIn("1001", "Ann Reader").Run;
			var goal = new MissionGoal<MissionType>(MissionType.combat, "combat_goal", "combat_description", 700, 10, null);
			goal.Achieve();
			GoalManager.currentGoals = new List<MissionGoal<MissionType>> { goal };
			AddSingletons();
			Show<ResultScreen>();
			Host.Step(3);

			// Nobody is logged in yet: the auto-post gives way to the submit button.
			Assert.Equal(0, LoadedLeaderboard().totalPages);
			World.ClickOn(GUISystem.result_screen.post_score_clickable);
			StepUntil(() => World.Drawn(Localization.Translate("game", "wall_post_button").ToLower()));
			var entry = LoadedLeaderboard().currentPage.Single();
			Assert.Equal("Ann Reader", entry.person.name);
			Assert.Equal(700, entry.score);

			World.ClickOn(GUISystem.result_screen.post_wall_clickable);
			// The wall post adds 500, so the saved score goes from 700 to 1200.
			StepUntil(() => World.Drawn(Localization.Translate("game", "wall_post_submitted", "500")));
			// A fresh board is loaded on each check until the new score appears.
			StepUntil(() => LoadedLeaderboard().currentPage.Single().score == 1200);
		}
	}
}
