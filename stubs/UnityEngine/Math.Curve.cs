// Stand-in of the Unity engine: AnimationCurve, Keyframe and WrapMode. Only what the game's scripts call.
using System;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public partial struct Keyframe
	{
		float m_Time, m_Value, m_InTangent, m_OutTangent;

		public Keyframe(float time, float value) { m_Time = time; m_Value = value; m_InTangent = 0f; m_OutTangent = 0f; }

		public float time { get { return m_Time; } set { m_Time = value; } }
		public float value { get { return m_Value; } set { m_Value = value; } }
		public float inTangent { get { return m_InTangent; } set { m_InTangent = value; } }
		public float outTangent { get { return m_OutTangent; } set { m_OutTangent = value; } }
	}

	[Serializable] // so that Instantiate copies a prefab's curves
	public partial class AnimationCurve
	{
		Keyframe[] m_Keys;

		public AnimationCurve() { m_Keys = new Keyframe[0]; }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public WrapMode preWrapMode { get; set; }
		public WrapMode postWrapMode { get; set; }

		public Keyframe[] keys {
			get { return (Keyframe[])m_Keys.Clone(); }
			set {
				m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
			}
		}

		public float Evaluate(float time) {
			int n = m_Keys.Length;
			if (n == 0) return 0f;
			if (n == 1) return m_Keys[0].value;
			float start = m_Keys[0].time, end = m_Keys[n - 1].time, range = end - start;
			if (time < start || time > end) {
				WrapMode mode = time < start ? preWrapMode : postWrapMode;
				if (mode == WrapMode.Loop && range > 0f) time = start + Mathf.Repeat(time - start, range);
				else if (mode == WrapMode.PingPong && range > 0f) time = start + Mathf.PingPong(time - start, range);
				else return time < start ? m_Keys[0].value : m_Keys[n - 1].value;
			}
			int i = 1;
			while (i < n - 1 && m_Keys[i].time < time) i++;
			Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k1.value;
			float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * k0.outTangent * dt
				+ (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * k1.inTangent * dt;
		}
	}
}
