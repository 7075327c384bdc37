using UnityEngine;
using System;
using System.Collections;
using pumpkin.display;
using pumpkin.events;

/// <summary>
/// Runs the game's states: the menu, a run, game over, revive and pause.
/// </summary>
public class GameEngine : MonoBehaviour
{
	private static GameEngine instance;
	
	public GameObject launchPoint;
	// Touches this many pixels from the top belong to the icon bar.
	public float yPos;
	public GUIStyle btnStyle;
	
	public BallColors ballToPlay;
	public RampColors rampToPlay;
	
	public float startGameTime;
	
	private bool isPaused;
	
	public static GameEngine Instance
	{
		get { return instance; }
		set { instance = value; }
	}
	
	/// <summary>
	/// Pausing stops game time, so the holes, the score and the run's coroutines wait until it is undone.
	/// </summary>
	public bool IsPaused
	{
		get { return isPaused; }
		set
		{
			isPaused = value;
			Time.timeScale = value ? 0 : 1;
			GameStateManager.Instance.GameState = value ? GameStates.PAUSED : GameStates.PLAYING;
			BallManager.Instance.PauseBalls();
			
			if(value)
				PlayBtn.Instance.Show("PAUSED");
			else
				PlayBtn.Instance.Hide();
		}
	}
	
	public void Awake()
	{
		instance = this;
	}
	
	public void Start()
	{
		// ShieldMenu saves the choices by enum name.
		if(PlayerPrefs.HasKey("ballToPlay"))
			ballToPlay = (BallColors)Enum.Parse(typeof(BallColors), PlayerPrefs.GetString("ballToPlay"));
		if(PlayerPrefs.HasKey("rampToPlay"))
			rampToPlay = (RampColors)Enum.Parse(typeof(RampColors), PlayerPrefs.GetString("rampToPlay"));
		RampManager.Instance.SetMaterial(rampToPlay);
		
		SoundEngine.Instance.PlaySound(Sounds.MUSIC);
		
		// PurchaseMenu destroys the banner when ads are bought.
		if(!PlayerPrefs.HasKey("product_" + PurchaseMenu.REMOVE_ADS))
			AdMobAndroid.createBanner("YOUR_ADMOB_BANNER_ID");
		
		// PlayBtn only takes its clip in Start, so the click is hooked on the clip its behaviour made in Awake.
		PlayBtn.Instance.GetComponent<MovieClipBehaviour>().movieClip.addEventListener(MouseEvent.CLICK, HandlePlayClick);
		
		GameStateManager.Instance.OnGameStateChangeEvent += HandleGameStateChange;
	}
	
	private void HandlePlayClick(CEvent e)
	{
		if(IsPaused)
		{
			IsPaused = false;
			return;
		}
		
		if(GameStateManager.Instance.GameState == GameStates.MENU || GameStateManager.Instance.GameState == GameStates.GAMEOVER)
			PlayBtn.Instance.HideAndInit();
	}
	
	private void HandleGameStateChange(GameStates gameState, GameStates lastGameState)
	{
		switch(gameState)
		{
			case GameStates.INIT:
				ScoreManager.Instance.Reset();
				ReviveDialog.Instance.reviveCount = 0;
				StartCoroutine(InitRun());
				break;
				
			case GameStates.REVIVE:
				ReviveDialog.Instance.reviveCount++;
				StartRun(true);
				break;
				
			case GameStates.GAMEOVER:
				int score = ScoreManager.Instance.Score;
				if(LeaderboardManager.Instance.SetNewHighScore(score))
				{
					LeaderboardManager.Instance.ReportHighScore(score);
					ScoreView.Instance.UpdateHighScore();
				}
				
				if(RateMePanel.Instance != null)
				{
					RateMePanel.Instance.AddToPlayCount();
					if(RateMePanel.Instance.playCount % 5 == 0)
					{
						RateMePanel.Instance.Show();
						break;
					}
				}
				PlayBtn.Instance.Show(" AGAIN?");
				break;
		}
	}
	
	/// <summary>
	/// Waits a frame so every INIT listener has run (LeaderBoardPanel hides itself there) before the scores load.
	/// </summary>
	private IEnumerator InitRun()
	{
		yield return null;
		
		LeaderboardManager.Instance.GetRawLeaderboardData();
		StartRun(false);
	}
	
	private void StartRun(bool isRevive)
	{
		// The tilt the device is held at now reads as level.
		Controls.Instance.SetCalibration(Input.acceleration);
		
		BallManager.Instance.ballList.RemoveAll(b => b == null);
		BallManager.Instance.CreateBall(ballToPlay);
		
		GameStateManager.Instance.GameState = GameStates.PLAYING;
		startGameTime = Time.time;
		
		// The holes and the trail loop only while PLAYING, so they start after it.
		if(isRevive)
			HoleManager.Instance.ContinueRotation();
		else
			HoleManager.Instance.StartRotation();
		
		Ball ball = BallManager.Instance.GetCurrentBall();
		ball.StartCoroutine(ball.CreateTrail());
	}
	
	/// <summary>
	/// The ball fell into a hole: offer a revive while the hearts cover its cost.
	/// </summary>
	public void GameOver()
	{
		SoundEngine.Instance.PlaySound(Sounds.DEATH);
		
		// A hole loop still asleep would otherwise wake into the next run and go on beside its own.
		HoleManager.Instance.StopCoroutine("DoRotation");
		HoleManager.Instance.StopCoroutine("TrackMaxTime");
		
		if(HeartManager.Instance.HeartCount >= ReviveDialog.Instance.reviveCount + 1)
		{
			GameStateManager.Instance.GameState = GameStates.SHOW_REVIVE_MENU;
			ReviveDialog.Instance.Show();
		}
		else
		{
			GameStateManager.Instance.GameState = GameStates.GAMEOVER;
		}
	}
	
	public void RateGame()
	{
		Application.OpenURL("market://details?id=YOUR_PACKAGE_NAME");
		PlayBtn.Instance.Show(" AGAIN?");
	}
}
