// Stand-in of the Unity engine: Screen (size set by the host, resolution and cursor values kept). Only what the game's scripts call.
namespace UnityEngine
{
	public partial class Screen
	{
		static int w = 1024;
		static int h = 768;

		public static int width
		{
			get { return w; }
		}

		public static int height
		{
			get { return h; }
		}

		public static bool fullScreen { get; set; }
		public static bool lockCursor { get; set; }
		public static bool showCursor { get; set; } = true;

		/// <summary>
		/// A fixed list of eight sizes, not the monitor's supported modes that Unity reports.
		/// </summary>
		static int[] sizes = { 640, 480, 800, 600, 1024, 768, 1280, 720, 1280, 1024, 1366, 768, 1600, 900, 1920, 1080 };

		public static Resolution[] resolutions
		{
			get
			{
				Resolution[] list = new Resolution[sizes.Length / 2];
				for (int i = 0; i < list.Length; i++)
				{
					list[i].width = sizes[2 * i];
					list[i].height = sizes[2 * i + 1];
				}
				return list;
			}
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Set(width, height);
			fullScreen = fullscreen;
		}

		internal static void Set(int width, int height)
		{
			w = width;
			h = height;
		}

		internal static void Reset()
		{
			Set(1024, 768);
			fullScreen = false;
			lockCursor = false;
			showCursor = true;
		}
	}
}
