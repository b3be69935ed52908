// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour (UnityEngine), written
// for this project from the callers in src/: shortcuts, enabling and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public string tag { get { return _gameObject.tag; } }

		public override string name
		{
			get { return _gameObject.name; }
			set { _gameObject.name = value; }
		}

		public Rigidbody rigidbody { get { return _gameObject.rigidbody; } }
		public Renderer renderer { get { return _gameObject.renderer; } }
		public AudioSource audio { get { return _gameObject.audio; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type p_type) { return _gameObject.GetComponent(p_type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }

		public void SendMessage(string p_method) { _gameObject.SendMessage(p_method); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if(_enabled == value)
					return;
				_enabled = value;
				Runtime.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _started;
		internal bool _startPending;
		internal bool _onEnabled;

		public Coroutine StartCoroutine(IEnumerator p_routine)
		{
			return Runtime.StartCoroutine(this, p_routine);
		}

	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal float _wait;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;

		public WaitForSeconds(float p_seconds)
		{
			_seconds = p_seconds;
		}
	}
}
