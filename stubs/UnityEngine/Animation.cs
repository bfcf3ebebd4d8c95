// Stand-in of the Unity engine: legacy Animation with its states (time, weights and fades run on the game clock; a blank clip for any name), AnimationClip, AnimationEvent. Only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1, BasedOnClipBounds = 2, BasedOnUserBounds = 3 }

	public partial class AnimationEvent
	{
		public string functionName { get; set; } = "";
		public string stringParameter { get; set; } = "";
		public float time { get; set; }
		public SendMessageOptions messageOptions { get; set; }
	}

	public partial class AnimationClip : Object
	{
		readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

		// a blank clip is empty: length 0
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationEvent[] events { get { return eventList.ToArray(); } }

		/// <summary>
		/// Events are stored but never sent while a state plays, unlike Unity, which calls each
		/// event's function as the clip's time passes it.
		/// </summary>
		public void AddEvent(AnimationEvent evt) { eventList.Add(evt); }
	}

	[Serializable] // so that Instantiate gives each copied Animation states of its own
	public partial class AnimationState
	{
		bool _enabled;
		float _time, _weight, stamp, fadeTarget, fadeRate;
		bool stopWhenFaded;
		readonly List<Transform> mixingTransforms = new List<Transform>();

		internal AnimationState(string name, AnimationClip clip)
		{
			this.name = name;
			this.clip = clip;
			wrapMode = clip.wrapMode;
			stamp = Time.time;
		}

		public string name { get; set; }
		public AnimationClip clip { get; private set; }
		public float speed { get; set; } = 1f;
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float length { get { return clip.length; } }

		public bool enabled { get { Tick(); return _enabled; } set { Tick(); _enabled = value; } }
		public float time { get { Tick(); return _time; } set { Tick(); _time = value; } }
		public float weight { get { Tick(); return _weight; } set { Tick(); _weight = value; fadeRate = 0f; } }

		// an empty clip is always at its end
		public float normalizedTime {
			get { return length > 0f ? time / length : 1f; }
			set { time = value * length; }
		}

		/// <summary>
		/// The transform is only kept here and recursive is ignored; in Unity it limits the state
		/// to that transform and, when recursive, to its children.
		/// </summary>
		public void AddMixingTransform(Transform mix, bool recursive = true) { mixingTransforms.Add(mix); }

		internal bool Finished { get { return !Loops && time >= length; } }
		bool Loops { get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; } }

		internal void FadeTo(float target, float fadeLength, bool stopAtZero)
		{
			Tick();
			_enabled = true;
			fadeTarget = target;
			stopWhenFaded = stopAtZero && target == 0f;
			fadeRate = fadeLength > 0f ? Mathf.Abs(target - _weight) / fadeLength : 0f;
			if (fadeRate == 0f) EndFade();
		}

		// keeps a running fade going, towards a target scaled alike
		internal void Scale(float factor)
		{
			Tick();
			_weight *= factor;
			fadeTarget *= factor;
			fadeRate *= factor;
		}

		void EndFade()
		{
			_weight = fadeTarget;
			fadeRate = 0f;
			if (stopWhenFaded) Stop();
		}

		internal void Stop()
		{
			_enabled = false;
			_time = 0f;
			_weight = 0f;
			fadeRate = 0f;
		}

		// brings the state up to the game clock: fades, then time; a clip that does not loop stops at its end
		void Tick()
		{
			float dt = Time.time - stamp;
			stamp = Time.time;
			if (!_enabled || dt <= 0f) return;
			if (fadeRate > 0f) {
				_weight = Mathf.MoveTowards(_weight, fadeTarget, fadeRate * dt);
				if (_weight == fadeTarget) EndFade();
				if (!_enabled) return;
			}
			_time += dt * speed;
			if (!Loops && _time >= clip.length) {
				_time = clip.length;
				if (wrapMode != WrapMode.ClampForever) _enabled = false;
			}
		}
	}

	public partial class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationClip clip { get; set; }
		public AnimationCullingType cullingType { get; set; }

		/// <summary>
		/// A name with no state gets a new state here, on a blank clip of length 0, where Unity's
		/// indexer gives null for it.
		/// </summary>
		public AnimationState this[string name] {
			get {
				foreach (AnimationState s in states)
					if (s.name == name) return s;
				AnimationClip blank = new AnimationClip();
				blank.name = name;
				return Add(blank, name);
			}
		}

		AnimationState Add(AnimationClip clip, string name)
		{
			AnimationState s = new AnimationState(name, clip);
			states.Add(s);
			return s;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			Add(clip, newName);
		}

		public bool IsPlaying(string name)
		{
			foreach (AnimationState s in states)
				if (s.name == name) return s.enabled;
			return false;
		}

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState state = this[animation];
			foreach (AnimationState s in states)
				if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) s.Stop();
			if (!state.enabled && state.Finished) state.time = 0f;
			state.FadeTo(1f, 0f, false);
			// Always true here, since a missing name gets a blank state; Unity returns false when
			// there is no such animation.
			return true;
		}

		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState state = this[animation];
			foreach (AnimationState s in states)
				if (s != state && s.enabled && (mode == PlayMode.StopAll || s.layer == state.layer)) s.FadeTo(0f, fadeLength, true);
			if (!state.enabled && state.Finished) state.time = 0f;
			state.FadeTo(1f, fadeLength, false);
		}

		public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f)
		{
			AnimationState state = this[animation];
			if (!state.enabled && state.Finished) state.time = 0f;
			state.FadeTo(targetWeight, fadeLength, false);
		}

		public void Stop(string name) { this[name].Stop(); }

		public void Rewind(string name) { this[name].time = 0f; }

		// scales the weights of the playing states on that state's layer so that they add up to 1
		public void Normalize(string name)
		{
			int layer = this[name].layer;
			float total = 0f;
			foreach (AnimationState s in states)
				if (s.enabled && s.layer == layer) total += s.weight;
			if (total <= 0f) return;
			foreach (AnimationState s in states)
				if (s.enabled && s.layer == layer) s.Scale(1f / total);
		}

		public IEnumerator GetEnumerator() { return new List<AnimationState>(states).GetEnumerator(); }
	}
}
