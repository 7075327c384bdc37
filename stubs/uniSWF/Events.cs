// Stand-in for uniSWF's event classes (the Flash HUD renderer, not available): listeners by event type,
// called in the order they were added; the mouse events come from the host (SwfHost.Click).
using System.Collections.Generic;

namespace pumpkin.events
{
	public class CEvent
	{
		public readonly string type;

		public CEvent(string type)
		{
			this.type = type;
		}
	}

	public class MouseEvent : CEvent
	{
		public const string CLICK = "click";
		public const string MOUSE_UP = "mouseUp";

		public MouseEvent(string type) : base(type)
		{
		}
	}

	public class EventDispatcher
	{
		public delegate void EventCallback(CEvent e);

		private readonly Dictionary<string, List<EventCallback>> listeners = new Dictionary<string, List<EventCallback>>();

		public void addEventListener(string type, EventCallback listener)
		{
			List<EventCallback> list;
			if(!listeners.TryGetValue(type, out list))
			{
				list = new List<EventCallback>();
				listeners[type] = list;
			}
			list.Add(listener);
		}

		public void dispatchEvent(CEvent e)
		{
			List<EventCallback> list;
			if(!listeners.TryGetValue(e.type, out list))
				return;
			foreach(EventCallback listener in list.ToArray())
				listener(e);
		}
	}
}
