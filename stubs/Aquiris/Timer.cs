// Working replacement for the studio framework's timers (com.aquiris.system.Timer, EmptyHandler and
// com.aquiris.manager.TimerManager), written from this project's callers: delayed attribute sets and
// delayed calls, counted down in TimerManager.Update by Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;
using com.aquiris.system;
using com.aquiris.utils;

namespace com.aquiris.system
{
	public delegate void EmptyHandler();

	public static class Timer
	{
		private class TimedCall
		{
			public float remaining;
			public EmptyHandler handler;
			public object target;
		}

		private static readonly List<TimedCall> _calls = new List<TimedCall>();

		// Sets a field or property of p_target, converting p_value to its type, once p_delay has passed.
		public static void TimedAttrib(float p_delay, object p_target, string p_name, object p_value)
		{
			Add(p_delay, p_target, delegate() { MemberAccess.Set(p_target, p_name, p_value); });
		}

		public static void TimedFunction(float p_delay, EmptyHandler p_handler)
		{
			Add(p_delay, p_handler.Target, p_handler);
		}

		private static void Add(float p_delay, object p_target, EmptyHandler p_handler)
		{
			TimedCall call = new TimedCall();
			call.remaining = p_delay;
			call.handler = p_handler;
			call.target = p_target;
			_calls.Add(call);
		}

		// Due calls are dropped before they run; one that throws is logged and the others still run.
		// A call on a destroyed engine object is dropped unrun.
		internal static void Step(float p_deltaTime)
		{
			foreach (TimedCall call in _calls.ToArray())
			{
				call.remaining -= p_deltaTime;
				if (call.remaining > 0)
				{
					continue;
				}
				_calls.Remove(call);
				UnityEngine.Object unityTarget = call.target as UnityEngine.Object;
				if (!ReferenceEquals(unityTarget, null) && unityTarget == null)
				{
					continue;
				}
				try
				{
					call.handler();
				}
				catch (Exception e)
				{
					Debug.LogError(e);
				}
			}
		}
	}
}

namespace com.aquiris.manager
{
	public static class TimerManager
	{
		private static int _lastFrame = -1;

		public static void Update()
		{
			// Stepped from src/FrameworkManager.cs and src/HitsMenu.cs alike: count down once per frame.
			if (Time.frameCount == _lastFrame)
			{
				return;
			}
			_lastFrame = Time.frameCount;
			Timer.Step(Time.deltaTime);
		}
	}
}
