using System;
using System.Linq;
using EngineHost;
using UnityEngine;

// Drives the engine stand-in as the player would: a cleared world, frames, clicks on what the GUI drew.
public static class World
{
	public static void Clear()
	{
		Host.Reset();
	}

	public static T Add<T>(string name = null) where T : Component
	{
		return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
	}

	// The authored layout is not written: one canvas per GUISystem enum, one rectangle per member, each in its own cell.
	public static void BuildLayout()
	{
		var enums = typeof(GUISystem.Master).Assembly.GetTypes().Where(t => t.IsEnum && !t.IsNested && t.Namespace == "GUISystem").ToList();
		int columns = (int)System.Math.Ceiling(System.Math.Sqrt(enums.Sum(e => Enum.GetNames(e).Length)));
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
				// Awake subscribes to the canvas: it runs when the canvas is activated, after Init.
				var rectangleObject = new GameObject(member);
				rectangleObject.SetActive(false);
				var rectangle = rectangleObject.AddComponent<GUISystem.Rectangle>();
				canvas.Add(rectangle);
				rectangle.Init(canvas);
				rectangle.basisRect = new Rect(cell % columns * w + 1, cell / columns * h + 1, w - 2, h - 2);
				rectangleObject.SetActive(true);
				cell++;
			}
			canvasObject.SetActive(true);
		}
	}

	public static bool Drawn(string text)
	{
		return GuiLog.LastFrame.Any(c => c.Text == text);
	}

	// Clicks the centre of the last control drawn with that text, then lets the press and the release pass.
	public static void Click(string text)
	{
		var control = GuiLog.LastFrame.LastOrDefault(c => c.Text == text);
		if (control == null)
			throw new InvalidOperationException("nothing drawn with the text '" + text + "': " + string.Join(", ", GuiLog.LastFrame.Select(c => c.Kind + " '" + c.Text + "'")));
		HostInput.Click(control.Rect.center.x, control.Rect.center.y);
		Host.Step(3);
	}

	// Clicks the centre of a layout rectangle (after BuildLayout), then lets the press and the release pass.
	public static void ClickOn(Enum member)
	{
		Rect r = GUISystem.Master.Get(member);
		HostInput.Click(r.center.x, r.center.y);
		Host.Step(3);
	}
}
