// Stand-in for what uniSWF shows and what a touch on it does (the Flash HUD renderer, not available): the host's
// two calls, Draw (the visible clips as text) and Click (a touch on a clip found by name).
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;

namespace pumpkin.swf
{
	public static class SwfHost
	{
		// The roots: each live overlay camera's stage (not itself printed: its children are at depth 0), then each
		// live MovieClipBehaviour's clip that has not been put under another parent.
		private static List<KeyValuePair<DisplayObject, int>> Roots()
		{
			List<KeyValuePair<DisplayObject, int>> roots = new List<KeyValuePair<DisplayObject, int>>();
			foreach(MovieClipOverlayCameraBehaviour overlay in UnityEngine.Object.FindObjectsOfType<MovieClipOverlayCameraBehaviour>())
			{
				if(overlay.stage != null)
					roots.Add(new KeyValuePair<DisplayObject, int>(overlay.stage, -1));
			}
			foreach(MovieClipBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MovieClipBehaviour>())
			{
				if(behaviour.movieClip != null && behaviour.movieClip.parent == null)
					roots.Add(new KeyValuePair<DisplayObject, int>(behaviour.movieClip, 0));
			}
			return roots;
		}

		// Depth first, going only into visible objects, so every one visited has all its parents visible.
		private static void Walk(DisplayObject node, int depth, List<KeyValuePair<DisplayObject, int>> found)
		{
			if(!node.visible)
				return;
			if(depth >= 0)
				found.Add(new KeyValuePair<DisplayObject, int>(node, depth));
			foreach(DisplayObject child in node.children)
				Walk(child, depth + 1, found);
		}

		private static List<KeyValuePair<DisplayObject, int>> Visible()
		{
			List<KeyValuePair<DisplayObject, int>> found = new List<KeyValuePair<DisplayObject, int>>();
			foreach(KeyValuePair<DisplayObject, int> root in Roots())
				Walk(root.Key, root.Value, found);
			return found;
		}

		// One line per visible object: two spaces per depth, the name, a TextField's text in quotes, the alpha and
		// a MovieClip's frame, e.g. `  label "PLAY!" alpha=1` or `soundBtn alpha=1 frame=2`. Lines end with '\n'.
		public static string Draw()
		{
			StringBuilder text = new StringBuilder();
			foreach(KeyValuePair<DisplayObject, int> entry in Visible())
			{
				DisplayObject node = entry.Key;
				text.Append(' ', entry.Value * 2).Append(node.name);
				TextField field = node as TextField;
				if(field != null)
					text.Append(" \"").Append(field.text).Append('"');
				text.Append(" alpha=").Append(node.alpha.ToString("0.##", CultureInfo.InvariantCulture));
				MovieClip clip = node as MovieClip;
				if(clip != null)
					text.Append(" frame=").Append(clip.currentFrame);
				text.Append('\n');
			}
			return text.ToString();
		}

		// The first visible object of that name (all its parents visible) gets CLICK, then MOUSE_UP.
		public static bool Click(string name)
		{
			foreach(KeyValuePair<DisplayObject, int> entry in Visible())
			{
				if(entry.Key.name != name)
					continue;
				entry.Key.dispatchEvent(new MouseEvent(MouseEvent.CLICK));
				entry.Key.dispatchEvent(new MouseEvent(MouseEvent.MOUSE_UP));
				return true;
			}
			return false;
		}
	}
}
