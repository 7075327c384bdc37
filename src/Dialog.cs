/*
 * A single dialog overlay, reached through the static Instance that Awake assigns. Start finds the
 * bg, button, title and message children, registers the click handler, scales up on screens wider
 * than 480 pixels and hides the dialog. SetMessageAndShow fills both texts, sets the type (which
 * shows the button only for CONFIRM) and makes the dialog visible. Clicking the button hides it
 * again and plays the UI sound. The type setter reads button, so SetMessageAndShow depends on
 * Start having run.
 */
using pumpkin.events;
using UnityEngine;

public class Dialog : BaseMovieClipBehaviour
{
	
	private static Dialog instance;
	private DialogTypes dialogType;

	public pumpkin.display.MovieClip button;
	public pumpkin.text.TextField title;
	public pumpkin.text.TextField message;
	public pumpkin.display.MovieClip bg;
	
	public enum DialogTypes
	{
		LOADING,
		CONFIRM
	}
	
	public static Dialog Instance
	{
		get { return instance; }
		set { instance = value; }
	}
	
	public DialogTypes DialogType
	{
		get { return dialogType; }
		set { 
			dialogType = value;

			if(value == DialogTypes.CONFIRM)
			{
				button.visible = true;	
			}
			else
			{
				button.visible = false;
			}
		}
	}
	
	public void Awake()
	{
		instance = this;
	}
	
	public new void Start()
	{
		base.Start();
		
		bg = target.getChildByName<pumpkin.display.MovieClip>("bg");
		button = target.getChildByName<pumpkin.display.MovieClip>("button");
		title = target.getChildByName<pumpkin.text.TextField>("title");
		message = target.getChildByName<pumpkin.text.TextField>("message");

		button.addEventListener(pumpkin.events.MouseEvent.CLICK, HandleButtonClick );

		// For example, a 960 pixel wide screen scales the clip to 1.5 on both axes, while 480 or
		// narrower keeps scale 1.
		if(Screen.width > 480)
		{
			target.scaleX = 1.5f;
			target.scaleY = 1.5f;

		}
		Hide();
		
		
		
	}
	
	public void SetMessageAndShow(string _title, string _message, DialogTypes _dialogType)
	{
		
		title.text = _title;
		message.text = _message;
		DialogType = _dialogType;
		
		Show();
	}
	
	public void Show()
	{
		target.visible = true;
	}
	
	public void Hide()
	{
		target.visible = false;
	}
	
	private void HandleButtonClick (CEvent e)
	{
		Debug.Log("OK CLICKED");
		Hide();
		SoundEngine.Instance.PlaySound(Sounds.UI);

	}
	

}
