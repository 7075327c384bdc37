// Stand-in for uniSWF's MovieClipBehaviour (the Flash HUD renderer, not available): the component that holds a
// placeholder clip, named after its GameObject, and plays it each frame.
using UnityEngine;

namespace pumpkin.display
{
	public class MovieClipBehaviour : MonoBehaviour
	{
		public MovieClip movieClip;

		protected void Awake()
		{
			movieClip = new MovieClip();
			movieClip.name = gameObject.name;
		}

		// A clip that was put under another parent is played by that parent's owner instead.
		protected void Update()
		{
			if(movieClip != null && movieClip.parent == null)
				movieClip.AdvanceTree();
		}
	}
}
