// Stand-in for the Unity engine's Animation, Animator, ParticleSystem and AudioSource (state only, timed on game time): plain, lets the game's code run; no renderer, no editor.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// length (1 s unless set) is settable here: the host gives clips their length.
	[Serializable]
	public sealed class AnimationState
	{
		public string name { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get; set; } = 1f;
		public float time { get; set; }
		public bool enabled { get; set; }
	}

	// Clips are states by name, made on first use (1 s long); a playing state ends once its
	// length over its speed has passed in game time.
	public sealed class Animation : Behaviour
	{
		List<AnimationState> m_states = new List<AnimationState>();

		public AnimationState this[string name] { get { return State(name); } }
		AnimationState State(string name)
		{
			AnimationState s = m_states.Find(x => x.name == name);
			if (s != null) return s;
			s = new AnimationState { name = name };
			m_states.Add(s);
			return s;
		}

		public bool isPlaying { get { return m_states.Exists(s => s.enabled); } }

		// The default clip is the first state made ("Default" when none).
		public bool Play() { return Play(m_states.Count > 0 ? m_states[0].name : "Default"); }
		public bool Play(string animation)
		{
			AnimationState s = State(animation);
			Stop();
			s.enabled = true;
			return true;
		}
		// A state already playing goes on; otherwise it starts from the beginning.
		public void CrossFade(string animation, float fadeLength = 0.3f)
		{
			AnimationState s = State(animation);
			foreach (AnimationState other in m_states) if (other != s) { other.enabled = false; other.time = 0f; }
			if (!s.enabled) s.time = 0f;
			s.enabled = true;
		}
		public void Stop() { foreach (AnimationState s in m_states) { s.enabled = false; s.time = 0f; } }

		internal void Advance(float dt)
		{
			if (!enabled) return;
			foreach (AnimationState s in m_states)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				if (s.time >= s.length || s.time < 0f)
				{
					s.enabled = false;
					s.time = 0f;
				}
			}
		}
	}

	// Parameters only (no state machine): what the scripts set can be read back.
	public sealed class Animator : Behaviour
	{
		[NonSerialized] Dictionary<string, object> m_params = new Dictionary<string, object>();
		public float speed { get; set; } = 1f;

		T Get<T>(string name) { object v; return m_params.TryGetValue(name, out v) && v is T ? (T)v : default(T); }
		public void SetBool(string name, bool value) { m_params[name] = value; }
		public bool GetBool(string name) { return Get<bool>(name); }
	}

	public sealed class ParticleSystem : Component
	{
		[NonSerialized] bool m_playing;
		public bool isPlaying { get { return m_playing; } }
		public void Play() { m_playing = true; }
		public void Stop() { m_playing = false; }
	}

	// length is settable here (1 s unless set).
	public sealed class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	// No sound output: Play marks the source playing until Stop or, unless it loops, the clip's
	// length in real time.
	public sealed class AudioSource : Behaviour
	{
		[NonSerialized] bool m_playing;
		[NonSerialized] float m_start;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool isPlaying { get { return m_playing && clip != null && (loop || Time.unscaledTime - m_start < clip.length); } }
		public void Play() { m_playing = true; m_start = Time.unscaledTime; }
		public void Stop() { m_playing = false; }
		public void PlayOneShot(AudioClip clip) { }
	}
}
