/*
 * A uniSWF movie clip for the top-right HUD buttons: sound, pause, leaderboard, shield
 * (achievements) and shop. On each game-state change it shows or hides buttons, toggles pause and
 * mute, and switches between the shield and purchase menus.
 */
using System;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;

public class IconBar : MovieClip {

	private static IconBar instance;
	
	public MovieClip soundBtn;
	public MovieClip pauseBtn;
	public MovieClip gameCenterBtn;
	public MovieClip shieldBtn;
	public MovieClip shoppingBtn;

	private bool canMakePayments = false;

	public IconBar(string loc) : base(loc)
	{
		instance = this;

		Init();
	}

	public static IconBar Instance {
		get {
			return instance;
		}
		set {
			instance = value;
		}
	}

	/// <summary>
	/// The setter also shows or hides the shop button, but only once the button has been looked up.
	/// </summary>
	public bool CanMakePayments {
		get {
			return canMakePayments;
		}
		set {
			canMakePayments = value;
			if(shoppingBtn != null) {
				shoppingBtn.visible = value;
			}
		}
	}

	public void Init()
	{
		// This runs before shoppingBtn is fetched, so only the flag is set here; the MENU and
		// GAMEOVER cases apply it to the button later.
		if(Application.isEditor)
			CanMakePayments = true;

		// The handler reads the button fields when a state change fires, so it depends on the
		// lookups below having run first.
		GameStateManager.Instance.OnGameStateChangeEvent += delegate (GameStates gameState, GameStates lastGameState) {
			switch(gameState)
			{
				case GameStates.MENU:
				case GameStates.GAMEOVER:
					gameCenterBtn.visible = true;
					pauseBtn.visible = false;
					shieldBtn.visible = true;
					shoppingBtn.visible = CanMakePayments;
					break;
				case GameStates.PLAYING:
					gameCenterBtn.visible = false;
					pauseBtn.visible = true;
					shieldBtn.visible = false;
					shoppingBtn.visible = false;
					break;
				// Only the pause button changes for the revive states; the other buttons keep
				// whatever the previous state left.
				case GameStates.SHOW_REVIVE_MENU:
					pauseBtn.visible = false;
					break;
				case GameStates.REVIVE:
					pauseBtn.visible = true;
					break;
			}
		};


		soundBtn = getChildByName<MovieClip>("soundBtn");
		pauseBtn = getChildByName<MovieClip>("pauseBtn");
		gameCenterBtn = getChildByName<MovieClip>("gameCenterBtn");
		shoppingBtn = getChildByName<MovieClip>("shoppingBtn");
		shieldBtn = getChildByName<MovieClip>("shieldBtn");

		shieldBtn.getChildByName<MovieClip>("message").visible = false;

		
		pauseBtn.visible = false;

		soundBtn.gotoAndStop(1);
		
		soundBtn.addEventListener(MouseEvent.MOUSE_UP, HandleSoundClick);
		pauseBtn.addEventListener(MouseEvent.MOUSE_UP, HandlePauseClick);
		gameCenterBtn.addEventListener(MouseEvent.MOUSE_UP, HandleGCClick);
		shieldBtn.addEventListener(MouseEvent.MOUSE_UP, HandleShieldClick);
		shoppingBtn.addEventListener(MouseEvent.MOUSE_UP, HandleCartClick);



		if(PlayerPrefs.HasKey("soundMuted"))
		{
			// The stored value is inverted: 0 means muted and 1 means sound on, matching what
			// HandleSoundClick writes.
			SoundEngine.IsMuted = (PlayerPrefs.GetInt("soundMuted") == 0) ? true : false;
			if(SoundEngine.IsMuted)
				soundBtn.gotoAndStop(2);
		}
		
		
	}
	
	private void HandlePauseClick(CEvent e)
	{
		// Clicks are ignored while the button is hidden, so pause can only be toggled in states
		// that show it.
		if(pauseBtn.visible == false)
			return;

		Debug.Log("PUASE BUTTON CLICKED");

		SoundEngine.Instance.PlaySound(Sounds.UI);

		GameEngine.Instance.IsPaused = !GameEngine.Instance.IsPaused;

	}
	
	private void HandleSoundClick(CEvent e)
	{
		SoundEngine.IsMuted = !SoundEngine.IsMuted;
		PlayerPrefs.SetInt("soundMuted", (SoundEngine.IsMuted ? 0 : 1));
		if(SoundEngine.IsMuted)
		{
			soundBtn.gotoAndStop(2);
		}
		else
		{
			soundBtn.gotoAndStop(1);
		}
	}

	private void HandleGCClick(CEvent e)
	{
		Debug.Log("SHOW GC");

		Debug.Log("is signed in? "+PlayGameServices.isSignedIn());

		PlayGameServices.showLeaderboard(LeaderboardManager.HIGH_SCORE, GPGLeaderboardTimeScope.AllTime);
	}	
	private void HandleShieldClick(CEvent e)
	{
		Debug.Log("SHOW ACHIEVEMENTS");

		SoundEngine.Instance.PlaySound(Sounds.UI);

		// The purchase menu is closed before the shield menu is toggled, so these buttons never
		// leave both open; HandleCartClick does the reverse.
		PurchaseMenu.Instance.IsEnabled = false;

		ShieldMenu.Instance.IsEnabled = !ShieldMenu.Instance.IsEnabled;
	}
	private void HandleCartClick(CEvent e)
	{
		Debug.Log("SHOW CART");
		SoundEngine.Instance.PlaySound(Sounds.UI);

		ShieldMenu.Instance.IsEnabled = false;

		PurchaseMenu.Instance.IsEnabled = !PurchaseMenu.Instance.IsEnabled;
	}	

}
