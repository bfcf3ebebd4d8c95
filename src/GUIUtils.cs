/*
 * Immediate-mode drawing helpers for OnGUI code. They draw progress bars with GUI.DrawTexture,
 * push textured or shaded quads and polylines straight through GL using lazily built materials,
 * and reset keyboard focus. The GL-based methods draw only during Repaint and take their tint from
 * GUI.color, so callers set that color first. The shader and texture Draw overloads all reuse one
 * hidden material and overwrite its shader and _MainTex on each call, so the last call's settings
 * stay on it.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GUIUtils
{
	public enum Direction
	{
		Horizontal,
		Vertical
	}

	/// <summary>
	/// Fills r with the background, then overlays a foreground strip sized by progress clamped to
	/// 0..1. GUI.color is restored at the end, so the caller's tint is untouched.
	/// </summary>
	public static void DrawProgressBar(Rect r, float progress, Color foreground, Color background, Direction direction = GUIUtils.Direction.Horizontal)
	{
		Color backupColor = GUI.color;

		// Draw the background rectangle first
		GUI.color = new Color(background.r, background.g, background.b, backupColor.a * background.a);
		GUI.DrawTexture(r, Imaging.blankTexture);

		// The foreground alpha is the product of the caller's and the foreground's alpha.
		GUI.color = new Color(foreground.r, foreground.g, foreground.b, backupColor.a * foreground.a);

		Rect progressRect;

		if(direction == Direction.Horizontal)
		{
			progressRect = new Rect(r.x, r.y, r.width * Mathf.Clamp01(progress), r.height);
		}
		else
		{
			// Vertical bars fill upward from the bottom edge: height 100 and progress 0.3 give a
			// strip 30 high that starts 70 below r.y.
			float totalHeight = r.height;
			float actualHeight = r.height * Mathf.Clamp01(progress);
			progressRect = new Rect(r.x, r.y + totalHeight - actualHeight, r.width, actualHeight);
		}

		GUI.DrawTexture(progressRect, Imaging.blankTexture);

		GUI.color = backupColor;
	}

	static Material _mat;
	private static Material mat
	{
		get
		{
			// Built once on first use and then kept in the static field.
			if(_mat == null) _mat = new Material("Shader \"Hidden/P\"{Subshader{Pass{}}}");
			return _mat;
		}
	}
	static Material _vertexColorMat;
	public static Material vertexColorMat
	{
		get {
			if(_vertexColorMat == null) _vertexColorMat = new Material(@"
Shader ""Hidden/GUIVTX"" 
{
	SubShader 
	{ 
		BindChannels 
		{
		   Bind ""Vertex"", vertex
		   Bind ""Color"", color
		} 
		Blend SrcAlpha OneMinusSrcAlpha
		Pass
		{
			SetTexture [_] { combine primary }
		}
	}
}");
			return _vertexColorMat;
		}
	}
	
	static Material _normalMat;
	public static Material normalMat
	{
		get
		{
			if(_normalMat == null) _normalMat = new Material(@"
Shader ""Hidden/GUI"" 
{
	Properties { _MainTex (""Tex"",	2D)	= ""white""	{} }
	SubShader 
	{ 
		Blend SrcAlpha OneMinusSrcAlpha
		Pass
		{
			SetTexture [_MainTex] { combine texture }
		}
	}
}");
			return _normalMat;
		}
	}
	
	static Material _hoverMat;
	public static Material hoverMat
	{
		get
		{
			if(_hoverMat == null) _hoverMat = new Material(@"
Shader ""Hidden/Hover"" 
{
	Properties { _MainTex (""Tex"",	2D)	= ""white""	{} }
	SubShader 
	{ 
		Blend SrcAlpha OneMinusSrcAlpha
		Pass
		{
			SetTexture [_MainTex] { combine texture DOUBLE }
		}
	}
}");
			return _hoverMat;
		}
	}
	
	public static void Draw(Rect rect, Material mat)
	{
		Draw(rect, new Vector2(rect.width, rect.height), mat);
	}
	
	/// <summary>
	/// Emits one quad in GUI pixel space. Texture coordinates are rect size divided by uvSize, so a
	/// uvSize equal to the rect maps the texture once. A 50x50 uvSize on a 100x100 rect gives
	/// coordinates up to 2, which repeats the texture twice on each axis when it wraps.
	/// </summary>
	public static void Draw(Rect rect, Vector2 uvSize, Material mat)
	{
		if(Event.current.type != EventType.Repaint)
			return;

		float layoutWidthScale = rect.width / uvSize.x;
		float layoutHeightScale = rect.height / uvSize.y;

		mat.SetPass(0);
		GL.Begin(GL.QUADS);
		GL.Color(GUI.color);
		// The top edge gets the high v coordinate and the bottom edge gets v = 0, which flips the
		// texture to match GUI space, where y grows downward.
		GL.TexCoord3(0.0f, layoutHeightScale, 0.0f); GL.Vertex3(rect.x, rect.y, 0);
		GL.TexCoord3(layoutWidthScale, layoutHeightScale, 0.0f); GL.Vertex3(rect.x + rect.width, rect.y, 0);
		GL.TexCoord3(layoutWidthScale, 0.0f, 0.0f); GL.Vertex3(rect.x + rect.width, rect.y + rect.height, 0);
		GL.TexCoord3(0.0f, 0.0f, 0.0f); GL.Vertex3(rect.x, rect.y + rect.height, 0);
		GL.End();
	}
	
	public static void Draw(Rect rect, Texture2D tex, Shader shader)
	{
		Draw(rect, new Vector2(rect.width, rect.height), tex, shader);
	}
	
	public static void Draw(Rect rect, Vector2 uvSize, Texture2D tex, Shader shader)
	{
		mat.shader = shader;
		mat.SetTexture("_MainTex", tex);
		Draw(rect, uvSize, mat);
	}
	
	public static void Draw(Rect rect, Shader shader)
	{
		mat.shader = shader;
		Draw(rect, new Vector2(rect.width, rect.height), mat);
	}
	
	public static void Draw(Rect rect, Texture2D tex, Material mat)
	{
		mat.SetTexture("_MainTex", tex);
		Draw(rect, new Vector2(rect.width, rect.height), mat);
	}
	
		
	/// <summary>
	/// Every point after the first is sent twice, so GL.LINES pairs consecutive points into
	/// segments: points A, B and C become segments A-B and B-C.
	/// </summary>
	public static void DrawLine(List<Vector2> line)
	{
		if(Event.current.type != EventType.Repaint)
			return;
		
		vertexColorMat.SetPass(0);
		GL.Begin(GL.LINES);
		GL.Color(GUI.color);
		
		bool first = true;
		foreach(Vector2 p in line)
		{
			GL.Vertex3(p.x, p.y, 0);
			if(!first) GL.Vertex3(p.x, p.y, 0);
			first = false;
		}
		
		GL.End();
	}
	
	/// <summary>
	/// Uses the same segment pairing as the list overload, for points given inline.
	/// </summary>
	public static void DrawLine(params Vector2[] points)
	{
		if(Event.current.type != EventType.Repaint)
			return;
		
		vertexColorMat.SetPass(0);
		GL.Begin(GL.LINES);
		GL.Color(GUI.color);
		
		bool first = true;
		foreach(Vector2 p in points)
		{
			GL.Vertex3(p.x, p.y, 0);
			if(!first) GL.Vertex3(p.x, p.y, 0);
			first = false;
		}
		
		GL.End();
	}
	
	public static void UnfocusGUI()
    {
        GUI.SetNextControlName(string.Empty); //Sometimes i use empty names on basic text fields so i can run this whenever it's not wanted
        GUI.FocusControl(string.Empty);
    }
}
