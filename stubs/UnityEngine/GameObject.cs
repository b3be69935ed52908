// Stand-in for the Unity engine's GameObject (UnityEngine), written for this project from the
// callers in src/: name, tag, layer, the Unity 3 active flag, components and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _active = true;
		internal bool _prefab;
		private Transform _transform;

		public string tag = "Untagged";
		/// <summary>
		/// A plain field with no range check, so any int is kept; Unity accepts only layers 0 to 31
		/// and logs an error for others.
		/// </summary>
		public int layer;

		public GameObject(string p_name)
		{
			name = p_name;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			Runtime.Register(this);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public bool active
		{
			get { return _active; }
			set
			{
				if(_active == value)
					return;
				_active = value;
				Runtime.ActiveChanged(this);
			}
		}

		public void SetActiveRecursively(bool p_state)
		{
			active = p_state;
			for(int i = 0; i < _transform.childCount; i++)
				_transform.GetChild(i).gameObject.SetActiveRecursively(p_state);
		}

		#region Components
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type p_type)
		{
			foreach(RequireComponent required in p_type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach(Type needed in required.types)
				{
					if(GetComponent(needed) == null)
						AddComponent(needed);
				}
			}
			Component component = (Component)Activator.CreateInstance(p_type);
			component._gameObject = this;
			_components.Add(component);
			Runtime.ComponentAdded(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type p_type)
		{
			foreach(Component component in _components)
			{
				if(!component._destroyed && p_type.IsInstanceOfType(component))
					return component;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach(Component component in _components)
			{
				if(!component._destroyed && component is T)
					found.Add((T)(object)component);
			}
			return found.ToArray();
		}
		#endregion

		#region Shortcuts
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		#endregion

		#region Messages
		/// <summary>Calls the method by name on the object's behaviours; an error is logged when none has it.</summary>
		public void SendMessage(string p_method)
		{
			bool received = false;
			foreach(Component component in _components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if(behaviour != null && !behaviour._destroyed)
					received |= Runtime.Call(behaviour, p_method, null);
			}
			if(!received)
				Debug.LogError("SendMessage " + p_method + " has no receiver!");
		}
		#endregion
	}
}
