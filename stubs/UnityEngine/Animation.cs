// Stand-in for Unity's Animation, AnimationState, WrapMode and PlayMode (UnityEngine), for running the game's scripts outside the engine.
// There is no art: a clip only has a play state and a length (0 unless set), read against Time.time.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationState
	{
		internal bool m_playing;
		float m_start, m_offset, m_speed = 1f;
		public string name;
		public float length;
		public WrapMode wrapMode;

		float Elapsed { get { return m_offset + (Time.time - m_start) * m_speed; } }
		// A clip that neither loops nor clamps stops once its length has passed (a 0-length one in the next frame).
		internal bool running { get { return m_playing && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || Elapsed <= length); } }

		public float speed
		{
			get { return m_speed; }
			set { time = time; m_speed = value; }
		}
		public float time
		{
			get { return running ? Elapsed : m_playing ? 0f : m_offset; }
			set { m_offset = value; m_start = Time.time; }
		}
		public float normalizedTime
		{
			get { float t = time; return length > 0 ? t / length : (t > 0 ? 1f : 0f); }
			set { time = value * length; }
		}

		internal void Stop()
		{
			m_playing = false;
			time = 0;
		}
	}

	public class Animation : Behaviour
	{
		const string DefaultClip = "default";
		// Instantiate does not copy these: a copy starts with no clip states.
		Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!m_states.TryGetValue(name, out s))
					m_states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_states.Values)
					if (s.running)
						return true;
				return false;
			}
		}

		// There is no art, so there is no pose to sample.
		public void Sample() { }

		public bool Play() { return Play(DefaultClip, PlayMode.StopSameLayer); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		// The stand-in has one layer, so both modes stop the other clips. A clip already playing is not rewound.
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState target = this[animation];
			foreach (AnimationState s in m_states.Values)
				if (s != target)
					s.Stop();
			if (!target.running)
			{
				target.m_playing = true;
				target.time = 0;
			}
			return true;
		}
	}
}
