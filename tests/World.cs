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

	// Sets a serialized field by its name, as the scene loader does.
	public static void Set(object target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			System.Reflection.FieldInfo f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
			if (f != null)
			{
				f.SetValue(target, value);
				return;
			}
		}
		throw new ArgumentException(field);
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
