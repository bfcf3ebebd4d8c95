using UnityEngine;

public class UICustomSlider : MonoBehaviour {

	[SerializeField] private Texture2D[] backgrounds;
	[SerializeField] private Texture2D[] handles;
	[SerializeField] private bool showPercentage = false;
	[SerializeField] private GUIStyleAsset textAsset;
	[SerializeField] private AudioAsset firstClick;
	[SerializeField] private AudioAsset lastClick;
	[SerializeField] private float draggableAreaScale = 1f;
	
	private bool isDragging = false;
	
#if UNITY_EDITOR
	private void OnGUI() {
		debugValue = DrawSlider(new Rect(0,0,200,20), debugValue, 0f, 1f);
	}
	private float debugValue = 0.5f;
#endif
	
	public float DrawSlider(Rect rect, float currentValue, float min, float max) {
		
		//Add Dragging functionality
		float drawableWidth = rect.width;
		Rect draggableArea = new Rect(rect.center.x - drawableWidth/2 * draggableAreaScale, rect.yMin, drawableWidth * draggableAreaScale, rect.height);
		if(draggableArea.Contains(Event.current.mousePosition) && Event.current.type == EventType.mouseDown) {
			AudioPlayer.Blast(firstClick);
			isDragging = true;
		}
		if(isDragging && Event.current.type == EventType.mouseUp) {
			isDragging = false;
			AudioPlayer.Blast(lastClick);
		}
		
		currentValue = GUI.HorizontalSlider(draggableArea, currentValue, min, max, GUIStyle.none, GUIStyle.none);
		
		//Framerate Independant value
		float newPerc = Mathf.InverseLerp(min, max, currentValue);
		
		//Draw
		Rect handleRect = new Rect(rect);
		for(int i=0; i<backgrounds.Length; i++) {
			DrawBackground(rect, backgrounds[i]);
		}
		for(int i=0; i<handles.Length; i++) {
			handleRect = DrawHandle(handleRect, handles[i], newPerc);
		}
		if(showPercentage) {
			DrawPercentage(handleRect, textAsset, newPerc);
		}
		
		return currentValue;
	}
	
	private void DrawBackground(Rect rect, Texture2D texture) {
		GUI.DrawTexture(rect, texture);
	}
	
	private Rect DrawHandle(Rect rect, Texture2D texture, float perc) {
		//Figure out the new width of the handle
		float scale = rect.height / texture.height;
		Vector2 textureSize = new Vector2(texture.width*scale, texture.height*scale);
		
		//limit the draggable handle area
		rect.x += textureSize.x/2;
		rect.width -= textureSize.x;
		
		float newCenter = Mathf.Lerp(rect.xMin, rect.xMax, perc);
		rect.width = textureSize.x;
		rect.center = new Vector2(newCenter, rect.center.y);
		
		GUI.DrawTexture(rect, texture);
		return rect;
	}
	
	private void DrawPercentage(Rect rect, GUIStyleAsset textAsset, float perc) {
		ButtonUtils.Label(rect, Mathf.RoundToInt(perc*100) + "%", textAsset.guiStyle);
	}
		
}
