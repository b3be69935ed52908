// Working replacement for the studio framework's event base (com.aquiris.events), written from this
// project's callers: the GUI display objects derive from GUIEventDispatcher, so the screens' own
// ScreenEvents numbers and the GUIMouseEventType numbers travel through one int-keyed mechanism.
using System.Collections.Generic;

namespace com.aquiris.events
{
	public delegate void GUIEventHandler(GUIBaseEvent p_event);

	public class GUIBaseEvent
	{
		public readonly int type;
		// The object the event started on; mouse events bubble up to its ancestors with the same target.
		public readonly object target;

		public GUIBaseEvent(int p_type, object p_target)
		{
			type = p_type;
			target = p_target;
		}
	}

	public class GUIEventDispatcher
	{
		private Dictionary<int, List<GUIEventHandler>> _listeners;

		public void AddListener(int p_type, GUIEventHandler p_handler)
		{
			if (_listeners == null)
			{
				_listeners = new Dictionary<int, List<GUIEventHandler>>();
			}
			List<GUIEventHandler> list;
			if (!_listeners.TryGetValue(p_type, out list))
			{
				list = new List<GUIEventHandler>();
				_listeners.Add(p_type, list);
			}
			list.Add(p_handler);
		}

		public void RemoveAllListeners(int p_type)
		{
			if (_listeners != null)
			{
				_listeners.Remove(p_type);
			}
		}

		public void Dispatch(int p_type)
		{
			Dispatch(new GUIBaseEvent(p_type, this));
		}

		// Handlers run on a copy, so one may remove or add listeners while it runs.
		internal void Dispatch(GUIBaseEvent p_event)
		{
			List<GUIEventHandler> list;
			if (_listeners == null || !_listeners.TryGetValue(p_event.type, out list))
			{
				return;
			}
			foreach (GUIEventHandler handler in list.ToArray())
			{
				handler(p_event);
			}
		}
	}
}
