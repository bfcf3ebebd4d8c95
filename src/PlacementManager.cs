/*
 * Stacks rectangles upward from the bottom of the screen. Each new key is placed just above the
 * highest rectangle registered so far, and its offset is cached until Unregister.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlacementManager : MonoBehaviour {
	private Dictionary<object, Rect> currentRectangles = new Dictionary<object, Rect>();
	private Dictionary<object, Vector2> offsets = new Dictionary<object, Vector2>();
	
	public Vector2 RequestOffset(object o, Rect r){
		if(!currentRectangles.ContainsKey(o)){
			currentRectangles.Add(o, r);
			offsets.Add(o, Vector2.zero);
			float height = Screen.height;
			foreach(KeyValuePair<object, Rect> k in currentRectangles){
				if(k.Key != o){
					if(k.Value.y < height){
						height = k.Value.y;
					}
				}
			}
			Rect result = r;
			// Example: with no other rectangles and Screen.height 768, a rect 100 high lands at y
			// 668, and the next one lands at 568.
			result.y = height-result.height;
			currentRectangles[o] = result;
			offsets[o] = new Vector2(0, result.y-r.y);
		}
		return offsets[o];
	}

	public void Unregister(object o){
		currentRectangles.Remove(o);
		offsets.Remove(o);
	}
}
