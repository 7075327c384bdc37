// Stand-in for uniSWF's MovieClipOverlayCameraBehaviour (the Flash HUD renderer, not available): the component
// that owns the HUD's stage, plays the clips on it each frame and hands Start and Update to OnStart and OnUpdate.
using UnityEngine;
using pumpkin.display;

namespace pumpkin.swf
{
	public class MovieClipOverlayCameraBehaviour : MonoBehaviour
	{
		public Stage stage = new Stage();

		protected void Start()
		{
			OnStart();
		}

		protected void Update()
		{
			stage.AdvanceTree();
			OnUpdate();
		}

		public virtual void OnStart()
		{
		}

		public virtual void OnUpdate()
		{
		}
	}
}
