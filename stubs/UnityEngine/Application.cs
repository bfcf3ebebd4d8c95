// Stand-in of the Unity engine: Application (levels through the host, page calls, platform), RuntimePlatform, NetworkReachability. Only what the game's scripts call.
using System;
using System.IO;
using EngineHost;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsWebPlayer = 5,
		WindowsEditor = 7
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public sealed partial class Application
	{
		internal static int level;
		internal static int pendingLevel = -1;
		internal static AsyncOperation pendingAsync;

		public static int loadedLevel
		{
			get { return level; }
		}

		public static string loadedLevelName
		{
			get { return level >= 0 && level < Host.Levels.Length ? Host.Levels[level] : ""; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static bool isEditor
		{
			get { return Host.IsEditor; }
		}

		public static RuntimePlatform platform
		{
			get { return Host.IsEditor ? RuntimePlatform.WindowsEditor : RuntimePlatform.WindowsWebPlayer; }
		}

		// Plain numbers, so that System.Version reads it.
		public static string unityVersion
		{
			// A fixed string here; Unity gives the version of the engine that runs.
			get { return "4.3.4"; }
		}

		public static string dataPath
		{
			get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets").Replace('\\', '/'); }
		}

		public static string absoluteURL
		{
			get { return Host.AbsoluteURL ?? ""; }
		}

		public static NetworkReachability internetReachability
		{
			get { return Host.InternetReachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		static int IndexOf(string name)
		{
			return Array.IndexOf(Host.Levels, name);
		}

		public static bool CanStreamedLevelBeLoaded(string levelName)
		{
			return IndexOf(levelName) >= 0;
		}

		public static bool CanStreamedLevelBeLoaded(int levelIndex)
		{
			return levelIndex >= 0 && levelIndex < Host.Levels.Length;
		}

		public static float GetStreamProgressForLevel(string levelName)
		{
			// Gives 1 or 0 at once here, with no streaming; a Unity web player reports the level's
			// download progress.
			return CanStreamedLevelBeLoaded(levelName) ? 1f : 0f;
		}

		public static void LoadLevel(string name)
		{
			Queue(IndexOf(name), name, null);
		}

		public static void LoadLevel(int index)
		{
			Queue(index, index.ToString(), null);
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			Queue(IndexOf(levelName), levelName, op);
			return op;
		}

		// The load happens at the end of the frame (EngineHost.Host.Step).
		static void Queue(int index, string name, AsyncOperation op)
		{
			if (!CanStreamedLevelBeLoaded(index))
			{
				Runtime.EngineError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = index;
			pendingAsync = op;
		}

		public static void ExternalEval(string script)
		{
			// With no page set, the script is dropped; Unity's web player runs it as JavaScript in
			// the page.
			if (Host.Page != null)
				Host.Page(script);
		}
	}
}
