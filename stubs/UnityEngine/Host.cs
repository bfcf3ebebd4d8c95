// Host side of the engine stand-in: the frame loop, level loading, the page and the clearing of the world.
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace EngineHost
{
	public static class Host
	{
		public static float FrameTime = 1f / 60f;
		public static Action<string> LevelBuilder;
		public static string[] Levels = { "InitScene", "Game" };
		public static Action<string> Page;
		public static string AbsoluteURL = "";
		public static bool InternetReachable = true;
		public static bool IsEditor = false;
		public static List<string> Errors = new List<string>();

		public static void Reset()
		{
			Runtime.Clear();
			Resources.Reset();
			UnityEngine.Time.Reset();
			PlayerPrefs.DeleteAll();
			HostInput.Reset();
			GUI.Reset();
			Screen.Reset();
			Shader.Reset();
			QualitySettings.Reset();
			Gizmos.Reset();
			Physics.Reset();
			AudioListener.Reset();
			Application.level = 0;
			Application.pendingLevel = -1;
			Application.pendingAsync = null;
			FrameTime = 1f / 60f;
			AbsoluteURL = "";
			InternetReachable = true;
			IsEditor = false;
			LevelBuilder = null;
			Page = null;
			Errors.Clear();
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
				Frame();
		}

		// Steps frames until that much unscaled time has passed.
		public static void Run(float seconds)
		{
			float end = UnityEngine.Time.unscaled + seconds - FrameTime * 0.001f;
			while (UnityEngine.Time.unscaled < end)
				Frame();
		}

		static void Frame()
		{
			UnityEngine.Time.Advance(FrameTime);
			Input.BeginFrame();
			List<MonoBehaviour> all = Runtime.behaviours;

			bool started = true;
			while (started)
			{
				started = false;
				for (int i = 0, n = all.Count; i < n; i++)
				{
					MonoBehaviour mb = all[i];
					if (!mb.started && !mb.destroyed && mb.awoken && mb.isEnabled && mb.go.activeInHierarchy)
					{
						mb.started = true;
						started = true;
						Runtime.Call(mb, mb.messages.Start, null);
					}
				}
			}

			// FixedUpdate, physics and fixed-phase coroutines run exactly once per frame here,
			// stepped by that frame's deltaTime, unlike Unity, which runs them zero or more times
			// per frame in fixed time steps.
			if (UnityEngine.Time.timeScale > 0f)
			{
				Each(m => m.FixedUpdate);
				Physics.Simulate(UnityEngine.Time.deltaTime);
				Runtime.RunCoroutines(Runtime.Phase.Fixed);
			}
			Each(m => m.Update);
			Runtime.RunCoroutines(Runtime.Phase.Update);
			Each(m => m.LateUpdate);

			// As the engine does, a script's GUI.depth orders it: the lowest depth hears input first and is drawn last, on top.
			List<MonoBehaviour> gui = all.FindAll(mb => mb.messages.OnGUI != null);
			gui = gui.OrderBy(mb => mb.guiDepth).ToList();
			foreach (UnityEngine.Event e in Input.FrameEvents())
			{
				GUI.BeginPass(e);
				bool repaint = e.type == EventType.Repaint;
				for (int k = 0, n = gui.Count; k < n; k++)
				{
					MonoBehaviour mb = gui[repaint ? n - 1 - k : k];
					if (Live(mb))
					{
						GUI.BeginPass(e);
						Runtime.Call(mb, mb.messages.OnGUI, null);
						mb.guiDepth = GUI.depth;
					}
				}
			}

			Runtime.RunCoroutines(Runtime.Phase.EndOfFrame);
			Runtime.DestroyQueued();
			LoadPendingLevel();
		}

		static bool Live(MonoBehaviour mb)
		{
			return mb.started && !mb.destroyed && mb.isEnabled && mb.go.activeInHierarchy;
		}

		static void Each(Func<Runtime.MessageSet, Runtime.Message> pick)
		{
			List<MonoBehaviour> all = Runtime.behaviours;
			for (int i = 0, n = all.Count; i < n; i++)
			{
				MonoBehaviour mb = all[i];
				Runtime.Message m = pick(mb.messages);
				if (m != null && Live(mb))
					Runtime.Call(mb, m, null);
			}
		}

		// Every root object not kept by DontDestroyOnLoad goes (with its children); the host builds the level.
		static void LoadPendingLevel()
		{
			int index = Application.pendingLevel;
			AsyncOperation op = Application.pendingAsync;
			if (index < 0)
				return;
			if (op != null)
			{
				op.progress = 0.9f;
				if (!op.allowSceneActivation)
					return;
			}
			Application.pendingLevel = -1;
			Application.pendingAsync = null;
			foreach (GameObject go in Runtime.objects.ToArray())
				if (!go.destroyed && go.t.parentT == null && !go.keepOnLoad)
					Runtime.DestroyNow(go);
			Runtime.DestroyQueued();
			Application.level = index;
			if (LevelBuilder != null)
			{
				try
				{
					LevelBuilder(Levels[index]);
				}
				catch (Exception e)
				{
					Runtime.Report(e);
				}
			}
			if (op != null)
			{
				op.progress = 1f;
				op.isDone = true;
			}
		}
	}
}
