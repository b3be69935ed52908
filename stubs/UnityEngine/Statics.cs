// Stand-in for the Unity engine's Time, Screen, Input, Application and Debug (UnityEngine), written
// for this project from the callers in src/: the host sets the screen, the input, the hosting page
// and the log sink, and Runtime.Frame advances the clock.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float fixedDeltaTime = 1f / 60f;
		public static float timeScale = 1f;
		public static float deltaTime;
		public static float time;
		public static int frameCount;
	}

	public static class Screen
	{
		public static int width = 900;
		public static int height = 500;
	}

	public enum KeyCode
	{
		UpArrow,
		DownArrow,
		RightArrow,
		LeftArrow
	}

	public static class Input
	{
		private static readonly HashSet<string> _buttons = new HashSet<string>();
		private static readonly HashSet<string> _buttonsDown = new HashSet<string>();
		private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
		private static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
		private static readonly bool[] _mouse = new bool[3];
		private static readonly bool[] _mouseDown = new bool[3];
		private static readonly bool[] _mouseUp = new bool[3];

		/// <summary>In pixels, from the bottom left, as in Unity.</summary>
		public static Vector3 mousePosition;

		#region Read by the scripts
		public static bool GetButton(string p_name) { return _buttons.Contains(p_name); }
		public static bool GetButtonDown(string p_name) { return _buttonsDown.Contains(p_name); }
		public static bool GetKeyDown(KeyCode p_key) { return _keysDown.Contains(p_key); }
		public static bool GetMouseButton(int p_button) { return _mouse[p_button]; }
		public static bool GetMouseButtonDown(int p_button) { return _mouseDown[p_button]; }
		public static bool GetMouseButtonUp(int p_button) { return _mouseUp[p_button]; }

		public static float GetAxisRaw(string p_name)
		{
			float value;
			return _axes.TryGetValue(p_name, out value) ? value : 0;
		}
		#endregion

		#region Set by the host
		public static void SetButton(string p_name, bool p_held)
		{
			if(p_held && _buttons.Add(p_name))
				_buttonsDown.Add(p_name);
			else if(!p_held)
				_buttons.Remove(p_name);
		}

		public static void SetAxis(string p_name, float p_value)
		{
			_axes[p_name] = p_value;
		}

		public static void PressKey(KeyCode p_key)
		{
			_keysDown.Add(p_key);
		}

		public static void SetMouseButton(int p_button, bool p_held)
		{
			if(p_held && !_mouse[p_button])
				_mouseDown[p_button] = true;
			else if(!p_held && _mouse[p_button])
				_mouseUp[p_button] = true;
			_mouse[p_button] = p_held;
		}

		/// <summary>A "down" or "up" lasts only the frame it happened in.</summary>
		internal static void EndFrame()
		{
			_buttonsDown.Clear();
			_keysDown.Clear();
			for(int i = 0; i < _mouse.Length; i++)
			{
				_mouseDown[i] = false;
				_mouseUp[i] = false;
			}
		}
		#endregion
	}

	public static class Application
	{
		/// <summary>The hosting page: receives every ExternalCall with its arguments.</summary>
		public static Action<string, object[]> externalCallHandler;

		public static void ExternalCall(string p_function, params object[] p_args)
		{
			if(externalCallHandler != null)
				externalCallHandler(p_function, p_args);
		}

		public static void LoadLevel(int p_index)
		{
			Runtime.RequestLevel(p_index);
		}
	}

	public static class Debug
	{
		/// <summary>Where the log goes: standard output unless the host sets another sink.</summary>
		public static Action<string> sink = Console.WriteLine;

		public static void Log(object p_message)
		{
			sink(p_message == null ? "Null" : p_message.ToString());
		}

		public static void LogError(object p_message)
		{
			sink("Error: " + p_message);
		}

		public static void DrawLine(Vector3 p_start, Vector3 p_end, Color p_color)
		{
		}

		public static void DrawRay(Vector3 p_start, Vector3 p_direction, Color p_color)
		{
		}
	}
}
