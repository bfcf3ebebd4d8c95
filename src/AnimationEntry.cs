/*
 * Holds the editable settings for one named animation state of an AnimationProperties target and
 * writes them onto that state. The speed, multiplier and layer setters push straight to
 * props.anim[name], while Apply pushes all stored values, mixing transforms and events at once.
 * GetList builds one entry per state on the target, reusing matching old entries. The static clip
 * lookup is shared by all entries so each event is added to a clip only once.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AnimationEntry {

	/// <summary>
	/// Maps an event key to every clip that already holds that event; being static, it is shared by
	/// all entries for the life of the domain.
	/// </summary>
	public static Dictionary<string, List<AnimationClip>> clipLookup = new Dictionary<string, List<AnimationClip>>();

	[HideInInspector]
	public EventTab tab = EventTab.none;

	public AnimationProperties props;
	
	public string name;
	
	/// <summary> Speed to play this animation at.  </summary>
	public float _speed = 0f;
	/// <summary>
	/// The state gets speed times multiplier, e.g. 1.5 with multiplier 2 plays at 3.
	/// </summary>
	public float speed {
		get {
			return _speed;
		}
		set {
			_speed = value;
			props.anim[name].speed = value * speedMultiplier;
		}
	}
	
	/// <summary> Multiplier to be used on speed, so we still have an easy way to get the default speed back.</summary>
	public float _speedMultiplier = 1f;
	public float speedMultiplier {
		get {
			return _speedMultiplier;
		}
		set {
			_speedMultiplier = value;
			props.anim[name].speed = speed * value;
		}
	}
	
	public int _layer = 0;
	public int layer {
		get {
			return _layer;
		}
		set {
			_layer = value;
			props.anim[name].layer = value;
		}
	}
	
	/// <summary>
	/// This value is only stored; nothing here writes it to the animation state.
	/// </summary>
	public float _fadeInTime = 0.2f;
	public float fadeInTime {
		get {
			return _fadeInTime;
		}
		set {
			_fadeInTime = value;
		}
	}
	
	public List<EventTrigger> events = new List<EventTrigger>();
	
	public bool addMixing = true;
	/// <summary> Contains a list of parent transforms/bones to mixin from this animation </summary>
	public List<MixingTransform> mixingTransforms = new List<MixingTransform>();
	
	/// <summary>
	/// Each trigger is copied, so later edits to this list leave the source list untouched.
	/// </summary>
	public void PasteEvents(List<EventTrigger> from) {
		this.events = new List<EventTrigger>(from.Count);
		foreach(EventTrigger et in from) {
			this.events.Add(new EventTrigger(et));
		}
	}
	
	/// <summary> Copies and rebinds events from a different AnimationEntry. Used to copy through prefabs in the editor </summary>
	public AnimationEntry(AnimationEntry ae, AnimationProperties newProps) {
		// props must be set first, because the layer, speed and multiplier setters index
		// props.anim[name].
		this.props = newProps;
		this.name = ae.name;
		this.fadeInTime = ae._fadeInTime;
		this.layer = ae.layer;
		// After both setters run, the state speed equals the copied _speed times the copied
		// _speedMultiplier.
		this.speed = ae._speed;
		this.speedMultiplier = ae._speedMultiplier;
		
		this.tab = ae.tab;
		this.addMixing = ae.addMixing;
		
		this.events = CopyEvents(ae);
		this.mixingTransforms = CopyTransforms(ae, props);
	}
	
	private List<EventTrigger> CopyEvents(AnimationEntry ae) {
		List<EventTrigger> results = new List<EventTrigger>(ae.events.Count);
		foreach(EventTrigger et in ae.events) {
			results.Add(new EventTrigger(et));
		}
		return results;
	}
	
	
	
	private List<MixingTransform> CopyTransforms(AnimationEntry ae, AnimationProperties props) {
		List<MixingTransform> results = new List<MixingTransform>(ae.events.Count);
		foreach(MixingTransform mt in ae.mixingTransforms) {
			results.Add(new MixingTransform(mt, props));
		}
		return results;
	}
	
	/// <summary>
	/// Reads the state's current layer and speed into the backing fields without writing anything
	/// back.
	/// </summary>
	public AnimationEntry(AnimationProperties tgt, string n ) {
		props = tgt;
		name = n;
		_layer = tgt.anim[name].layer;
		_speed = tgt.anim[name].speed;
	}
	
	[System.Serializable]
	public class EventTrigger {
		public string name = string.Empty;
		
		public float normalizedTime;
		
		public string stringParameter = string.Empty;
		
		public SendMessageOptions options = SendMessageOptions.DontRequireReceiver;
		public EventTrigger() { }

		public EventTrigger(EventTrigger src) {
			name = src.name;
			stringParameter = src.stringParameter;
			normalizedTime = src.normalizedTime;
			options = src.options;
		}
	}
	
	/// <summary>
	/// Returns true only the first time a given clip is registered under a given key.
	/// </summary>
	public static bool AddUnique(string name, AnimationClip clip) {
		if(!clipLookup.ContainsKey(name)) {
			clipLookup.Add(name, new List<AnimationClip>());
		}
		bool add = !clipLookup[name].Contains(clip);
		if(add) {
			clipLookup[name].Add(clip);
		}
		return add;
	}
	
	/// <summary> Sorts the event list by frame </summary>
	private int SortTriggers(EventTrigger a, EventTrigger b) {
		return a.normalizedTime.CompareTo(b.normalizedTime);
	}
	public void SortArrays() {
		this.events.Sort(SortTriggers);
	}
	
	public void AddEvent() {
		events.Add(new EventTrigger());
		SortArrays();		
	}
	
	[System.Serializable]
	public class MixingTransform {
		public Transform transform;
		
		public bool recursive = true;
		
		public string path = string.Empty;
		public MixingTransform() {}
		public MixingTransform(MixingTransform src, AnimationProperties props) {
			path = src.path;
			recursive = src.recursive;
			Locate(props);
		}
		
		/// <summary>
		/// Builds a slash-separated path from the transform up to, but not including, root; for
		/// Root/Hips/Spine it yields "Hips/Spine". If root is not an ancestor, the walk continues
		/// to the top of the hierarchy.
		/// </summary>
		public void SetPath(Transform root) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			bool first = true;
			for(Transform p = transform; p != null && p != root; p = p.parent) {
				if(!first) {
					sb.Insert(0, "/");
				}
				first = false;
				sb.Insert(0, p.name);
			}
			
			path = sb.ToString();
		}
		
		/// <summary>
		/// Only fills an empty transform from a non-empty path, searching below the target's
		/// transform.
		/// </summary>
		public void Locate(AnimationProperties props) {
			if(transform == null && !string.IsNullOrEmpty(path)) {
				transform = props.transform.Find(path);
			}
		}
	}
	public enum EventTab {
		none,
		events,
		mixingTransforms,
	}
	
	public void AddMixingTransform() {
		mixingTransforms.Add(new MixingTransform());
		
		SortArrays();
	}
	
	
	/// <summary>
	/// With addMixing each listed transform is added as it stands. Otherwise the list acts as an
	/// exclusion: every affected transform is added on its own, without recursion, unless it equals
	/// a listed transform or, for recursive entries, sits below one.
	/// </summary>
	private void ApplyMixingTransforms() {
		if(mixingTransforms.Count > 0) {
			//if we're addididdy, just add all the transforms
			if(addMixing) {
				foreach(MixingTransform mt in mixingTransforms) {
					if(mt.transform != null) {
						props.anim[name].AddMixingTransform(mt.transform, mt.recursive);
					}
				}
			} else {
				//otherwise, walk through each affectedTransform to find out whether we should ignore it or not
				foreach(Transform i in props.affectedTransforms) {
					bool addMix = true;
					foreach(MixingTransform mt in mixingTransforms) {
						// Broken links only log a warning and exclude nothing.
						if(mt == null || i == null || mt.transform == null) {
							Debug.LogWarning("Animation property " + name + " contains incorrect mixing transform links", props.gameObject);
							continue;
						}
						addMix = addMix && (i != mt.transform && !(mt.recursive && i.IsChildOf(mt.transform)));
					}
					if(addMix) {
						props.anim[name].AddMixingTransform(i, false);
					}
				}
			}
		}
	}
	
	/// <summary> Call this whenever we regenerate the clip, since this wipes events </summary>
	public void Apply() {
		// Pushes the stored values, so state changes made since the setters ran are overwritten.
		props.anim[name].speed = _speed * speedMultiplier;
		props.anim[name].layer = _layer;
		
		ApplyMixingTransforms();
		
		AnimationClip clip = props.anim[name].clip;
		if(events.Count > 0) {
			foreach(EventTrigger et in events) {
				// The key joins name, parameter and time as text, e.g. "Step", "left" and 0.5 give
				// "Stepleft0.5", so repeated Apply calls add the event once per clip.
				if(AddUnique(et.name + et.stringParameter + et.normalizedTime, clip)) {
					AnimationEvent evt = new AnimationEvent();
					evt.functionName = et.name;
					// Converts normalized time to seconds: 0.5 on a 2 second clip fires at 1
					// second.
					evt.time = et.normalizedTime * props.anim[name].length;
					evt.messageOptions = et.options;
					if(!string.IsNullOrEmpty(et.stringParameter)) {
						evt.stringParameter = et.stringParameter;
					}
					clip.AddEvent(evt);
				}
			}
		}
	}

	public static List<AnimationEntry> GetList(AnimationProperties p) {
		return GetList(p, new List<AnimationEntry>());
	}

	/// <summary>
	/// Entries follow the target's state order; old entries for states no longer present are
	/// dropped, and a null oldList yields an empty list.
	/// </summary>
	public static List<AnimationEntry> GetList(AnimationProperties p, List<AnimationEntry> oldList) {
		//For every animation on the target, create (or migrate) an entry for our animation properties list
		List<AnimationEntry> newList = new List<AnimationEntry>();
		if(oldList != null) {
			foreach(AnimationState state in p.anim) {
				//search for an un-GC'ed entry in the list
				AnimationEntry old = null;
				// The search does not stop at the first match, so with duplicate names the last
				// one wins.
				foreach(AnimationEntry e in oldList) {
					if(e.name == state.name) {
						old = e;
						old.props = p;
						//search for any lost references explicitly
						foreach(AnimationEntry.MixingTransform entryMt in old.mixingTransforms) {
							entryMt.Locate(old.props);
						}
					}
				}
				if(old == null) {
					old = new AnimationEntry(p, state.name);
				}
				newList.Add(old);
			}
		}
		return newList;
	}
}
