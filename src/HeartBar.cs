/*
 * A HUD bar that shows the revive heart count and counts holes toward the next earned heart. The
 * constructor sets the static instance and runs Init. Init subscribes to game state changes,
 * grants three hearts once, and loads or rolls the hole goal. This needs GameStateManager and
 * HeartManager instances to exist first. AddHole counts holes in PlayerPrefs, and at the goal it
 * flags HeartManager, rolls a new goal and resets the count. AddHeart refreshes the text and plays
 * the animation, which the frame script hides again.
 */
using System;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
using pumpkin.text;
using UnityEngine;

public class HeartBar : MovieClip
{
	private static HeartBar instance;

	private MovieClip heartAnimation;
	private TextField heartCount;
	
	private int playbackLoops;
	/// <summary>
	/// Init replaces this default, either with the goal stored in prefs or with a newly rolled one.
	/// </summary>
	private int totalToGetHeart = 1000;
	
	public HeartBar(string loc):base(loc)
	{
		instance = this;
		
		Init();
	}
	
	public static HeartBar Instance
	{
		get { return instance; }
		set { instance = value; }
	}
	
	public void Init()
	{
		
		GameStateManager.Instance.OnGameStateChangeEvent += delegate (GameStates gameState, GameStates lastGameState)
		{
			
			switch(gameState)
			{
				case GameStates.REVIVE:

					UpdateHeartCount();
					
					break;
				
				case GameStates.INIT:
					
					Debug.Log("******* HEARTH HOLES: " + PlayerPrefs.GetInt("heartHoles") + ", totalToGetHeart: " + PlayerPrefs.GetInt("totalToGetHeart"));
				
					break;	
					
			}
			
		};

		// The key only marks that the one-time grant of three hearts has been given.
		if(!PlayerPrefs.HasKey("HasReceivedFree3Hearts"))
		{
			PlayerPrefs.SetInt("HasReceivedFree3Hearts", 1);
			HeartManager.Instance.AddToHearts(3);	
		}
		
		
		if(Application.isEditor)
		{
			totalToGetHeart = 100;
		}
		
		if(PlayerPrefs.HasKey("totalToGetHeart"))
		{
			totalToGetHeart = PlayerPrefs.GetInt("totalToGetHeart");
		}
		else
		{
			GenerateNextTotalForHeart();
		}
		
		Debug.Log("***** TOTAL TO GET HEART: " + totalToGetHeart);
		
		heartAnimation = this.getChildByName<MovieClip>("heartAnimation");
		// The handler runs each time playback reaches frame 30.
		heartAnimation.addFrameScript(30, HandleHeartAnimationComplete);
		
		heartCount = this.getChildByName<TextField>("heartCount");
		
		UpdateHeartCount();
		
		heartAnimation.gotoAndStop(1);
		heartAnimation.visible = false;
		
	}
	
	public void GenerateNextTotalForHeart()
	{
		// The integer Range excludes its upper bound, so the goal is 500 to 749 holes.
		int amt = UnityEngine.Random.Range(500, 750);
		PlayerPrefs.SetInt("totalToGetHeart", amt);
		totalToGetHeart = amt;
		Debug.Log("************* [ new count to get heart: " + amt + " ] ****************");
	}
	
	void HandleHeartAnimationComplete (CEvent e)
	{

		// Starting from 0, the clip hides on the third pass. The increment runs after the reset,
		// so the counter is left at 1.
		if(playbackLoops >= 2)
		{
			
			heartAnimation.gotoAndStop(1);
			heartAnimation.visible = false;
			playbackLoops = 0;	
			
		}
		
		playbackLoops++;
		
	}
	
	public void AddHeart()
	{
		
		UpdateHeartCount();
		
		heartAnimation.visible = true;
		heartAnimation.gotoAndPlay(1);

		SoundEngine.Instance.PlaySound(Sounds.MAGIC);
		
	}
	
	public void AddHole()
	{
		
		int count = 0;
		
		// With no stored key, the count starts from 0. Stored values persist across sessions.
		if(PlayerPrefs.HasKey("heartHoles"))
		{
			count = PlayerPrefs.GetInt("heartHoles");
		}
		
		count++;
		
		PlayerPrefs.SetInt("heartHoles", count);
		
		// Compares against the current goal, which GenerateNextTotalForHeart keeps in step with prefs.
		if(count >= totalToGetHeart)
		{
			
			playbackLoops = 0;
			HeartManager.Instance.SetInGameFlag();
			
			GenerateNextTotalForHeart();
			
			PlayerPrefs.SetInt("heartHoles", 0);
		
		}
		
	}
	
	public void UpdateHeartCount()
	{
	
		// A Unity object tests false when it is null or destroyed.
		if(HeartManager.Instance)
		{
			heartCount.text = HeartManager.Instance.HeartCount.ToString();
		}
		
	}
	

}
