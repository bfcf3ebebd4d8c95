/*
 * Settings writes a JSON file into a fresh page folder, points Host.AbsoluteURL at that folder,
 * and polls until SimpleConfigReader has loaded the file, then deletes the folder. The settings
 * tests then check Read's typed defaults, and JSONReader is tested on a decoded tree. The HUD hide
 * key, the copied animation events and the event distributor are tested on objects built in World.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using EngineHost;
using UnityEngine;
using Xunit;

// The settings file reader, the JSON key search and the developer tools: the HUD hide key, the animation entries' event copy, the animation event distributor.
public class ToolTests
{
	// The reader asks for external/settings/<name> beside the page, as the web player did.
	private static SimpleConfigReader.Data Settings(string file, string json)
	{
		// Each call uses its own folder, so parallel or repeated runs never read one another's
		// files.
		string page = Path.Combine(Path.GetTempPath(), "h10-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(page, "external", "settings"));
		// A null json leaves the folder without the file, which tests the missing-file path.
		if (json != null)
			File.WriteAllText(Path.Combine(page, "external", "settings", file), json);
		Host.AbsoluteURL = new Uri(Path.Combine(page, "index.html")).AbsoluteUri;
		var reader = new SimpleConfigReader(file);
		// The reader loads asynchronously, so the loop steps and sleeps for up to 1000 rounds
		// until data is set.
		for (int i = 0; i < 1000 && reader.data == null; i++)
		{
			Host.Step();
			System.Threading.Thread.Sleep(1);
		}
		Directory.Delete(page, true);
		return reader.data;
	}

	[Fact]
	public void SettingsReaderGivesTypedValuesAndDefaultsForMissingOrUnconvertibleValues()
	{
		World.Clear();
		var data = Settings("game.json", "{\"server\": \"http://127.0.0.1/\", \"lives\": 3, \"debug\": true}");

		Assert.Equal("http://127.0.0.1/", data.Read("server", ""));
		Assert.Equal(3.0, data.Read("lives", 0.0));
		Assert.True(data.Read("debug", false));
		// The stored number 3 is read back as double, int and float. The string "server" cannot
		// become an int, so its read returns the default 5.
		Assert.Equal(3, data.Read("lives", 5));
		Assert.Equal(3f, data.Read("lives", 0f));
		Assert.Equal(5, data.Read("server", 5));
		Assert.Equal("none", data.Read("missing", "none"));
	}

	[Fact]
	public void SettingsReaderGivesDefaultsWhenTheFileIsMissing()
	{
		World.Clear();
		var data = Settings("absent.json", null);

		Assert.NotNull(data);
		Assert.Equal("none", data.Read("server", "none"));
	}

	[Fact]
	public void JSONReaderFindsAKeyInsideListsAndTables()
	{
		object tree = JSON.JsonDecode("{\"data\": [{\"id\": 1}, {\"user\": {\"name\": \"Bard\"}}], \"count\": 2}");

		Assert.Equal("Bard", JSONReader.SearchValueForKey(tree, "name"));
		// JSON numbers decode as double, so count reads as 2.0.
		Assert.Equal(2.0, JSONReader.SearchValueForKey(tree, "count"));
		Assert.Null(JSONReader.SearchValueForKey(tree, "score"));
	}

	[Fact]
	public void ZeroKeyHidesAndShowsTheHud()
	{
		World.Clear();
		Init.BuildLayout();
		var hud = new GameObject("HUD");
		hud.AddComponent<InterfaceVisibilityController>();
		var audio = new GameObject("audio");
		audio.transform.parent = hud.transform;
		audio.AddComponent<MenuBarAudio>();
		Host.Step(2);
		Rect r = GUISystem.Master.Get(GUISystem.hud.menubar_audio);
		// Checks whether the audio toggle is drawn last frame at its layout rect.
		Func<bool> drawn = () => GuiLog.LastFrame.Exists(c => c.Kind == "Toggle" && c.Rect == r);
		Assert.True(drawn());

		// The 0 key hides the HUD's children, and a second press shows them again.
		HostInput.PressKey(KeyCode.Alpha0);
		Host.Step(2);
		Assert.False(drawn());
		HostInput.PressKey(KeyCode.Alpha0);
		Host.Step(2);
		Assert.True(drawn());
	}

	[Fact]
	public void AnimationEntryCopyGivesItsOwnEventsToTheNewCharactersClip()
	{
		World.Clear();
		var source = World.Add<AnimationProperties>("Source");
		source.gameObject.AddComponent<Animation>();
		var entry = new AnimationEntry(source, "row");
		entry.events.Add(new AnimationEntry.EventTrigger { name = "Splash", normalizedTime = 0.5f, stringParameter = "left" });

		var target = World.Add<AnimationProperties>("Target");
		var clip = new AnimationClip();
		clip.length = 2f;
		target.gameObject.AddComponent<Animation>().AddClip(clip, "row");
		var copy = new AnimationEntry(entry, target);
		// Renaming the source's event after the copy leaves the copy's event as "Splash", so the
		// copy holds its own event objects.
		entry.events[0].name = "Changed";
		copy.Apply();

		AnimationEvent e = Assert.Single(clip.events);
		Assert.Equal("Splash", e.functionName);
		Assert.Equal("left", e.stringParameter);
		// The event time is normalizedTime times clip length: 0.5 x 2 = 1.
		Assert.Equal(1f, e.time);
	}

	private class Listener : MonoBehaviour
	{
		public int heard;

		private void Splash()
		{
			heard++;
		}
	}

	[Fact]
	public void AnimationEventsReachEveryObjectListedUnderTheirNameOnce()
	{
		World.Clear();
		Listener first = World.Add<Listener>(), second = World.Add<Listener>(), added = World.Add<Listener>();
		var distributor = World.Add<AnimationEventsDistributor>();
		// Two entries share the name "Splash" and Add registers a third object. One Forward
		// reaches all three, and each exactly once.
		distributor.entries.Add(new DistributionDescription("Splash", new[] { first.gameObject }));
		distributor.entries.Add(new DistributionDescription("Splash", new[] { second.gameObject }));
		distributor.Add("Splash", added.gameObject);
		Host.Step();

		distributor.Forward("Splash");
		Assert.Equal(new[] { 1, 1, 1 }, new[] { first.heard, second.heard, added.heard });
		Assert.Empty(Host.Errors);
	}
}
