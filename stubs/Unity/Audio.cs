// Stand-in for Unity's audio: AudioClip (a named sound), AudioSource (keeps its settings and
// whether it is playing; once playing, a source stays playing) and AudioListener (the global
// volume). No sound is made; clips played at a point are recorded in Host.ClipsPlayedAtPoint.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float pitch { get; set; } = 1f;
		public AudioRolloffMode rolloffMode { get; set; } = AudioRolloffMode.Logarithmic;

		/// <summary>Playing from Play (with a clip) on.</summary>
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = clip != null;

		/// <summary>Plays the clip once over whatever plays; changes nothing that can be read back.</summary>
		public void PlayOneShot(AudioClip clip) { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Host.ClipsPlayedAtPoint.Add(clip);

		internal override void CopyStateFrom(Component original)
		{
			AudioSource a = (AudioSource)original;
			clip = a.clip;
			pitch = a.pitch;
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}
}
