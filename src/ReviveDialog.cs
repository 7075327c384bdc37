/*
 * Runs a timed revive prompt on a display clip. Start looks up the named child clips and text
 * fields, wires the two buttons, scales the clip to 1.5x and hides it. Show fills in the hearts
 * and cost text and restarts a ten-second coroutine countdown; if the countdown reaches zero it
 * plays an alarm and sets GAMEOVER. Both button handlers call Hide first, which clears canRunTimer
 * so a pending countdown exits without acting. Yes spends hearts and sets REVIVE, no sets
 * GAMEOVER, and usedReviveLastPlay records which was chosen.
 */
using UnityEngine;
using System.Collections;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;

public class ReviveDialog : BaseMovieClipBehaviour
{
	static ReviveDialog instance = null;
	public static ReviveDialog Instance
	{
		get {return instance;}
		set {instance = value;}
	}

	public bool usedReviveLastPlay = false;
	public int reviveCount;
	
	public MovieClip yesBtn;
	public MovieClip noBtn;
	public TextField countDown;
	public TextField heartsLeft;
	public TextField message;
	public MovieClip bg;
	
	/// <summary>
	/// Shared between Hide and DoTimer: Hide clears it, and DoTimer stops counting and skips the
	/// game-over step once it is false.
	/// </summary>
	bool canRunTimer;

	public void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	public void Start()
	{
		base.Start();
		
		bg = target.getChildByName<MovieClip>("bg");
		yesBtn = target.getChildByName<MovieClip>("yesBtn");
		noBtn = target.getChildByName<MovieClip>("noBtn");
		countDown = target.getChildByName<TextField>("countDown");
		heartsLeft = target.getChildByName<TextField>("heartsLeft");
		message = target.getChildByName<TextField>("message");

		// Hook all event handlers
		yesBtn.addEventListener (MouseEvent.CLICK, HandleYesButtonClick );		
		noBtn.addEventListener (MouseEvent.CLICK, HandleNoButtonClick );		
		
		target.scaleX = 1.5f;
		target.scaleY = 1.5f;
		
		Hide();
	}
	
	public IEnumerator DoTimer()
	{
		canRunTimer = true;

		// Counts 10 down to 0, updating the label once per second, so the player gets ten seconds
		// to answer.
		int counter = 10;
		countDown.text = counter.ToString();
		
		while(counter > 0 && canRunTimer)
		{
			yield return new WaitForSeconds(1);
			counter--;
			countDown.text = counter.ToString();
		}
		
		// Only true if Hide never ran during the countdown, so a button press cancels the
		// game-over.
		if(canRunTimer)
		{
			SoundEngine.Instance.PlaySound(Sounds.ALARM);
			GameStateManager.Instance.GameState = GameStates.GAMEOVER;
			
			Hide();
		}
		
	}
	
	public void Show()
	{
		target.visible = true;
		
		heartsLeft.text = "( " + HeartManager.Instance.HeartCount.ToString() + " Hearts Left )";
		// The cost is reviveCount + 1 hearts. For example, reviveCount 0 gives "Use 1 revive
		// heart", and reviveCount 1 gives "Use 2 revive hearts".
		message.text = "Use " + (reviveCount + 1) + " revive heart" + (reviveCount >= 1 ? "s" : string.Empty) + " and keep playing?";
		
		// A countdown still waiting from an earlier showing stops, so only this one can end the game.
		StopCoroutine("DoTimer");
		StartCoroutine("DoTimer");
	}
	
	public void Hide()
	{
		canRunTimer = false;
		
		target.visible = false;
		
	}

	// YES ----------
	private void HandleYesButtonClick(CEvent e)
	{
		Debug.Log("YES CLICKED");

		Hide();
		// Spends the same reviveCount + 1 hearts that Show displayed in the message.
		HeartManager.Instance.UseHeart(reviveCount + 1);
		SoundEngine.Instance.PlaySound(Sounds.UI);
		GameStateManager.Instance.GameState = GameStates.REVIVE;

		usedReviveLastPlay = true;
	}	
	
	// NO ----------
	private void HandleNoButtonClick(CEvent e)
	{
		Debug.Log("NO CLICKED");
		
		Hide();
		SoundEngine.Instance.PlaySound(Sounds.UI);
		GameStateManager.Instance.GameState = GameStates.GAMEOVER;
		
		usedReviveLastPlay = false;
	}
}
