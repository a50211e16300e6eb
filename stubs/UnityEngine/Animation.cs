// Stand-in for the Unity engine's legacy animation: Animation plays its clips' states by name without posing
// anything (the playing state's time runs, a Once clip stops at its end, and a clip's events are sent to
// the object as its time passes them), AnimationState, AnimationClip (its length is set by whoever makes
// it, as the model's asset would), AnimationEvent, WrapMode, and AnimationCurve, which evaluates for real.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, ClampForever = 8 }

	public sealed class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
	}

	public sealed class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public float length { get; set; }

		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public sealed class AnimationState
	{
		internal AnimationState(AnimationClip clip) { this.clip = clip; }

		public AnimationClip clip { get; }
		public float length { get { return clip.length; } }
		public bool enabled { get; set; }
		public int layer { get; set; }
		public float time { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public sealed class Animation : Behaviour
	{
		[SerializeField] List<string> m_Names = new List<string>();
		[SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (states.TryGetValue(name, out AnimationState state)) return state;
				int i = m_Names.IndexOf(name);
				return i < 0 ? null : states[name] = new AnimationState(m_Clips[i]);
			}
		}

		public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState s) && s.enabled; }

		public AnimationClip GetClip(string name) { int i = m_Names.IndexOf(name); return i < 0 ? null : m_Clips[i]; }

		public void AddClip(AnimationClip clip, string newName)
		{
			m_Names.Add(newName);
			m_Clips.Add(clip);
		}

		// Stops the other states of the same layer and plays this one, from its start unless it is playing.
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in states.Values)
				if (s != state && s.layer == state.layer && s.enabled) { s.enabled = false; s.time = 0f; }
			if (!state.enabled) { state.time = 0f; state.enabled = true; }
			return true;
		}

		// The fade is not blended: the state takes over at once, as Play.
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		void Update()
		{
			foreach (AnimationState s in states.Values.Where(s => s.enabled).ToArray())
			{
				float before = s.time, len = s.length;
				s.time += Time.deltaTime;
				bool repeats = s.wrapMode == WrapMode.Loop;
				foreach (AnimationEvent e in s.clip.events.ToArray())
				{
					float at = e.time;
					if (repeats && len > 0f) at += Mathf.FloorToInt((s.time - e.time) / len) * len;
					if (at > before && at <= s.time) gameObject.SendMessage(e.functionName, null, SendMessageOptions.RequireReceiver);
				}
				if (!repeats && s.wrapMode != WrapMode.ClampForever && s.time >= len) { s.enabled = false; s.time = 0f; }
			}
		}
	}

	public sealed class AnimationCurve
	{
		readonly List<(float time, float value)> keys = new List<(float, float)>();

		public int AddKey(float time, float value)
		{
			int i = keys.FindIndex(k => k.time > time);
			if (i < 0) i = keys.Count;
			keys.Insert(i, (time, value));
			return i;
		}

		// Hermite between the keys around the time, with smooth tangents (the mean of the slopes on either
		// side, the one slope at an end); held at the first and last key outside them.
		public float Evaluate(float time)
		{
			if (keys.Count == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			if (time >= keys[keys.Count - 1].time) return keys[keys.Count - 1].value;
			int i = keys.FindIndex(k => k.time > time) - 1;
			float dx = keys[i + 1].time - keys[i].time, s = (time - keys[i].time) / dx;
			float s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * keys[i].value + (s3 - 2 * s2 + s) * dx * Tangent(i)
				+ (-2 * s3 + 3 * s2) * keys[i + 1].value + (s3 - s2) * dx * Tangent(i + 1);
		}

		float Tangent(int i)
		{
			float before = i > 0 ? Slope(i - 1) : Slope(i), after = i < keys.Count - 1 ? Slope(i) : Slope(i - 1);
			return (before + after) / 2f;
		}

		float Slope(int i) { return (keys[i + 1].value - keys[i].value) / (keys[i + 1].time - keys[i].time); }
	}
}
