// Stand-in of the engine's player: loads the game's levels, runs its frames in real time and reads
// typed commands from standard input (click, type, key, add, wait, show, quit). It starts the stand-in server
// (or uses the one player.json names) and plays the page the game ran in (Page.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using EngineHost;
using UnityEngine;

static class Program
{
	static DateTime nextFrame = DateTime.UtcNow;

	// Player [server address]: with no address, the one player.json gives, or a stand-in server started here.
	static void Main(string[] args)
	{
		JsonElement settings = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "player.json"))).RootElement;
		string server = args.Length > 0 ? args[0] : settings.GetProperty("serverAddress").GetString();
		if (string.IsNullOrEmpty(server))
			server = StandInServer.Start(settings.GetProperty("serverPort").GetInt32()).Address;
		Uri serverUri = new Uri(server);
		Host.AbsoluteURL = "http://" + settings.GetProperty("pageHost").GetString() + ":" + serverUri.Port + serverUri.AbsolutePath + "index.html";
		Host.Page = new PageStandIn(settings.GetProperty("userId").GetString(), settings.GetProperty("userName").GetString(), settings.GetProperty("userPicture").GetString()).Run;
		Host.LevelBuilder = level => new GameObject("Init").AddComponent<Init>();
		Console.WriteLine("page " + Host.AbsoluteURL + "; commands: click <label, canvas.member or textfield/textarea n>, type <text>, key <KeyCode>, add <Component>, wait <seconds>, show, quit");

		Application.LoadLevel("InitScene");
		Frames(2);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string argument = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "click": Click(argument); break;
				case "type": HostInput.Type(argument); Frames(2); break;
				case "key": Key(argument); break;
				case "add": Add(argument); break;
				case "wait": Frames(Mathf.RoundToInt(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture) / Host.FrameTime)); break;
				case "show": Show(); break;
				case "quit": return;
				case "": break;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}
	}

	// Runs frames at the engine's pace, so that web replies arrive as they would.
	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Host.Step();
			nextFrame = nextFrame.AddSeconds(Host.FrameTime);
			TimeSpan wait = nextFrame - DateTime.UtcNow;
			if (wait > TimeSpan.Zero)
				Thread.Sleep(wait);
			else
				nextFrame = DateTime.UtcNow;
		}
	}

	static void Click(string target)
	{
		DrawnControl control = GuiLog.LastFrame.LastOrDefault(c => string.Equals(c.Text, target, StringComparison.OrdinalIgnoreCase) || string.Equals(FieldName(c), target, StringComparison.OrdinalIgnoreCase));
		Rect rect;
		if (control != null)
		{
			rect = control.Rect;
		}
		else
		{
			string[] parts = target.Split('.');
			Type canvas = parts.Length == 2 ? typeof(GUISystem.Master).Assembly.GetType("GUISystem." + parts[0]) : null;
			if (canvas == null || !Enum.IsDefined(canvas, parts[1]))
			{
				Console.WriteLine("nothing drawn as '" + target + "'");
				return;
			}
			rect = GUISystem.Master.Get((Enum)Enum.Parse(canvas, parts[1]));
		}
		HostInput.Click(rect.center.x, rect.center.y);
		Frames(4);
	}

	static void Key(string name)
	{
		KeyCode key;
		if (!Enum.TryParse(name, true, out key))
		{
			Console.WriteLine("no key " + name);
			return;
		}
		HostInput.PressKey(key);
		Frames(3);
	}

	// A new object with that component of the game's scripts in the running level, as a developer places one in a scene.
	static void Add(string name)
	{
		Type type = typeof(Init).Assembly.GetType(name);
		if (type == null || !typeof(Component).IsAssignableFrom(type))
		{
			Console.WriteLine("no component " + name);
			return;
		}
		new GameObject(type.Name).AddComponent(type);
		Frames(2);
	}

	// "textfield 2" for the second text field drawn last frame ("textarea 1" alike): the name show gives and click takes, as a field may show no text.
	static string FieldName(DrawnControl c)
	{
		if (c.Kind != "TextField" && c.Kind != "TextArea")
			return "";
		return c.Kind.ToLowerInvariant() + " " + (GuiLog.LastFrame.Where(d => d.Kind == c.Kind).ToList().IndexOf(c) + 1);
	}

	// The canvas.member whose rectangle a control fills, for controls that show no text.
	static string LayoutName(Rect rect)
	{
		foreach (Type canvas in typeof(GUISystem.Master).Assembly.GetTypes().Where(t => t.IsEnum && t.Namespace == "GUISystem" && !t.IsNested))
			foreach (Enum member in Enum.GetValues(canvas))
				if ((Rect)GUISystem.Master.Get(member) == rect)
					return canvas.Name + "." + member;
		return "";
	}

	// What the GUI drew last frame: the screens that are on, then each text, button, toggle and text field.
	static void Show()
	{
		List<string> screens = UnityEngine.Object.FindObjectsOfType(typeof(InterfaceScreen)).Cast<InterfaceScreen>().Where(s => s.enabled).Select(s => s.name).ToList();
		Console.WriteLine("screen: " + string.Join(", ", screens));
		HashSet<string> canvases = new HashSet<string>();
		foreach (DrawnControl c in GuiLog.LastFrame)
		{
			string layout = LayoutName(c.Rect);
			if (layout != "")
				canvases.Add(layout.Split('.')[0]);
			if (c.Kind == "Toggle")
				Console.WriteLine("  [" + (c.Value ? "x" : " ") + "] " + (string.IsNullOrEmpty(c.Text) ? layout : c.Text));
			else if (c.Kind == "Slider")
				Console.WriteLine("  slider " + c.Number.ToString("0.00") + "   (" + layout + ")");
			else if (FieldName(c) != "")
				Console.WriteLine("  " + FieldName(c) + ": " + c.Text);
			else if (!string.IsNullOrEmpty(c.Text) && c.Kind != "Texture")
				Console.WriteLine("  " + c.Text + (layout == "" ? "" : "   (" + layout + ")"));
		}
		// The game's buttons answer on rectangles of their own, which nothing draws.
		foreach (string canvas in canvases)
		{
			string[] areas = Enum.GetNames(typeof(GUISystem.Master).Assembly.GetType("GUISystem." + canvas)).Where(m => m.Contains("click")).ToArray();
			if (areas.Length > 0)
				Console.WriteLine("  click areas: " + string.Join(", ", areas.Select(m => canvas + "." + m)));
		}
	}
}
