// Stand-in for uniSWF's display list (the Flash HUD renderer, not available): DisplayObject, MovieClip and
// Stage as blank placeholders that keep the state the game's scripts set and read, play frames and run
// frame scripts. Nothing is drawn; SwfHost.Draw prints the visible tree as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using pumpkin.events;

namespace pumpkin.display
{
	public class DisplayObject : EventDispatcher
	{
		public string name;
		public bool visible = true;
		public float alpha = 1;
		public float x;
		public float y;
		public float scaleX = 1;
		public float scaleY = 1;
		// No art, so a placeholder has no size of its own.
		public float width;

		public DisplayObject parent { get; internal set; }

		internal readonly List<DisplayObject> children = new List<DisplayObject>();

		// One frame of playback for this object and everything under it (hidden ones too, as in Flash).
		internal void AdvanceTree()
		{
			Step();
			foreach(DisplayObject child in children.ToArray())
				child.AdvanceTree();
		}

		internal virtual void Step()
		{
		}
	}

	public class MovieClip : DisplayObject
	{
		internal int currentFrame = 1;
		private bool playing;
		private readonly SortedDictionary<int, List<EventDispatcher.EventCallback>> frameScripts = new SortedDictionary<int, List<EventDispatcher.EventCallback>>();

		public MovieClip()
		{
		}

		// "file.swf:Symbol": the clip is named after its symbol.
		public MovieClip(string linkage)
		{
			name = linkage.Substring(linkage.LastIndexOf(':') + 1);
		}

		// The art's children are not here: a child is made, with that name, the first time it is asked for.
		public T getChildByName<T>(string childName) where T : DisplayObject, new()
		{
			foreach(DisplayObject child in children)
			{
				if(child.name == childName && child is T)
					return (T)child;
			}
			T made = new T();
			made.name = childName;
			made.parent = this;
			children.Add(made);
			return made;
		}

		public void addFrameScript(object frame, EventDispatcher.EventCallback callback)
		{
			int number = Convert.ToInt32(frame, CultureInfo.InvariantCulture);
			List<EventDispatcher.EventCallback> list;
			if(!frameScripts.TryGetValue(number, out list))
			{
				list = new List<EventDispatcher.EventCallback>();
				frameScripts[number] = list;
			}
			list.Add(callback);
		}

		public void gotoAndStop(int frame)
		{
			currentFrame = frame;
			playing = false;
		}

		public void gotoAndPlay(int frame)
		{
			currentFrame = frame;
			playing = true;
		}

		// A placeholder's last frame is its highest scripted one; with no scripts it stays where it is.
		internal override void Step()
		{
			if(!playing || frameScripts.Count == 0)
				return;
			int last = 0;
			foreach(int number in frameScripts.Keys)
				last = number;
			currentFrame = currentFrame >= last ? 1 : currentFrame + 1;
			List<EventDispatcher.EventCallback> list;
			if(frameScripts.TryGetValue(currentFrame, out list))
			{
				foreach(EventDispatcher.EventCallback callback in list.ToArray())
					callback(new CEvent("frameScript"));
			}
		}
	}

	public class Stage : DisplayObject
	{
		public Stage()
		{
			name = "stage";
		}

		// Adding a child again does not double it.
		public void addChild(DisplayObject child)
		{
			if(child.parent == this)
				return;
			children.Add(child);
			child.parent = this;
		}
	}
}
