/*
 * A play/pause label button. It shows "PAUSED" at once and at full opacity, and any other message
 * after half a second with a fade-in driven by Update. HideAndInit switches the game to INIT
 * before hiding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using pumpkin.display;
using pumpkin.text;

public class PlayBtn : BaseMovieClipBehaviour
{
	private static PlayBtn instance;
	public TextField label;

	public MovieClip btn;

	public static PlayBtn Instance
	{
        get
		{
            return instance;
        } 
        set
		{
            instance = value;
        }
    }

	public void Awake()
	{
		instance = this;
	}
	
	public void Start ()
	{
		base.Start();

		label = target.getChildByName<TextField>("label");

		label.text = "PLAY!";
	}

	public void Update()
	{
		if(target.visible == false)
			return;
		
		if(target.alpha < 1 && target.visible)
		{
			target.alpha += 0.01f;
		}
	}

	public void Hide()
	{
		SoundEngine.Instance.PlaySound(Sounds.UI);
		target.visible = false;
	}
	public void HideAndInit()
	{
		GameStateManager.Instance.GameState = GameStates.INIT;
		Hide();
	}
	 
	public void Show(string message)
	{
		label.text = message;

		if(message == "PAUSED")
		{
			target.alpha = 1;
			target.visible = true;
		}
		else
			StartCoroutine(DelayShow());
	}

	private IEnumerator DelayShow()
	{
		yield return new WaitForSeconds(0.5f);
		
		// Alpha starts at 0 so Update fades the button in over about 100 frames.
		target.alpha = 0;
		target.visible = true;
	}
}
