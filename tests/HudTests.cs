using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;

public class HudTests
{
	[Fact]
	public void Probe()
	{
		World.Clear();
		Host.LevelBuilder = level => new GameObject("Init").AddComponent<Init>();
		Application.LoadLevel("Game");
		for (int i = 0; i < 10; i++)
		{
			Host.Run(0.5f);
			GameObject hud = GameObject.Find("HUD");
			var m = Object.FindObjectOfType<InterfaceManager>();
			System.Console.WriteLine(i + " hud " + (hud != null && hud.activeSelf) + " game " + m.IsActive("GameState") + " intro " + m.IsActive("IS_IntroCutscene") + " ts " + Time.timeScale + " " + string.Join("|", GuiLog.LastFrame.Select(c => c.Kind + ":" + c.Text)));
		}
		System.Console.WriteLine(string.Join("\n", Host.Errors));
	}
}
