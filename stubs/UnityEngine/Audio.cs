// Stand-in for the Unity engine's audio: AudioSource keeps its clip and plays nothing, but is
// playing from Play until Stop, or until its clip's length has passed (in real time) unless it loops;
// AudioClip has the length set by whoever makes it (no sound data is loaded).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; set; }
	}

	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] bool m_Loop;
		float played;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (!isActiveAndEnabled || m_Clip == null) return;
			isPlaying = true;
			played = 0f;
		}

		public void Stop() { isPlaying = false; }

		void OnDisable() { isPlaying = false; }

		void Update()
		{
			if (!isPlaying || m_Loop) return;
			played += Time.unscaledDeltaTime;
			if (m_Clip == null || played >= m_Clip.length) isPlaying = false;
		}
	}
}
