// Stand-in of the Unity engine: textures (Texture, Texture2D with a real pixel buffer, RenderTexture, TextureFormat, FilterMode). Only what the game's scripts call.
namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public partial class Texture : Object
	{
		internal int w;
		internal int h;

		public int width
		{
			get { return w; }
		}

		public int height
		{
			get { return h; }
		}

		/// <summary>
		/// Starts at Point, the enum's zero, while a new texture in Unity starts at Bilinear.
		/// </summary>
		public FilterMode filterMode { get; set; }
	}

	public partial class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true)
		{
		}

		/// <summary>
		/// The format and mipmap arguments are ignored: every texture keeps full Color values,
		/// alpha included.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			w = width;
			h = height;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			pixels[Index(x, y)] = color;
		}

		// Out of range coordinates repeat, as with the engine's default wrap mode.
		public Color GetPixel(int x, int y)
		{
			return pixels[Index(x, y)];
		}

		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * w - 0.5f;
			float y = v * h - 0.5f;
			int x0 = Mathf.FloorToInt(x);
			int y0 = Mathf.FloorToInt(y);
			float tx = x - x0;
			float ty = y - y0;
			Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
			Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
			return Color.Lerp(bottom, top, ty);
		}

		public void Apply()
		{
		}

		int Index(int x, int y)
		{
			x = ((x % w) + w) % w;
			y = ((y % h) + h) % h;
			return y * w + x;
		}
	}

	public partial class RenderTexture : Texture
	{
		public int depth { get; set; }
		public bool isCubemap { get; set; }

		public RenderTexture(int width, int height, int depth)
		{
			w = width;
			h = height;
			this.depth = depth;
		}
	}
}
