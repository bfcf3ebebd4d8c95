/*
 * MenuBar builds the bar inactive, adds the audio, screen and playback buttons, and wires an
 * AVAnalytics to each. It then activates the bar and steps twice so the buttons can draw and take
 * clicks. Tests click GUISystem.hud ids and read AudioListener.volume, PauseMenu, Screen, and the
 * design events stored in GA.API.Design.Events. The analytics tests clear that event list first,
 * because it outlives World.Clear.
 */
using System.Reflection;
using EngineHost;
using UnityEngine;
using Xunit;

// The menu bar as the level's start builds it (audio, screen and playback buttons, each tracked by AVAnalytics), full screen, analytics events.
public class MenuBarTests
{
	private static void Button<T>(GameObject bar, string name) where T : AVButton
	{
		var go = new GameObject(name);
		go.transform.parent = bar.transform;
		var button = go.AddComponent<T>();
		// AVAnalytics' button field is private, so reflection points it at the button on the same
		// object.
		typeof(AVAnalytics).GetField("button", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(go.AddComponent<AVAnalytics>(), button);
	}

	private static GameObject MenuBar()
	{
		Init.BuildLayout();
		var bar = new GameObject("MenuBar");
		// Unity does not run Awake for components on an inactive object, so the buttons and their
		// analytics start only at SetActive(true), with the wiring already in place.
		bar.SetActive(false);
		Button<MenuBarAudio>(bar, "audio");
		Button<MenuBarScreen>(bar, "screen");
		Button<MenuBarPlayback>(bar, "playback");
		bar.SetActive(true);
		Host.Step(2);
		return bar;
	}

	[Fact]
	public void AudioAndPlaybackButtonsMuteAndPause()
	{
		World.Clear();
		// The playback button pauses and resumes this tagged PauseMenu.
		var pauseObject = new GameObject("PauseMenu");
		pauseObject.tag = "PauseMenu";
		var pause = pauseObject.AddComponent<PauseMenu>();
		MenuBar();

		World.ClickOn(GUISystem.hud.menubar_audio);
		// The audio button mutes to volume 0, and a second click restores 1.
		Assert.Equal(0f, AudioListener.volume);
		World.ClickOn(GUISystem.hud.menubar_playback);
		Assert.True(pause.paused);
		Assert.Equal(0f, Time.timeScale);

		World.ClickOn(GUISystem.hud.menubar_playback);
		Assert.False(pause.paused);
		Assert.Equal(1f, Time.timeScale);
		World.ClickOn(GUISystem.hud.menubar_audio);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FKeySwitchesToTheNativeFullScreenResolutionAndBack()
	{
		World.Clear();
		MenuBar();

		HostInput.PressKey(KeyCode.F);
		Host.Step(2);
		Assert.True(Screen.fullScreen);
		// F switches to the native 1920 x 1080 full screen and back to the 1024 x 768 window.
		Assert.Equal(new[] { 1920, 1080 }, new[] { Screen.width, Screen.height });

		HostInput.PressKey(KeyCode.F);
		Host.Step(2);
		Assert.False(Screen.fullScreen);
		Assert.Equal(new[] { 1024, 768 }, new[] { Screen.width, Screen.height });
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MenuBarClickIsTrackedWithItsNameAndScreenPercentPosition()
	{
		World.Clear();
		GA.API.Design.Events.Clear();
		MenuBar();
		Rect r = GUISystem.Master.Get(GUISystem.hud.menubar_audio);

		World.ClickOn(GUISystem.hud.menubar_audio);
		var e = Assert.Single(GA.API.Design.Events);
		Assert.Equal("interface:click:topbar:audio", e.eventName);
		// The position is the button's centre as a percentage of the 1024 x 768 screen: a centre
		// at x 512 gives 50.
		Assert.Equal(new Vector3(r.center.x / 1024f, r.center.y / 768f, 0f) * 100f, e.position.Value);
	}

	[Fact]
	public void CheckpointIsTrackedOnceForThePlayerOnly()
	{
		World.Clear();
		GA.API.Design.Events.Clear();
		var checkpoint = World.Add<CheckpointAnalytics>("Checkpoint_Ford");
		var orc = World.Add<Entity>("Orc");
		orc.type = Entity.Type.ORC;
		orc.gameObject.AddComponent<Health>();
		var player = World.Add<Entity>("Player");
		// 30 collision damage leaves 70, the value the checkpoint event carries.
		player.gameObject.AddComponent<Health>().Damage(DamageType.COLLISION, Entity.Type.NONE, 30f);
		var body = new GameObject("Body");
		body.transform.parent = player.transform;
		body.transform.position = new Vector3(1, 2, 3);

		// An orc's collider is ignored: only the player counts.
		checkpoint.SendMessage("OnTriggerEnter", orc.gameObject.AddComponent<BoxCollider>());
		Assert.Empty(GA.API.Design.Events);
		var collider = body.AddComponent<BoxCollider>();
		checkpoint.SendMessage("OnTriggerEnter", collider);
		// The second entry by the same collider adds no event.
		checkpoint.SendMessage("OnTriggerEnter", collider);

		var e = Assert.Single(GA.API.Design.Events);
		// The event name ends in the checkpoint object's name, lowercased.
		Assert.Equal("game:navigation:checkpoint:checkpoint_ford", e.eventName);
		Assert.Equal(70f, e.value);
		// The position is that of the collider's own object, the player's child at (1, 2, 3).
		Assert.Equal(new Vector3(1, 2, 3), e.position.Value);
		Assert.Empty(Host.Errors);
	}
}
