using System.Linq;
using System.Reflection;
using EngineHost;
using UnityEngine;
using Xunit;

// The utilities through their callers: GameEvents' dispatcher, DestroyAfterTime's timer, TestConsole's cipher.
public class UtilityTests
{
	[Fact]
	public void GameEventsReachTheHandlersOfTheirTypeOnlyAndNotAfterUnsubscribe()
	{
		World.Clear();
		FinishedState listening = World.Add<FinishedState>();
		FinishedState stopped = World.Add<FinishedState>();
		stopped.enabled = false;

		GameEvents.Invoke(new ReplayEvent());
		Assert.False(listening.IsValid());

		GameEvents.Invoke(new GameFinishedEvent());
		Assert.True(listening.IsValid());
		Assert.False(stopped.IsValid());
	}

	[Fact]
	public void DestroyAfterTimeRemovesItsObjectOnlyOnceItsSecondsHavePassed()
	{
		World.Clear();
		DestroyAfterTime timed = World.Add<DestroyAfterTime>();
		timed.destroyAfterSeconds = 1f;
		GameObject go = timed.gameObject;

		Host.Run(0.9f);
		Assert.False(go == null);

		Host.Run(0.2f);
		Assert.True(go == null);
	}

	// The stand-in's TextField takes no typing from the host, so the typed fields are set as typing would leave them.
	private static void Enter(TestConsole console, string field, string text)
	{
		typeof(TestConsole).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(console, text);
	}

	private static string Output()
	{
		return GuiLog.LastFrame.Last(c => c.Kind == "TextArea").Text;
	}

	[Fact]
	public void TestConsoleDecryptsWhatItEncrypted()
	{
		World.Clear();
		TestConsole console = World.Add<TestConsole>();
		Enter(console, "iv", "0123456789abcdef");
		Enter(console, "key", "an example key of 32 characters!");
		Enter(console, "input", "down the river \n");
		Host.Step();

		World.Click("ENCRYPT!");
		string cipher = Output();
		Assert.NotEqual("", cipher);
		Assert.DoesNotContain("river", cipher);

		Enter(console, "input", cipher);
		World.Click("DECRYPT!");
		Assert.Equal("down the river", Output());
	}

	[Fact]
	public void TestConsoleShowsTheErrorOfABadKey()
	{
		World.Clear();
		TestConsole console = World.Add<TestConsole>();
		Enter(console, "iv", "0123456789abcdef");
		Enter(console, "key", "short");
		Enter(console, "input", "down the river");
		Host.Step();

		World.Click("ENCRYPT!");
		Assert.StartsWith("Exception: System.Security.Cryptography.CryptographicException", Output());
	}
}
