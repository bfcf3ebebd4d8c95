/*
 * Draws an on-screen table of the live state of chosen animations on the first Animation found on
 * this object or its children, one coloured row per state. Rows come from the watched sets, and by
 * default Awake fills these with every state. Each set gets its own colour, kept in step with the
 * number of sets. Sorting by layer runs after drawing, so it reorders the rows shown on the next
 * GUI pass.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationDebugger : MonoBehaviour {
	private Animation _animations;
	
	public List<AnimationSet> animationSetsToWatch = new List<AnimationSet>();
	public List<Color> colors = new List<Color>();
	
	public float backgroundAlpha = 0.3f;
	
	public bool sortByLayer = true;
	
	public bool monitorAllAnimations = true;
	
	
	/// <summary>
	/// The search covers this object and its children; the first result is cached, but while none
	/// is found the search repeats on every access.
	/// </summary>
	private Animation animations {
		get {
			if(_animations == null) {
				_animations = gameObject.GetComponentInChildren<Animation>(); 
			}
			return _animations;
		}
	}
	
	private void Awake() {
		// The set is built before the editor check, and outside the editor the component is
		// destroyed, so OnGUI never draws in a build.
		if(monitorAllAnimations && animations != null) {
			MonitorAllStates();
		}
		
		if(!Application.isEditor) {
			Destroy(this);
		}
	}
	
	/// <summary>
	/// Provide a random varied hue for each animation set 
	/// </summary>
	private void MakeColors() {
		// Trims or pads colors so it has exactly one entry per set; for example 3 colours and 1
		// set gives RemoveRange(1, 2).
		if(colors.Count > animationSetsToWatch.Count) {
			colors.RemoveRange(animationSetsToWatch.Count, colors.Count - animationSetsToWatch.Count);
		}
		else {
			while(colors.Count < animationSetsToWatch.Count) {
				colors.Add(Imaging.randomOpaqueColor);
			}
		}
	}
	
	private void OnGUI() {
		if(animations == null || animationSetsToWatch.Count == 0) {
			return;
		}
		
		MakeColors();
		
		// Each row is 20 pixels tall with a 5 pixel margin, and every drawn state moves the next
		// row down 21 pixels.
		Rect rect = new Rect(5,5,Screen.width-10, 20);
		
		for(int i = 0; i < animationSetsToWatch.Count; i++) {
			Color color = colors[i];
			AnimationSet set = animationSetsToWatch[i];
			
			foreach(string name in set.animations) {
				AnimationState state = animations[name];
				
				Color bg = color;
				bg.a = backgroundAlpha;
				
				GUI.color = bg;
				GUI.DrawTexture(rect, Imaging.blankTexture);
				
				// The weight bar uses double the background alpha (0.3 becomes 0.6) and spans
				// width times weight, so weight 0.5 fills half the row.
				bg.a *= 2f;
				GUI.color = bg;
				GUI.DrawTexture(new Rect(rect.x, rect.y, rect.width*state.weight, rect.height), Imaging.blankTexture);
				
				GUI.color = animations.IsPlaying(name) ? Color.white : Color.black;
				
				Rect labelRect = rect;
				// Columns land at offsets 10, 80, 170 and 265 from the row's left edge.
				labelRect.x += 10;
				GUI.Label(labelRect, string.Format("L: {0:00}", state.layer));
				
				labelRect.x += 70;
				GUI.Label(labelRect, string.Format("W: {0:#0.000}", state.weight));
				
				labelRect.x += 90;
				GUI.Label(labelRect, string.Format("NT: {0:#0.000}", state.normalizedTime));
				
				labelRect.x += 95;
				GUI.Label(labelRect, string.Format("{0} ({1})", state.name, state.wrapMode));
				
				rect.y += rect.height + 1;
			}
		}
		
		if(sortByLayer) {
			SortByLayer(animationSetsToWatch);
		}
	}
	
	/// <summary>
	/// Log all stats for all animations on the object
	/// </summary>
	public void MonitorAllStates() {
		AnimationSet allSet = new AnimationSet();
		
		// Enumerating an Animation yields each of its states.
		foreach(AnimationState state in animations) {
			allSet.animations.Add(state.name);
		}
		
		animationSetsToWatch.Clear();
		animationSetsToWatch.Add(allSet);
	}
	
	/// <summary>
	/// Sort each animation set by layers from highest to lowest
	/// </summary>
	/// <param name='sets'>
	/// A list of animation sets to be sorted
	/// </param>
	public void SortByLayer(IEnumerable<AnimationSet> sets) {
		foreach(AnimationSet set in sets) {
			set.animations.Sort(LayerSorter);
		}
	}
	
	/// <summary>
	/// Layer sorting for animations, from highest to lowest
	/// </summary>
	private int LayerSorter(string animA, string animB) {
		AnimationState stateA = animations[animA];
		AnimationState stateB = animations[animB];
		
		// B is compared with A to sort from highest layer down; for example layer 2 comes before
		// layer 1, and equal layers fall back to ascending name.
		int compare = stateB.layer.CompareTo(stateA.layer);
		
		if(compare == 0) {
			return stateA.name.CompareTo(stateB.name);
		}
		
		return compare;
	}
	
	[System.Serializable]
	public class AnimationSet {
		public List<string> animations = new List<string>();
	}
}
