/*
 * The tests drive the utilities through their users. FinishedState exercises GameEvents, and a
 * plain DestroyAfterTime exercises its timer. TestConsole's encrypt and decrypt are reached
 * through drawn text controls, and Imaging's colour text is tested under another culture. Type and
 * Output find controls by kind in GuiLog's last frame, so they depend on the order in which
 * TestConsole draws its fields.
 */
using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;

// The utilities through their callers: GameEvents' dispatcher, DestroyAfterTime's timer, TestConsole's cipher, Imaging's colour text.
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
		// A ReplayEvent does not reach a handler of GameFinishedEvent.
		Assert.False(listening.IsValid());

		GameEvents.Invoke(new GameFinishedEvent());
		Assert.True(listening.IsValid());
		// The disabled FinishedState misses the event it would otherwise handle.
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
		// Unity's == treats a destroyed object as null: at 0.9 s the object still exists, and by
		// 1.1 s it is gone.
		Assert.False(go == null);

		Host.Run(0.2f);
		Assert.True(go == null);
	}

	// Clicks the text field or area (the index-th of its kind drawn last frame) and types into it, as a user does.
	private static void Type(string kind, int index, string text)
	{
		// The three steps after the click let the control take focus before the text is typed.
		DrawnControl field = GuiLog.LastFrame.Where(c => c.Kind == kind).ElementAt(index);
		HostInput.Click(field.Rect.center.x, field.Rect.center.y);
		Host.Step(3);
		HostInput.Type(text);
		Host.Step();
	}

	private static string Output()
	{
		// The last TextArea drawn is the console's output.
		return GuiLog.LastFrame.Last(c => c.Kind == "TextArea").Text;
	}

	[Fact]
	public void TestConsoleDecryptsWhatItEncrypted()
	{
		World.Clear();
		World.Add<TestConsole>();
		Host.Step();
		// The first field gets 16 characters and the second gets 32.
		Type("TextField", 0, "0123456789abcdef");
		Type("TextField", 1, "an example key of 32 characters!");
		Type("TextArea", 0, "down the river \n");

		World.Click("ENCRYPT!");
		string cipher = Output();
		Assert.NotEqual("", cipher);
		Assert.DoesNotContain("river", cipher);

		// Backspace empties the input, which keeps the focus, before the cipher is typed in.
		for (int i = 0; i < "down the river \n".Length; i++)
			HostInput.PressKey(KeyCode.Backspace);
		Host.Step(2 * "down the river \n".Length);
		Type("TextArea", 0, cipher);
		World.Click("DECRYPT!");
		// The decrypted text is compared without the trailing space and newline that were typed.
		Assert.Equal("down the river", Output());
	}

	[Fact]
	public void TestConsoleShowsTheErrorOfABadKey()
	{
		World.Clear();
		World.Add<TestConsole>();
		Host.Step();
		Type("TextField", 0, "0123456789abcdef");
		Type("TextField", 1, "short");
		Type("TextArea", 0, "down the river");

		World.Click("ENCRYPT!");
		// A key of the wrong size shows the exception text in the output instead of throwing.
		Assert.StartsWith("Exception: System.Security.Cryptography.CryptographicException", Output());
	}

	[Fact]
	public void ColourTextReadsBackTheSameColourUnderACommaDecimalCulture()
	{
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// The de-DE culture writes decimals with a comma, so the round trip must not depend on the
		// current culture.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try
		{
			Color colour = new Color(0.25f, 0.5f, 0.75f, 1f);
			Assert.Equal(colour, Imaging.ParseColorFloats(Imaging.ToColorFloats(colour)));
		}
		finally
		{
			// The culture is restored even when the check fails, so later tests still run under
			// the original culture.
			System.Globalization.CultureInfo.CurrentCulture = culture;
		}
	}
}
