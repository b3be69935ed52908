// Stand-in for the Unity engine's animation and audio components (UnityEngine), written for this
// project from the callers in src/: clips have the name and length the host gives, the playing
// state's time runs with the frames, and audio sources keep their state without sound.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;

		public AnimationClip(string p_name, float p_length)
		{
			name = p_name;
			length = p_length;
		}
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float speed = 1;
		public float length;

		public float normalizedTime
		{
			get { return length > 0 ? time / length : 0; }
			set { time = value * length; }
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public List<AnimationClip> clips = new List<AnimationClip>();
		[System.NonSerialized]
		private Dictionary<string, AnimationState> _states;
		[System.NonSerialized]
		private AnimationState _playing;

		public void AddClip(AnimationClip p_clip, string p_name)
		{
			if(clip == null)
				clip = p_clip;
			clips.Add(p_clip);
			_states = null;
		}

		public AnimationState this[string p_name]
		{
			get
			{
				if(_states == null)
				{
					_states = new Dictionary<string, AnimationState>();
					foreach(AnimationClip clip in clips)
					{
						AnimationState state = new AnimationState();
						state.name = clip.name;
						state.length = clip.length;
						_states[clip.name] = state;
					}
				}
				AnimationState found;
				return _states.TryGetValue(p_name, out found) ? found : null;
			}
		}

		public bool isPlaying
		{
			get { return _playing != null; }
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		/// <summary>The state that stops playing is rewound, as a stopped state is in Unity.</summary>
		public bool Play(string p_name)
		{
			AnimationState state = this[p_name];
			if(_playing != null && _playing != state)
				_playing.time = 0;
			_playing = state;
			return _playing != null;
		}

		/// <summary>Makes the state the playing one; no blending is kept.</summary>
		public void CrossFade(string p_name)
		{
			Play(p_name);
		}

		public void CrossFade(string p_name, float p_fadeLength)
		{
			Play(p_name);
		}

		internal void Advance(float p_deltaTime)
		{
			if(_playing != null && enabled)
				_playing.time += p_deltaTime * _playing.speed;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		[System.NonSerialized]
		private bool _playing;

		public bool isPlaying
		{
			get { return _playing; }
		}

		public void Play()
		{
			_playing = true;
		}

		public void Stop()
		{
			_playing = false;
		}

		/// <summary>The last clip played over the source and how many were, for the host to read.</summary>
		[System.NonSerialized]
		public AudioClip lastOneShot;
		[System.NonSerialized]
		public int oneShots;

		public void PlayOneShot(AudioClip p_clip)
		{
			PlayOneShot(p_clip, 1);
		}

		public void PlayOneShot(AudioClip p_clip, float p_volume)
		{
			lastOneShot = p_clip;
			oneShots++;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}
}
