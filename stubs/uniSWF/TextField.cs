// Stand-in for uniSWF's TextField (the Flash HUD renderer, not available): a blank text box that keeps its text.
using pumpkin.display;

namespace pumpkin.text
{
	public class TextField : DisplayObject
	{
		public string text = string.Empty;
	}
}
