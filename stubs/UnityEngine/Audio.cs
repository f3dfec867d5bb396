// Stand-in for Unity's audio: clips have a name and a length, sources play for that long; nothing is heard,
// and the host reads the sources started from AudioSource.started.
using System.Collections.Generic;

namespace UnityEngine {

	public class AudioClip : Object {
		public float length;

		public static AudioClip Create (string name, int samples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)samples / frequency };
		}
	}

	public class AudioSource : Behaviour {
		public static readonly List<AudioSource> started = new List<AudioSource>();
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		float startTime = float.NegativeInfinity;

		public void Play () {
			startTime = Time.time;
			started.Add(this);
		}

		public bool isPlaying {
			get { return clip != null && (loop ? startTime > float.NegativeInfinity : Time.time < startTime + clip.length); }
		}
	}
}
