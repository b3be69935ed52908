// Stand-in for the Unity engine's animation and audio components (UnityEngine), written for this
// project from the callers in src/: clips have the name and length the host gives, the playing
// state's time runs with the frames, and audio sources keep their state and tell the host's
// handler what starts playing, without sound.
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
		internal bool _playing;
		internal float _fadeOut = -1;

		public float normalizedTime
		{
			get { return length > 0 ? time / length : 0; }
		}

		// A state that stops is rewound, as in Unity.
		internal void Stop()
		{
			_playing = false;
			_fadeOut = -1;
			time = 0;
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public List<AnimationClip> clips = new List<AnimationClip>();
		[System.NonSerialized]
		private Dictionary<string, AnimationState> _states;

		public void AddClip(AnimationClip p_clip, string p_name)
		{
			if(clip == null)
				clip = p_clip;
			clips.Add(p_clip);
			_states = null;
		}

		private Dictionary<string, AnimationState> states
		{
			get
			{
				if(_states == null)
				{
					_states = new Dictionary<string, AnimationState>();
					foreach(AnimationClip added in clips)
					{
						AnimationState state = new AnimationState();
						state.name = added.name;
						state.length = added.length;
						_states[added.name] = state;
					}
				}
				return _states;
			}
		}

		public AnimationState this[string p_name]
		{
			get
			{
				AnimationState found;
				return states.TryGetValue(p_name, out found) ? found : null;
			}
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		/// <summary>Plays the state at once and stops every other.</summary>
		public bool Play(string p_name)
		{
			AnimationState target = this[p_name];
			foreach(AnimationState state in states.Values)
			{
				if(state != target)
					state.Stop();
			}
			if(target == null)
				return false;
			target._playing = true;
			target._fadeOut = -1;
			return true;
		}

		public void CrossFade(string p_name)
		{
			CrossFade(p_name, 0.3f);
		}

		/// <summary>Plays the state; the others go on playing while they fade out over the fade length, then stop.</summary>
		public void CrossFade(string p_name, float p_fadeLength)
		{
			AnimationState target = this[p_name];
			foreach(AnimationState state in states.Values)
			{
				if(state != target && state._playing && state._fadeOut < 0)
					state._fadeOut = p_fadeLength;
			}
			if(target != null)
			{
				target._playing = true;
				target._fadeOut = -1;
			}
		}

		internal void Advance(float p_deltaTime)
		{
			if(!enabled)
				return;
			foreach(AnimationState state in states.Values)
			{
				if(!state._playing)
					continue;
				state.time += p_deltaTime * state.speed;
				if(state._fadeOut >= 0)
				{
					state._fadeOut -= p_deltaTime;
					if(state._fadeOut <= 0)
						state.Stop();
				}
			}
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		/// <summary>The host's speakers: get each clip that starts playing while the listener's volume is above 0.</summary>
		public static System.Action<AudioClip> playHandler;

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
			Heard(clip);
		}

		public void Stop()
		{
			_playing = false;
		}

		public void PlayOneShot(AudioClip p_clip)
		{
			PlayOneShot(p_clip, 1);
		}

		public void PlayOneShot(AudioClip p_clip, float p_volume)
		{
			Heard(p_clip);
		}

		private static void Heard(AudioClip p_clip)
		{
			if(playHandler != null && p_clip != null && AudioListener.volume > 0)
				playHandler(p_clip);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}
}
