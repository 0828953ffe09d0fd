// Stand-in for Unity's audio device (UnityEngine): clips hold the samples a host gives them,
// sources play them silently, and the listener reads back what the playing sources hold.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float[] samples = new float[0];
		public int frequency = 44100;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		float startedAt;
		internal static readonly List<AudioSource> playing = new List<AudioSource>();

		public void Play()
		{
			isPlaying = clip != null;
			startedAt = Time.realtimeSinceStartup;
			if (isPlaying && !playing.Contains(this)) playing.Add(this);
		}

		public void Stop() { isPlaying = false; playing.Remove(this); }

		internal float Sample(int offset)
		{
			if (clip.samples.Length == 0) return 0;
			int at = (int)((Time.realtimeSinceStartup - startedAt) * clip.frequency * pitch) + offset;
			// Reads wrap around and isPlaying stays true, so clips loop until Stop; Unity stops a
			// non-looping clip at its end.
			return clip.samples[at % clip.samples.Length] * volume;
		}
	}

	public class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency = 5000;
	}

	public static class AudioListener
	{
		/// <summary>
		/// The channel argument is ignored here, unlike Unity.
		/// </summary>
		public static void GetOutputData(float[] samples, int channel)
		{
			for (int i = 0; i < samples.Length; i++) samples[i] = 0;
			foreach (AudioSource source in playing())
				for (int i = 0; i < samples.Length; i++) samples[i] += source.Sample(i);
		}

		static List<AudioSource> playing()
		{
			AudioSource.playing.RemoveAll(s => !s.gameObject.inScene);
			return AudioSource.playing.FindAll(s => s.isPlaying && s.gameObject.activeInHierarchy);
		}
	}
}
