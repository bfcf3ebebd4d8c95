/*
 * Checks options kept through Manager against the audio and quality state they drive. A volume
 * option sets its channel's volume, and through it the volume of a sound already playing. The
 * result screen fades the effects and voice channels to silence, then restores them when the
 * player leaves it. A quality level clicked in the options menu is applied, and comes back when
 * the option is created again.
 */
using System.Collections.Generic;
using EngineHost;
using Options;
using UnityEngine;
using Xunit;

// Options kept through Options.Manager, the audio channels they set and the sounds playing on them.
public class AudioOptionsTests
{
	[Fact]
	public void VolumeOptionSetsItsChannelAndTheSoundsPlayingOnIt()
	{
		World.Clear();
		AudioAsset asset = ScriptableObject.CreateInstance<AudioAsset>();
		asset.volume = 0.8f;

		Manager.Get<SoundEffectVolume>().Value = 0.5f;
		AudioSource source = AudioPlayer.Blast(asset).source;
		source.loop = true;
		Assert.Equal(0.5f, Channel.GetChannel(Channel.Identifier.SFX).Volume);
		// The asset's 0.8 times the channel's 0.5 gives 0.4; with the option at 0.25 below, the
		// same source reads 0.2.
		Assert.Equal(0.4f, source.volume, 4);

		Manager.Get<SoundEffectVolume>().Value = 0.25f;
		Host.Step();
		Assert.Equal(0.2f, source.volume, 4);
		// Changing the effects option leaves the voices channel at its full 1.
		Assert.Equal(1f, Channel.GetChannel(Channel.Identifier.VOICES).Volume);
	}

	[Fact]
	public void ResultScreenFadesEffectsAndVoicesOutAndRestoresThemOnLeaving()
	{
		World.Clear();
		Init.BuildLayout();
		Manager.Get<SoundEffectVolume>().Value = 0.8f;
		Manager.Get<VoiceVolume>().Value = 0.6f;
		GoalManager.currentGoals = new List<MissionGoal<MissionType>>();
		GameObject singletons = new GameObject("Singletons");
		singletons.tag = "Singletons";
		singletons.AddComponent<Score>();
		var manager = World.Add<InterfaceManager>("Interface");
		var result = new GameObject("ResultScreen").AddComponent<ResultScreen>();
		var next = new GameObject("Next").AddComponent<InterfaceScreen>();
		manager.firstScreen = result;
		manager.transitions.Add(new InterfaceManager.Transition { from = result, eventName = "MainMenu", to = next });
		Host.Step(2);
		Channel sfx = Channel.GetChannel(Channel.Identifier.SFX);

		Host.Run(0.25f);
		// A quarter second in, the effects channel is partway down from 0.8; after 0.55 seconds in
		// all, it and the voices channel are at 0.
		Assert.InRange(sfx.Volume, 0.2f, 0.6f);
		Host.Run(0.3f);
		Assert.Equal(0f, sfx.Volume);
		Assert.Equal(0f, Channel.GetChannel(Channel.Identifier.VOICES).Volume);

		// The click raises MainMenu, so the transition added above moves to Next, and the channels
		// return to the 0.8 and 0.6 set at the start.
		World.ClickOn(GUISystem.result_screen.main_menu_clickable);
		Assert.True(manager.IsActive("Next"));
		Assert.Equal(0.8f, sfx.Volume);
		Assert.Equal(0.6f, Channel.GetChannel(Channel.Identifier.VOICES).Volume);
	}

	[Fact]
	public void QualityChosenInTheOptionsMenuIsKeptAndApplied()
	{
		World.Clear();
		Init.BuildLayout();
		World.Add<OptionsMenu>().Show();
		Host.Step();

		World.ClickOn(GUISystem.options_screen.graphics_quality_low_clickablearea);
		// The low button maps to level 0.
		Assert.Equal(0, QualitySettings.GetQualityLevel());

		// A new run: the engine starts at its own level, the option comes back from PlayerPrefs.
		QualitySettings.SetQualityLevel(QualitySettings.names.Length - 1);
		// The highest level was just set, so getting back "low" and level 0 shows the option
		// restoring and applying the kept value.
		Quality quality = Manager.CreateOption<Quality>();
		Assert.Equal("low", quality.Value);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}
}
