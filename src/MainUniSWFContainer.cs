/*
 * Overlay camera behaviour that creates the icon bar and heart bar clips and adds them to the
 * uniSWF stage. It scales both to the screen width and places the icon bar top-right and the heart
 * bar top-left.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;

using pumpkin.swf;

public class MainUniSWFContainer : MovieClipOverlayCameraBehaviour
{
	public static MainUniSWFContainer Instance;

	public IconBar iconBar;
	public HeartBar heartBar;
	
	public float newScale;
	private float iconOScale;
	private float heartOScale;
	public Vector3 scale = new Vector3(1, -1, 0);
	
	public override void OnStart()
	{
		base.OnStart();
		
		Instance = this;
		iconBar = new IconBar("_FLA/IconBar.swf:IconBar");
		heartBar = new HeartBar("_FLA/HeartBar.swf:progressBar");
		
		iconOScale = iconBar.scaleX;
		heartOScale = heartBar.scaleX;
		SetView();
		
	}

	public void SetView()
	{
		// Scale is relative to a 1136-pixel-wide layout; a 1920-pixel screen gives about 1.69.
		newScale = Screen.width / 1136f;
		// Resetting to the original scale before multiplying keeps repeated SetView calls from
		// compounding the scale.
		iconBar.scaleY = iconBar.scaleX = iconOScale;
		heartBar.scaleY = heartBar.scaleX = heartOScale;
		iconBar.scaleX *= newScale;
		iconBar.scaleY *= newScale;
		iconBar.x = Screen.width - (iconBar.width + 12);
		iconBar.y = 8;
		
		heartBar.scaleX *= newScale;
		heartBar.scaleY *= newScale;
		heartBar.x = 5;
		heartBar.y = 5;
		
		stage.addChild(iconBar);
		stage.addChild(heartBar);
	}
	
	void OnApplicationFocus(bool focusStatus)
	{
		if(focusStatus)
		{
			// The layout is redone 0.1 s after focus returns, when the screen size may have
			// changed.
			TimerUtils.SetTimeout(0.1f,SetView);
		}
	}
	public override void OnUpdate()
	{
		base.OnUpdate();

	}

}
