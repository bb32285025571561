// Stand-in for the Unity engine (UnityEngine): AudioClip and AudioSource. No sound is made; a playing
// source stays "playing" for its clip's length of game time, unless it loops.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal float seconds;
		public float length { get { return seconds; } }
	}

	public sealed class AudioSource : Behaviour
	{
		bool playing;
		double startTime;
		float seek;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Engine.time - startTime < clip.length); }
		}
		public float time
		{
			get
			{
				if (!isPlaying) return seek;
				double t = Engine.time - startTime;
				return (float)(loop && clip.length > 0f ? t % clip.length : t);
			}
			// Set on a stopped source, the next Play starts there.
			set { if (isPlaying) startTime = Engine.time - value; else seek = value; }
		}

		public void Play() { playing = true; startTime = Engine.time - seek; seek = 0f; }
		public void Stop() { playing = false; seek = 0f; }
		public void PlayOneShot(AudioClip clip) { }

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			var s = (AudioSource)src;
			clip = s.clip; volume = s.volume; pitch = s.pitch; loop = s.loop;
		}
	}
}
