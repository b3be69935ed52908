// Working replacement for the studio framework's tween engine (com.aquiris.motion.tween), written from
// this project's callers: tweens a float, Vector2, Vector3, Quaternion or XColor field or property,
// public or not, declared on the target's type or a base type.
using System;
using System.Collections.Generic;
using UnityEngine;
using com.aquiris.math;
using com.aquiris.motion.tween.transition;
using com.aquiris.utils;

namespace com.aquiris.motion.tween
{
	public enum TweenEventType
	{
		COMPLETE
	}

	public delegate void TweenEventHandler(TweenEvent p_event);

	public class TweenEvent
	{
		public readonly TweenEventType type;
		public readonly Tween tween;

		public TweenEvent(TweenEventType p_type, Tween p_tween)
		{
			type = p_type;
			tween = p_tween;
		}
	}

	public class Tween
	{
		#region Fields
		internal readonly object target;
		internal readonly string name;
		private object _from;
		private object _to;
		private readonly float _duration;
		private readonly float _delay;
		private readonly EaseFunction _ease;
		private float _time;
		private bool _started;
		internal bool ended;
		private List<TweenEventHandler> _completeHandlers;
		#endregion

		internal Tween(object p_target, string p_name, object p_to, float p_duration, float p_delay, EaseFunction p_ease)
		{
			target = p_target;
			name = p_name;
			_to = p_to;
			_duration = p_duration;
			_delay = p_delay;
			_ease = p_ease;
		}

		public void AddListener(TweenEventType p_type, TweenEventHandler p_handler)
		{
			if (_completeHandlers == null)
			{
				_completeHandlers = new List<TweenEventHandler>();
			}
			_completeHandlers.Add(p_handler);
		}

		#region Stepping
		// Returns true once the end value is set. The start value is read when the delay has passed.
		internal bool Advance(float p_deltaTime)
		{
			_time += p_deltaTime;
			if (_time < _delay)
			{
				return false;
			}
			if (!_started)
			{
				_started = true;
				_from = MemberAccess.Get(target, name);
				_to = MemberAccess.Convert(_to, _from.GetType());
			}
			float elapsed = _time - _delay;
			if (_duration <= 0 || elapsed >= _duration)
			{
				MemberAccess.Set(target, name, _to);
				return true;
			}
			float ratio = _ease != null ? _ease(elapsed / _duration) : elapsed / _duration;
			MemberAccess.Set(target, name, Interpolate(_from, _to, ratio));
			return false;
		}

		internal void SetEnd()
		{
			MemberAccess.Set(target, name, _to);
		}

		internal void Complete()
		{
			if (_completeHandlers == null)
			{
				return;
			}
			TweenEvent evt = new TweenEvent(TweenEventType.COMPLETE, this);
			foreach (TweenEventHandler handler in _completeHandlers.ToArray())
			{
				handler(evt);
			}
		}

		// Unclamped, so easings that overshoot (OutBack) go past the end value.
		private static object Interpolate(object p_from, object p_to, float p_ratio)
		{
			if (p_from is float)
			{
				float a = (float)p_from;
				return a + ((float)p_to - a) * p_ratio;
			}
			if (p_from is Vector2)
			{
				Vector2 a = (Vector2)p_from;
				return a + ((Vector2)p_to - a) * p_ratio;
			}
			if (p_from is Vector3)
			{
				Vector3 a = (Vector3)p_from;
				return a + ((Vector3)p_to - a) * p_ratio;
			}
			if (p_from is Quaternion)
			{
				return Quaternion.SlerpUnclamped((Quaternion)p_from, (Quaternion)p_to, p_ratio);
			}
			if (p_from is XColor)
			{
				return XColor.Lerp((XColor)p_from, (XColor)p_to, p_ratio);
			}
			throw new NotSupportedException("ByteTween cannot tween a " + p_from.GetType().Name);
		}
		#endregion
	}

	public static class ByteTween
	{
		private static readonly List<Tween> _tweens = new List<Tween>();
		private static int _lastFrame = -1;

		#region Adding
		// Several tweens on one member live side by side; each sets it while running.
		public static Tween Add<T>(object p_target, string p_name, T p_to, float p_duration, float p_delay, EaseFunction p_ease)
		{
			if (!MemberAccess.Exists(p_target, p_name))
			{
				throw new MissingMemberException(p_target.GetType().Name, p_name);
			}
			Tween tween = new Tween(p_target, p_name, p_to, p_duration, p_delay, p_ease);
			// No delay and no duration: the end value is set at once; COMPLETE follows on the next Update.
			if (p_delay <= 0 && p_duration <= 0)
			{
				tween.ended = tween.Advance(0);
			}
			_tweens.Add(tween);
			return tween;
		}
		#endregion

		#region Stepping
		public static void Update()
		{
			// Both src/GUIManager.cs and src/FrameworkManager.cs call this each frame: step once per frame.
			if (Time.frameCount == _lastFrame)
			{
				return;
			}
			_lastFrame = Time.frameCount;

			float deltaTime = Time.deltaTime;
			foreach (Tween tween in _tweens.ToArray())
			{
				if (!_tweens.Contains(tween))
				{
					continue;
				}
				UnityEngine.Object unityTarget = tween.target as UnityEngine.Object;
				if (!ReferenceEquals(unityTarget, null) && unityTarget == null)
				{
					_tweens.Remove(tween);
					continue;
				}
				bool done;
				try
				{
					done = tween.ended || tween.Advance(deltaTime);
				}
				catch (Exception e)
				{
					Debug.LogError(e);
					done = true;
				}
				if (done)
				{
					_tweens.Remove(tween);
					tween.Complete();
				}
			}
		}
		#endregion

		#region Cancel and Finish
		public static void Cancel(object p_target)
		{
			_tweens.RemoveAll(t => ReferenceEquals(t.target, p_target));
		}

		public static void Cancel(object p_target, string p_name)
		{
			_tweens.RemoveAll(t => ReferenceEquals(t.target, p_target) && t.name == p_name);
		}

		public static void Finish(object p_target)
		{
			Finish(t => ReferenceEquals(t.target, p_target));
		}

		public static void Finish(object p_target, string p_name)
		{
			Finish(t => ReferenceEquals(t.target, p_target) && t.name == p_name);
		}

		public static void CancelAll()
		{
			_tweens.Clear();
		}

		// End values are set in the order the tweens were added, so the latest one wins.
		private static void Finish(Predicate<Tween> p_match)
		{
			List<Tween> matches = _tweens.FindAll(p_match);
			_tweens.RemoveAll(p_match);
			foreach (Tween tween in matches)
			{
				tween.SetEnd();
			}
		}
		#endregion
	}
}
