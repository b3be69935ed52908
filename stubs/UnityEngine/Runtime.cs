// Stand-in for the Unity engine's player loop (UnityEngine), written for this project: the host
// builds levels and calls Frame once a step; messages are found by name as Unity finds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the scene in static lists and drives it one fixed step at a time. Frame runs pending
	/// Starts, then the FixedUpdate, Update, animation, coroutine, LateUpdate, render, OnGUI and
	/// mouse passes, and last the queued destroys and any requested level load. Messages are found
	/// by reflection and cached by type, name and argument count. Awake and OnEnable are held back
	/// while _suspended is above zero, so a level load or an Instantiate wakes all its objects
	/// together.
	/// </summary>
	public static class Runtime
	{
		private static readonly List<GameObject> _objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> _pendingStarts = new List<MonoBehaviour>();
		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		private static readonly List<Object> _toDestroy = new List<Object>();
		private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		private static readonly Dictionary<int, Action> _levels = new Dictionary<int, Action>();
		private static int _suspended;
		private static int _levelRequested = -1;
		private static GameObject _mouseOver;

		#region Host calls
		/// <summary>Registers the builder of a level, run by Application.LoadLevel.</summary>
		public static void SetLevel(int p_index, Action p_builder)
		{
			_levels[p_index] = p_builder;
		}

		/// <summary>Destroys the scene and builds the level; Awake and OnEnable run once it is built.</summary>
		public static void LoadLevel(int p_index)
		{
			foreach(GameObject gameObject in _objects.ToArray())
			{
				if(gameObject.transform.parent == null)
					DestroyNow(gameObject);
			}
			_pendingStarts.Clear();
			_coroutines.Clear();
			_mouseOver = null;
			BeginLoad();
			_levels[p_index]();
			EndLoad();
		}

		/// <summary>Objects made between BeginLoad and EndLoad wake only at EndLoad, as a loaded scene does.</summary>
		public static void BeginLoad()
		{
			_suspended++;
		}

		public static void EndLoad()
		{
			_suspended--;
			Wake(_objects.ToArray());
		}

		/// <summary>Takes a hierarchy out of the scene: it is never woken or updated, only instantiated.</summary>
		public static void ToPrefab(GameObject p_root)
		{
			p_root._prefab = true;
			_objects.Remove(p_root);
			for(int i = 0; i < p_root.transform.childCount; i++)
				ToPrefab(p_root.transform.GetChild(i).gameObject);
		}

		/// <summary>Runs one frame of Time.fixedDeltaTime.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			// Every frame lasts exactly fixedDeltaTime scaled by timeScale, unlike Unity, where
			// deltaTime follows real time; FixedUpdate therefore runs exactly once per frame here,
			// never zero or several times.
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;

			RunStarts();
			Broadcast("FixedUpdate");
			Physics.Step();
			Broadcast("Update");
			foreach(Animation animation in FindObjectsOfType(typeof(Animation)))
				animation.Advance(Time.deltaTime);
			StepCoroutines();
			Broadcast("LateUpdate");
			Render();
			GUI.drawn.Clear();
			// OnGUI is called once per frame, unlike Unity, which calls it for layout, for repaint
			// and for each input event.
			Broadcast("OnGUI");
			MouseEvents();

			while(_toDestroy.Count > 0)
			{
				Object target = _toDestroy[0];
				_toDestroy.RemoveAt(0);
				DestroyNow(target);
			}
			if(_levelRequested >= 0)
			{
				int level = _levelRequested;
				_levelRequested = -1;
				LoadLevel(level);
			}
			Input.EndFrame();
		}
		#endregion

		#region Registration and lifecycle
		internal static void Register(GameObject p_gameObject)
		{
			_objects.Add(p_gameObject);
		}

		private static bool Live(GameObject p_gameObject)
		{
			return !p_gameObject._prefab && !p_gameObject._destroyed && _suspended == 0;
		}

		internal static void ComponentAdded(Component p_component)
		{
			if(Live(p_component.gameObject))
				Wake(new GameObject[] { p_component.gameObject });
		}

		/// <summary>Awake for every behaviour of the given objects first, then OnEnable.</summary>
		private static void Wake(GameObject[] p_objects)
		{
			List<MonoBehaviour> woken = new List<MonoBehaviour>();
			foreach(GameObject gameObject in p_objects)
			{
				if(gameObject._prefab || gameObject._destroyed || !gameObject._active)
					continue;
				foreach(Component component in gameObject._components.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if(behaviour == null || behaviour._awoken)
						continue;
					behaviour._awoken = true;
					woken.Add(behaviour);
					Call(behaviour, "Awake", null);
				}
			}
			foreach(MonoBehaviour behaviour in woken)
			{
				if(behaviour._enabled && !behaviour._destroyed && behaviour.gameObject._active)
					Enable(behaviour);
			}
		}

		// OnEnable and OnDisable come in pairs: a behaviour is told of each change once.
		private static void Enable(MonoBehaviour p_behaviour)
		{
			if(p_behaviour._onEnabled)
				return;
			p_behaviour._onEnabled = true;
			Call(p_behaviour, "OnEnable", null);
			if(!p_behaviour._started && !p_behaviour._startPending)
			{
				p_behaviour._startPending = true;
				_pendingStarts.Add(p_behaviour);
			}
		}

		private static void Disable(MonoBehaviour p_behaviour)
		{
			if(!p_behaviour._onEnabled)
				return;
			p_behaviour._onEnabled = false;
			Call(p_behaviour, "OnDisable", null);
		}

		internal static void EnabledChanged(Behaviour p_behaviour)
		{
			MonoBehaviour behaviour = p_behaviour as MonoBehaviour;
			if(behaviour == null || !behaviour._awoken || !behaviour.gameObject._active || !Live(behaviour.gameObject))
				return;
			if(behaviour._enabled)
				Enable(behaviour);
			else
				Disable(behaviour);
		}

		internal static void ActiveChanged(GameObject p_gameObject)
		{
			if(!Live(p_gameObject))
				return;
			if(p_gameObject._active)
				Wake(new GameObject[] { p_gameObject });
			foreach(Component component in p_gameObject._components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if(behaviour == null || !behaviour._awoken || behaviour._destroyed)
					continue;
				if(p_gameObject._active && behaviour._enabled)
					Enable(behaviour);
				else
					Disable(behaviour);
			}
		}

		/// <summary>Every pending Start, in the order the behaviours were enabled; a behaviour disabled since waits.</summary>
		private static void RunStarts()
		{
			while(_pendingStarts.Count > 0)
			{
				MonoBehaviour behaviour = _pendingStarts[0];
				_pendingStarts.RemoveAt(0);
				behaviour._startPending = false;
				if(behaviour._destroyed || behaviour._started)
					continue;
				if(!behaviour._enabled || !behaviour.gameObject._active)
					continue;
				behaviour._started = true;
				Call(behaviour, "Start", null);
			}
		}

		private static bool Running(MonoBehaviour p_behaviour)
		{
			return p_behaviour._started && p_behaviour._enabled && !p_behaviour._destroyed && p_behaviour.gameObject._active && !p_behaviour.gameObject._prefab;
		}

		/// <summary>The render pass: the behaviours on each enabled camera's object get OnPreCull, then OnPostRender.</summary>
		private static void Render()
		{
			foreach(Camera camera in Camera.allCameras)
			{
				// Only these two camera messages are sent and nothing is drawn, unlike Unity,
				// which also sends OnPreRender and other render messages.
				foreach(string message in new string[] { "OnPreCull", "OnPostRender" })
				{
					foreach(Component component in camera.gameObject._components.ToArray())
					{
						MonoBehaviour behaviour = component as MonoBehaviour;
						if(behaviour != null && Running(behaviour))
							Call(behaviour, message, null);
					}
				}
			}
		}

		private static void Broadcast(string p_message)
		{
			foreach(GameObject gameObject in _objects.ToArray())
			{
				foreach(Component component in gameObject._components.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if(behaviour != null && Running(behaviour))
						Call(behaviour, p_message, null);
				}
			}
		}

		/// <summary>Sends a message to the enabled behaviours of an object.</summary>
		internal static void Send(GameObject p_gameObject, string p_message, object p_argument)
		{
			foreach(Component component in p_gameObject._components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if(behaviour != null && behaviour._enabled && behaviour._awoken && !behaviour._destroyed)
					Call(behaviour, p_message, p_argument == null ? null : new object[] { p_argument });
			}
		}

		/// <summary>
		/// Calls a method by name, public or not, the most derived declaration winning; false when
		/// the class has none.
		/// </summary>
		internal static bool Call(MonoBehaviour p_behaviour, string p_method, object[] p_args)
		{
			int count = p_args == null ? 0 : p_args.Length;
			Type type = p_behaviour.GetType();
			string key = type.FullName + ":" + p_method + ":" + count;
			MethodInfo method;
			if(!_methods.TryGetValue(key, out method))
			{
				for(Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach(MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if(candidate.Name == p_method && candidate.GetParameters().Length == count)
						{
							method = candidate;
							break;
						}
					}
				}
				_methods[key] = method;
			}
			if(method == null)
				return false;
			try
			{
				object result = method.Invoke(p_behaviour, method.GetParameters().Length == 0 ? null : p_args);
				if(result is IEnumerator)
					StartCoroutine(p_behaviour, (IEnumerator)result);
			}
			catch(TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}
		#endregion

		#region Destroy
		internal static void MarkDestroy(Object p_target)
		{
			if(p_target != null && !_toDestroy.Contains(p_target))
				_toDestroy.Add(p_target);
		}

		private static void DestroyNow(Object p_target)
		{
			if(ReferenceEquals(p_target, null) || p_target._destroyed)
				return;
			GameObject gameObject = p_target as GameObject;
			if(gameObject == null)
			{
				Component component = (Component)p_target;
				if(component is Transform)
					return;
				DestroyComponent(component);
				component.gameObject._components.Remove(component);
				return;
			}
			for(int i = gameObject.transform.childCount - 1; i >= 0; i--)
				DestroyNow(gameObject.transform.GetChild(i).gameObject);
			foreach(Component component in gameObject._components.ToArray())
				DestroyComponent(component);
			gameObject._destroyed = true;
			gameObject.transform.SetParentRaw(null);
			_objects.Remove(gameObject);
			if(_mouseOver == gameObject)
				_mouseOver = null;
		}

		private static void DestroyComponent(Component p_component)
		{
			MonoBehaviour behaviour = p_component as MonoBehaviour;
			if(behaviour != null && behaviour._awoken && !behaviour._destroyed)
			{
				Disable(behaviour);
				Call(behaviour, "OnDestroy", null);
			}
			p_component._destroyed = true;
			_coroutines.RemoveAll(c => c._owner == p_component);
		}
		#endregion

		#region Coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour p_owner, IEnumerator p_routine)
		{
			Coroutine coroutine = new Coroutine();
			coroutine._owner = p_owner;
			coroutine._routine = p_routine;
			// As in Unity, the routine runs at once up to its first yield.
			if(Step(coroutine))
				_coroutines.Add(coroutine);
			return coroutine;
		}

		private static void StepCoroutines()
		{
			foreach(Coroutine coroutine in _coroutines.ToArray())
			{
				if(coroutine._owner._destroyed || !coroutine._owner.gameObject._active)
				{
					_coroutines.Remove(coroutine);
					continue;
				}
				if(coroutine._wait > 0)
				{
					coroutine._wait -= Time.deltaTime;
					if(coroutine._wait > 0)
						continue;
				}
				if(!Step(coroutine))
					_coroutines.Remove(coroutine);
			}
		}

		private static bool Step(Coroutine p_coroutine)
		{
			bool more;
			try
			{
				more = p_coroutine._routine.MoveNext();
			}
			catch(Exception e)
			{
				Debug.LogError(e);
				return false;
			}
			// Only WaitForSeconds delays a routine; any other yielded value, a nested coroutine
			// included, resumes it next frame, whereas Unity waits for a nested coroutine to
			// finish.
			if(more && p_coroutine._routine.Current is WaitForSeconds)
				p_coroutine._wait = ((WaitForSeconds)p_coroutine._routine.Current)._seconds;
			return more;
		}
		#endregion

		#region Instantiate
		internal static Object Instantiate(Object p_original, Vector3? p_position, Quaternion? p_rotation)
		{
			Component originalComponent = p_original as Component;
			GameObject original = originalComponent != null ? originalComponent.gameObject : (GameObject)p_original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Dictionary<Component, Component> originals = new Dictionary<Component, Component>();
			List<GameObject> made = new List<GameObject>();
			_suspended++;
			GameObject clone;
			try
			{
				clone = CloneObjects(original, map, originals, made);
				foreach(GameObject gameObject in made)
				{
					foreach(Component component in gameObject._components)
					{
						if(!(component is Transform))
							CopyFields(originals[component], component, map);
					}
				}
			}
			finally
			{
				_suspended--;
			}
			clone.name = original.name + "(Clone)";
			clone.transform.localPosition = p_position ?? original.transform.position;
			clone.transform.localRotation = p_rotation ?? original.transform.rotation;
			clone.transform.localScale = original.transform.lossyScale;
			if(_suspended == 0)
				Wake(made.ToArray());
			return originalComponent != null ? (Object)map[originalComponent] : clone;
		}

		private static GameObject CloneObjects(GameObject p_original, Dictionary<object, object> p_map, Dictionary<Component, Component> p_originals, List<GameObject> p_made)
		{
			GameObject clone = new GameObject(p_original.name);
			p_made.Add(clone);
			clone.tag = p_original.tag;
			clone.layer = p_original.layer;
			clone._active = p_original._active;
			clone.transform.localPosition = p_original.transform.localPosition;
			clone.transform.localRotation = p_original.transform.localRotation;
			clone.transform.localScale = p_original.transform.localScale;
			p_map[p_original] = clone;
			p_map[p_original.transform] = clone.transform;
			foreach(Component component in p_original._components)
			{
				if(component is Transform || component._destroyed)
					continue;
				Component copy = (Component)Activator.CreateInstance(component.GetType());
				copy._gameObject = clone;
				Behaviour behaviour = copy as Behaviour;
				if(behaviour != null)
					behaviour._enabled = ((Behaviour)component)._enabled;
				clone._components.Add(copy);
				p_map[component] = copy;
				p_originals[copy] = component;
			}
			for(int i = 0; i < p_original.transform.childCount; i++)
				CloneObjects(p_original.transform.GetChild(i).gameObject, p_map, p_originals, p_made).transform.SetParentRaw(clone.transform);
			return clone;
		}

		/// <summary>Copies every field declared below the engine's base classes.</summary>
		private static void CopyFields(object p_source, object p_target, Dictionary<object, object> p_map)
		{
			for(Type t = p_source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach(FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields are copied too, unlike Unity, which copies only public or
					// [SerializeField] fields.
					if(field.IsNotSerialized || typeof(Delegate).IsAssignableFrom(field.FieldType))
						continue;
					object value = field.GetValue(p_source);
					if(Copyable(value))
						field.SetValue(p_target, CopyValue(value, p_map));
				}
			}
		}

		// Unity copies objects, arrays, lists, [Serializable] classes and values; other references
		// keep the new instance's own.
		private static bool Copyable(object p_value)
		{
			if(p_value == null)
				return true;
			Type type = p_value.GetType();
			return p_value is Object || p_value is string || type.IsValueType || type.IsArray
				|| (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				|| type.IsSerializable;
		}

		private static object CopyValue(object p_value, Dictionary<object, object> p_map)
		{
			if(p_value == null || p_value is string || p_value.GetType().IsValueType)
				return p_value;
			object mapped;
			if(p_map.TryGetValue(p_value, out mapped))
				return mapped;
			if(p_value is Object)
				return p_value;
			Type type = p_value.GetType();
			if(type.IsArray)
			{
				Array source = (Array)p_value;
				Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
				p_map[p_value] = copy;
				for(int i = 0; i < source.Length; i++)
					copy.SetValue(Copyable(source.GetValue(i)) ? CopyValue(source.GetValue(i), p_map) : source.GetValue(i), i);
				return copy;
			}
			if(p_value is IList && type.IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(type);
				p_map[p_value] = list;
				foreach(object item in (IList)p_value)
					list.Add(Copyable(item) ? CopyValue(item, p_map) : item);
				return list;
			}
			object instance = RuntimeHelpers.GetUninitializedObject(type);
			p_map[p_value] = instance;
			CopyFields(p_value, instance, p_map);
			return instance;
		}
		#endregion

		#region Queries
		internal static Object[] FindObjectsOfType(Type p_type)
		{
			List<Object> found = new List<Object>();
			foreach(GameObject gameObject in _objects)
			{
				if(!gameObject._active || gameObject._destroyed)
					continue;
				foreach(Component component in gameObject._components)
				{
					if(!component._destroyed && p_type.IsInstanceOfType(component))
						found.Add(component);
				}
			}
			return found.ToArray();
		}


		internal static void RequestLevel(int p_index)
		{
			_levelRequested = p_index;
		}
		#endregion

		#region Mouse
		/// <summary>The collider under the mouse, by rays from the cameras, highest depth first.</summary>
		private static void MouseEvents()
		{
			// Only enter, over and exit are sent, unlike Unity, which also sends OnMouseDown,
			// OnMouseUp, OnMouseDrag and OnMouseUpAsButton.
			GameObject over = null;
			List<Camera> cameras = new List<Camera>(Camera.allCameras);
			cameras.Sort((a, b) => b.depth.CompareTo(a.depth));
			foreach(Camera camera in cameras)
			{
				RaycastHit hit;
				if(Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, camera.farClipPlane, camera.cullingMask))
				{
					over = hit.collider.gameObject;
					break;
				}
			}
			if(over != _mouseOver)
			{
				if(_mouseOver != null)
					Send(_mouseOver, "OnMouseExit", null);
				_mouseOver = over;
				if(over != null)
					Send(over, "OnMouseEnter", null);
			}
			if(over != null)
				Send(over, "OnMouseOver", null);
		}
		#endregion
	}
}
