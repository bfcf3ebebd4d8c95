/*
 * Draws a layered panel of textures over a rectangle, by default the whole screen on each GUI
 * pass. DrawPanel draws every tiling background, then every stretched background, then border
 * strips on all four edges, then mirrored corner pieces, so later layers sit on top. Sizes scale
 * with the scale field, and the shared textureSize field is overwritten by each border or corner
 * call.
 */
using UnityEngine;

public class UIBackgroundPanel : MonoBehaviour {

	[SerializeField] private Texture2D[] tilingBackgrounds;
	[SerializeField] private Texture2D[] fullScreenBackgrounds;
	[SerializeField] private Texture2D[] borders;
	[SerializeField] private Texture2D[] corners;
	[SerializeField] private float scale = 1f;
	private Vector2 textureSize = Vector2.zero;
	
	private void OnGUI() {
		DrawPanel(new Rect(0, 0, Screen.width, Screen.height));
	}
	public void DrawPanel(Rect rect) {
		for(int i=0; i<tilingBackgrounds.Length; i++) {
			DrawTilingBackground(rect, tilingBackgrounds[i]);
		}
		for(int i=0; i<fullScreenBackgrounds.Length; i++) {
			DrawFullScreenBackground(rect, fullScreenBackgrounds[i]);
		}
		for(int i=0; i<borders.Length; i++) {
			DrawBorders(rect, borders[i]);
		}
		for(int i=0; i<corners.Length; i++) {
			DrawCorners(rect, corners[i]);
		}
	}
	
	private void DrawTilingBackground(Rect rect, Texture2D texture) {
		Rect uvRect = GetUVRect(texture, rect);
		// GetUVRect gives the repeat count; dividing by scale enlarges the texels, e.g. a 512 wide
		// rect, a 256 texture and scale 2 give one repeat.
		uvRect.xMax /= scale;
		uvRect.yMax /= scale;
		GUI.DrawTextureWithTexCoords(rect, texture, uvRect);
	}
	
	private void DrawFullScreenBackground(Rect rect, Texture2D texture) {
		GUI.DrawTexture(rect, texture);
	}
	
	private void DrawBorders(Rect rect, Texture2D texture) {
		textureSize.Set(texture.width*scale, texture.height*scale);
		
		Matrix4x4 oldMatrix;
		Vector2 offset;
		Rect uvRect;
		
		// A strip centred on the origin, as long as the panel is tall and as thick as the scaled
		// texture height; the side edges move it to the edge centre and rotate it upright.
		Rect horizontalRect = new Rect(-rect.height/2, -textureSize.y/2, rect.height, textureSize.y);
		
		//top
		Rect topRect = new Rect(rect.xMin, rect.yMin, rect.width, textureSize.y);
		uvRect = GetUVRect(texture, topRect);
		// Height 1 fits the texture once across the strip's thickness while the width keeps
		// repeating along its length.
		uvRect.height = 1;
		GUI.DrawTextureWithTexCoords(topRect, texture, uvRect);
		
		//bottom
		Rect botRect = new Rect(rect.xMin, rect.yMax, rect.width, -textureSize.y);
		oldMatrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(0, GUI.matrix.MultiplyPoint(botRect.center));
		uvRect = GetUVRect(texture, botRect);
		uvRect.height = 1;
		GUI.DrawTextureWithTexCoords(botRect, texture, uvRect);
		
		// Each rotated strip restores the saved matrix so the next strip and later layers are not
		// rotated.
		GUI.matrix = oldMatrix;
		
		//left
		offset = new Vector2(rect.xMin + textureSize.y/2, rect.yMin + rect.height/2);
		Rect leftRect = new Rect(horizontalRect);
		leftRect.center += offset;
		oldMatrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(270, GUI.matrix.MultiplyPoint(leftRect.center));
		uvRect = GetUVRect(texture, leftRect);
		uvRect.height = 1;
		GUI.DrawTextureWithTexCoords(leftRect, texture, uvRect);
		
		GUI.matrix = oldMatrix;
		
		//right
		offset = new Vector2(rect.xMax - textureSize.y/2, rect.yMin + rect.height/2);
		Rect rightRect = new Rect(horizontalRect);
		rightRect.center += offset;
		oldMatrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(90, GUI.matrix.MultiplyPoint(rightRect.center));
		uvRect = GetUVRect(texture, rightRect);
		uvRect.height = 1;
		GUI.DrawTextureWithTexCoords(rightRect, texture, uvRect);
		
		GUI.matrix = oldMatrix;
	}
	
	private void DrawCorners(Rect rect, Texture2D texture) {
		textureSize.Set(texture.width*scale, texture.height*scale);
		
		//normal mapping
		Rect topLeftCorner = new Rect(rect.xMin, rect.yMin, textureSize.x, textureSize.y);
		Rect topRightCorner = new Rect(rect.xMax - textureSize.x, rect.yMin, textureSize.x, textureSize.y);
		Rect botRightCorner = new Rect(rect.xMax - textureSize.x, rect.yMax - textureSize.y, textureSize.x, textureSize.y);
		Rect botLeftCorner = new Rect(rect.xMin, rect.yMax - textureSize.y, textureSize.x, textureSize.y);
		
		// Negative UV width or height mirrors the texture, so one top-left corner image serves all
		// four corners.
		Rect topLeftCoord = new Rect(0,0,1,1);
		Rect topRightCoord = new Rect(1,0,-1,1);
		Rect botRightCoord = new Rect(1,1,-1,-1);
		Rect botLeftCoord = new Rect(0,1,1,-1);
		
		//draw calls
		GUI.DrawTextureWithTexCoords(	topLeftCorner, texture, topLeftCoord);
		GUI.DrawTextureWithTexCoords(	topRightCorner, texture, topRightCoord);
		GUI.DrawTextureWithTexCoords(	botRightCorner, texture, botRightCoord);
		GUI.DrawTextureWithTexCoords(	botLeftCorner, texture, botLeftCoord);
	}
	
	private Rect GetUVRect(Texture2D texture, Rect targetRectangle) {
		// The ratio counts how many times the texture fits; a 300 pixel wide rect over a 100 pixel
		// texture gives 3.
		return new Rect(0, 0, targetRectangle.width / texture.width, targetRectangle.height / texture.height);
	}
	
}
