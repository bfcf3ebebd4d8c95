// Stand-in of the Unity engine: renderers, materials, shaders, meshes, lens flares, quality settings, GL and Gizmos (values kept, nothing drawn). Only what the game's scripts call.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public partial class Renderer : Component
	{
		Material _material;

		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }

		// like the engine: the first read gives this renderer its own copy of the shared material
		public Material material {
			get {
				if (_material == null) {
					// Unity names the renderer's copy after the original with " (Instance)"
					// appended, but this copy keeps the original name unchanged.
					_material = sharedMaterial != null ? new Material(sharedMaterial) : new Material(new Shader());
					sharedMaterial = _material;
				}
				return _material;
			}
			set { _material = value; sharedMaterial = value; }
		}
	}

	public partial class MeshRenderer : Renderer { }

	public partial class Shader : Object
	{
		static readonly Dictionary<string, Vector4> globalVectors = new Dictionary<string, Vector4>();

		/// <summary>
		/// Unity gives null for a shader name it cannot find, but here every name, even an unknown
		/// or empty one, gives a new shader with that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }

		public static void SetGlobalVector(string propertyName, Vector4 vec) { globalVectors[propertyName] = vec; }

		internal static void Reset() { globalVectors.Clear(); }
	}

	public partial class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Shader shader { get; set; }

		public Material() { shader = new Shader(); }

		public Material(Shader shader) { this.shader = shader; }

		// shader source: the shader takes the name written after the keyword Shader
		public Material(string contents)
		{
			Match m = Regex.Match(contents ?? "", "Shader\\s*\"([^\"]*)\"");
			shader = Shader.Find(m.Success ? m.Groups[1].Value : "");
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public bool HasProperty(string propertyName)
		{
			// Unity answers from the properties its shader declares, but here only a name already
			// set through SetColor, SetFloat or SetTexture counts, so a fresh material has none.
			return colors.ContainsKey(propertyName) || floats.ContainsKey(propertyName) || textures.ContainsKey(propertyName);
		}

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.clear;
		}

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }

		public float GetFloat(string propertyName)
		{
			float f;
			return floats.TryGetValue(propertyName, out f) ? f : 0f;
		}

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		public bool SetPass(int pass) { return true; }
	}

	public partial class Mesh : Object
	{
		Vector3[] _vertices = new Vector3[0];
		Vector3[] _normals = new Vector3[0];
		Vector4[] _tangents = new Vector4[0];
		Color[] _colors = new Color[0];
		int[] _triangles = new int[0];

		// like the engine, reads and writes copy the arrays
		public Vector3[] vertices { get { return (Vector3[])_vertices.Clone(); } set { _vertices = (Vector3[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])_normals.Clone(); } set { _normals = (Vector3[])value.Clone(); } }
		public Vector4[] tangents { get { return (Vector4[])_tangents.Clone(); } set { _tangents = (Vector4[])value.Clone(); } }
		public Color[] colors { get { return (Color[])_colors.Clone(); } set { _colors = (Color[])value.Clone(); } }
		/// <summary>
		/// Unity refuses triangles whose indices fall outside the vertex array, but this setter
		/// stores any indices.
		/// </summary>
		public int[] triangles { get { return (int[])_triangles.Clone(); } set { _triangles = (int[])value.Clone(); } }
		public int vertexCount { get { return _vertices.Length; } }
	}

	public partial class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	public partial class LensFlare : Behaviour
	{
		public float brightness { get; set; } = 1f;
	}

	public static partial class QualitySettings
	{
		static int level = 1;

		public static string[] names { get { return new[] { "Low", "High" }; } }

		public static int GetQualityLevel() { return level; }

		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
		{
			level = Mathf.Clamp(index, 0, names.Length - 1);
		}

		internal static void Reset() { level = 1; }
	}

	public static partial class GL
	{
		public const int LINES = 1;
		public const int QUADS = 7;

		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex3(float x, float y, float z) { }
		public static void TexCoord3(float x, float y, float z) { }
	}

	public static partial class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		internal static void Reset()
		{
			color = Color.white;
			matrix = Matrix4x4.identity;
		}

		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
