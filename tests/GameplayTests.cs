/*
 * Drives the game through the host's commands (clicks on HUD clips by name, taps, tilt, waits in
 * seconds) and checks the state, HUD text, saved prefs and sounds that result, one behaviour per
 * test. Every test starts from a fresh, empty prefs file. A second Start within one test reuses
 * that same file, so it behaves like the app restarting on the same device. Screen text is matched
 * against the host's screen dump, where the clip lines are indented two spaces per level of depth.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test for each thing the game does, driven as the host drives the game.</summary>
public class GameplayTests : GameTest
{
	[Fact]
	public void StartsInTheMenuWithThePlayButtonAndThreeHeartsGivenOnce()
	{
		Start();
		string screen = Screen;
		Assert.Contains("state MENU", screen);
		Assert.Contains("label \"PLAY!\"", screen);
		Assert.Contains("heartCount \"3\"", screen);
		Assert.Contains("hsLabel \"HIGH: 0\"", screen);
		// This is a restart on the same prefs, and the hearts stay at 3 rather than growing to 6,
		// so the free hearts are given only once.
		Start();
		Assert.Equal(3, Hearts);
	}

	[Fact]
	public void PlayCreatesTheSavedBallAndAfterTheSlowStartHolesComeAndScore()
	{
		// No NoSlowStart is used here, so the run begins with the slow start.
		Start(() => PlayerPrefs.SetString("ballToPlay", "LIMEY"));
		Play();
		Assert.Equal(BallColors.LIMEY, Ball().ballColor);
		Assert.Equal(GameEngine.Instance.launchPoint.transform.position, Ball().transform.position);
		// Holes are still absent at 4.8 seconds but appear within the next half second.
		Do("wait 4.8");
		Assert.Empty(All<Hole>());
		WaitFor(() => All<Hole>().Length > 0, 0.5f);
		WaitFor(() => ScoreManager.Instance.Score == 1, 2);
		Assert.Contains("label \"1\"", Screen);
	}

	[Fact]
	public void TiltSteersTheBallFromTheTiltTheRunStartedAt()
	{
		Start(NoSlowStart);
		// This tilt is set before Play, so the run takes it as the level it steers from and the
		// ball stays straight at first.
		Do("tilt 0 -0.6 -0.8");
		Play();
		Rigidbody body = Ball().GetComponent<Rigidbody>();
		Do("wait 0.5");
		Assert.Equal(0, body.velocity.x, 3);
		// Only the x component changes, by 0.5, and that alone should push the ball's sideways
		// speed past 3.
		Do("tilt 0.5 -0.6 -0.8");
		Do("wait 0.5");
		Assert.True(body.velocity.x > 3);
	}

	[Fact]
	public void ATapJumpsOnlyAfterHalfASecondOnTheGroundAndBelowTheIconBar()
	{
		Start(NoSlowStart);
		Play();
		Ball ball = Ball();
		// This tap comes right after Play, before the ball has been on the ground for half a
		// second, so it must not jump.
		Do("tap 568 320");
		Do("wait 0.5");
		// The tap y is counted from the bottom, as TapButton's Screen.height minus y conversion
		// shows, so 600 lies high on the screen; the test name calls that area the icon bar, and a
		// tap there must not jump.
		Do("tap 568 600");
		Assert.Equal(0, ball.jumpCount);
		Do("tap 568 320");
		Assert.True(ball.isJumping);
		Assert.True(Audio(Sounds.JUMP).isPlaying);
		Assert.Equal(0.5f, Audio(Sounds.JUMP).volume);
		// A tap while already in the air leaves jumpCount at 1.
		Do("tap 568 320");
		Assert.Equal(1, ball.jumpCount);
		// After the host's land command, the next tap counts at once as a second jump.
		Do("land");
		Do("tap 568 320");
		Assert.Equal(2, ball.jumpCount);
	}

	[Fact]
	public void EachDodgedHoleScoresWithTheScoreSound()
	{
		Start(NoSlowStart);
		Play();
		WaitFor(() => ScoreManager.Instance.Score == 1, 2);
		Assert.True(Audio(Sounds.SCORE).isPlaying);
		Assert.Equal(0.15f, Audio(Sounds.SCORE).volume);
		// At a low frame rate several physics steps run in one frame: a hole still scores once.
		Time.timeScale = 3;
		// Destroyed holes compare equal to null, and the set holds each hole only once, so the
		// score grows by exactly one per hole gone. For example, 5 holes gone over the 10 seconds
		// means a score of 6.
		Assert.Equal(1 + HolesOver(10).Count(h => h == null), ScoreManager.Instance.Score);
	}

	[Fact]
	public void TheBallLeavesATrailInItsColourThatFallsBehind()
	{
		Start(() => PlayerPrefs.SetString("ballToPlay", "CHERRY"));
		Play();
		Do("wait 0.2");
		Trail[] trails = All<Trail>();
		Assert.NotEmpty(trails);
		// Every trail's material follows the saved CHERRY ball.
		Assert.All(trails, t => Assert.Equal("CherryTrail", t.renderer.material.name));
	}

	[Fact]
	public void WithHeartsDeathOffersARevivePricedOneMoreHeartEachTime()
	{
		Start(NoSlowStart);
		Play();
		// The hole command kills the ball. With the 3 free hearts in hand, this leads to the
		// revive offer instead of game over.
		Do("hole");
		Assert.Equal(GameStates.SHOW_REVIVE_MENU, State);
		Assert.Contains("message \"Use 1 revive heart and keep playing?\"", Screen);
		Assert.True(Audio(Sounds.DEATH).isPlaying);
		Do("click yesBtn");
		Do("wait 0.1");
		Assert.Equal(GameStates.PLAYING, State);
		// The first revive costs 1 heart, leaving 3 − 1 = 2.
		Assert.Equal(2, Hearts);
		Assert.Contains("heartCount \"2\"", Screen);
		// One hole loop after a quick revive: about 13 holes a minute, not twice that.
		Assert.InRange(HolesOver(60).Count, 10, 18);
		Do("hole");
		Assert.Contains("message \"Use 2 revive hearts and keep playing?\"", Screen);
		Do("click yesBtn");
		// The second revive costs 2 hearts, leaving 2 − 2 = 0.
		Assert.Equal(0, Hearts);
	}

	[Fact]
	public void WithoutHeartsDeathEndsTheGameAndANewHighScoreIsShownAndReported()
	{
		Start(NoHearts);
		Play();
		// The score is set directly, so the high score check sees 12 without any holes having been
		// dodged.
		ScoreManager.Instance.Score = 12;
		Do("hole");
		Assert.Equal(GameStates.GAMEOVER, State);
		Do("wait 0.6");
		Assert.Contains("hsLabel \"HIGH: 12\"", Screen);
		Assert.Contains("label \" AGAIN?\"", Screen);
		List<GPGScore> board = null;
		// The Single call on the next line only passes if the load raised this event before
		// returning.
		GPGManager.loadScoresSucceededEvent += scores => board = scores;
		PlayGameServices.loadScoresForLeaderboard(LeaderboardManager.HIGH_SCORE, GPGLeaderboardTimeScope.AllTime, true, false);
		Assert.Equal(12, board.Single().value);
	}

	[Fact]
	public void ReviveNoOrTenSecondsWithoutAnAnswerEndTheGame()
	{
		Start(NoSlowStart);
		Play();
		Do("hole");
		Do("click noBtn");
		Assert.Equal(GameStates.GAMEOVER, State);
		// Answering no spends nothing, so all 3 hearts remain.
		Assert.Equal(3, Hearts);
		Do("wait 1");
		Play();
		Do("hole");
		// At 9.9 seconds the offer is still open, and by 10.1 seconds it has closed on its own.
		Do("wait 9.9");
		Assert.Equal(GameStates.SHOW_REVIVE_MENU, State);
		Do("wait 0.2");
		Assert.Equal(GameStates.GAMEOVER, State);
		Assert.True(Audio(Sounds.ALARM).isPlaying);
	}

	[Fact]
	public void DodgingAsManyHolesAsTheSavedGoalEarnsAHeartThenANewGoalCounts()
	{
		Start();
		// The goal is read from storage rather than fixed, so the test holds whatever goal the
		// game saved.
		int goal = PlayerPrefs.GetInt("totalToGetHeart");
		for (int i = 1; i < goal; i++) HeartBar.Instance.AddHole();
		Assert.False(HeartManager.Instance.canPlayHeartInGame);
		HeartBar.Instance.AddHole();
		Assert.True(HeartManager.Instance.canPlayHeartInGame);
		// Earning a heart writes a new goal. The flag is cleared first, so that only reaching that
		// new goal can set it again.
		int next = PlayerPrefs.GetInt("totalToGetHeart");
		HeartManager.Instance.canPlayHeartInGame = false;
		for (int i = 1; i < next; i++) HeartBar.Instance.AddHole();
		Assert.False(HeartManager.Instance.canPlayHeartInGame);
		HeartBar.Instance.AddHole();
		Assert.True(HeartManager.Instance.canPlayHeartInGame);
	}

	[Fact]
	public void AnEarnedHeartShowsTenHolesLaterAndTouchingItAddsAHeartWithItsAnimation()
	{
		Start(NoSlowStart);
		Play();
		// The 9 holes made next do not show the heart; the tenth does.
		HeartManager.Instance.SetInGameFlag();
		for (int i = 0; i < 9; i++) HoleManager.Instance.CreateSingleHole(false);
		Assert.DoesNotContain(All<Heart>(), h => h.renderer.enabled);
		HoleManager.Instance.CreateSingleHole(false);
		Do("heart");
		// The host's heart command touches it, and 3 free hearts plus 1 gives 4.
		Assert.Equal(4, Hearts);
		Assert.Contains("heartAnimation alpha=1", Screen);
		Assert.True(Audio(Sounds.MAGIC).isPlaying);
		Do("wait 2");
		Assert.DoesNotContain("heartAnimation", Screen);
		// Once taken, the heart is gone, and the command reports that there is none.
		Assert.Equal("no heart\n", Do("heart"));
	}

	[Fact]
	public void PauseStopsHolesAndScoreUntilThePlayButtonResumes()
	{
		Start(NoSlowStart);
		Play();
		Do("wait 0.3");
		Do("click pauseBtn");
		Assert.Equal(GameStates.PAUSED, State);
		Assert.Contains("label \"PAUSED\"", Screen);
		// Pausing after 0.3 seconds without a slow start catches exactly one hole in play, so its
		// z can show whether it moves.
		Hole hole = All<Hole>().Single();
		float z = hole.transform.position.z;
		Do("wait 8");
		Assert.Equal(z, hole.transform.position.z);
		Assert.Equal(0, ScoreManager.Instance.Score);
		// PlayBtn resumes the paused run rather than starting a new one, so the frozen hole goes
		// on to score within a second.
		Do("click PlayBtn");
		Assert.Equal(GameStates.PLAYING, State);
		WaitFor(() => ScoreManager.Instance.Score == 1, 1);
		WaitFor(() => All<Hole>().Length > 0, 7);
	}

	[Fact]
	public void TheSoundButtonMutesAndUnmutesAndIsRememberedAtTheNextStart()
	{
		Start();
		Do("wait 0.1");
		Assert.True(Audio(Sounds.MUSIC).isPlaying);
		Assert.True(Audio(Sounds.MUSIC).loop);
		Do("click soundBtn");
		Assert.False(Audio(Sounds.MUSIC).isPlaying);
		SoundEngine.Instance.PlaySound(Sounds.UI);
		Assert.False(Audio(Sounds.UI).isPlaying);
		// Start resets SoundEngine.IsMuted to false, so the muted state seen after this restart
		// can only come from storage.
		Start();
		Do("wait 0.1");
		// Frame 2 of soundBtn is the muted look, and frame 1 is the unmuted one.
		Assert.Contains("soundBtn alpha=1 frame=2", Screen);
		Assert.False(Audio(Sounds.MUSIC).isPlaying);
		Do("click soundBtn");
		Do("wait 0.1");
		Assert.Contains("soundBtn alpha=1 frame=1", Screen);
		Assert.True(Audio(Sounds.MUSIC).isPlaying);
	}

	[Fact]
	public void TheBallMenuSavesAnUnlockedBallAndRampAndRefusesALockedBall()
	{
		Start(() => PlayerPrefs.SetInt("LastHighScore", 60));
		// The ball menu is still closed, so this tap must not move its swipe control.
		Do("tap 856 320");
		Assert.Equal(0, ShieldMenu.Instance.swipeCtrl.currentValue.x);
		Do("click shieldBtn");
		Do("wait 0.1");
		Do("tap 856 320");
		Do("tap 856 320");
		Do("tap 856 192");
		// A best score of 60 leaves LIMEY unlocked after these taps in the open menu.
		Assert.Contains("texture LIMEYUnlocked", Screen);
		TapButton("okBtn");
		Assert.Equal("LIMEY", PlayerPrefs.GetString("ballToPlay"));
		Assert.Equal("GREENY", PlayerPrefs.GetString("rampToPlay"));
		// Confirming applies the chosen ramp to the scene at once, not only to prefs.
		Assert.Equal("Green", GameObject.Find("HalfPipe_0").renderer.material.name);
		Assert.False(ShieldMenu.Instance.IsEnabled);
		Do("click shieldBtn");
		Do("wait 0.1");
		Do("tap 856 320");
		Assert.Contains("texture CRUSHLocked", Screen);
		// CRUSH is locked, so OK sounds the alarm and the saved ball stays LIMEY.
		TapButton("okBtn");
		Assert.True(Audio(Sounds.ALARM).isPlaying);
		Assert.Equal("LIMEY", PlayerPrefs.GetString("ballToPlay"));
		Start();
		Assert.Equal(BallColors.LIMEY, GameEngine.Instance.ballToPlay);
	}

	[Fact]
	public void AHighScorePastAThresholdShowsTheShieldBadgeUntilTheMenuOpens()
	{
		Start(NoHearts);
		Play();
		ScoreManager.Instance.Score = 30;
		Do("hole");
		// Four spaces mean depth 2. That picks the badge's message clip and not the dialog's
		// message at depth 1.
		Assert.Contains("    message alpha=1", Screen);
		Do("click shieldBtn");
		Assert.DoesNotContain("    message alpha=1", Screen);
	}

	[Fact]
	public void TheStoreFailsUnpaidAndDeliversAPurchaseATestMarkedPaid()
	{
		Start(NoHearts);
		Play();
		Do("hole");
		Assert.Contains("shoppingBtn", Screen);
		Do("click shoppingBtn");
		Do("wait 0.1");
		// Nothing is marked paid yet, so the purchase fails and REMOVE_ADS is not recorded.
		TapButton("buyBtn");
		Do("wait 0.1");
		Assert.Contains("title \"Purchase Failed\"", Screen);
		Assert.Contains("not paid", Screen);
		Assert.False(PlayerPrefs.HasKey("product_" + PurchaseMenu.REMOVE_ADS));
		GoogleIAB.markPaid("5hearts");
		Do("click shoppingBtn");
		Do("wait 0.1");
		// Two taps move the store on before buying the item just marked paid. NoHearts leaves 0
		// hearts, so the result is exactly 5.
		Do("tap 880 320");
		Do("tap 880 320");
		TapButton("buyBtn");
		Do("wait 0.1");
		Assert.Equal(5, Hearts);
		Assert.Contains("title \"Purchase Successful!\"", Screen);
	}

	[Fact]
	public void TheConfirmDialogsOkButtonHidesIt()
	{
		Start();
		Dialog.Instance.SetMessageAndShow("Title", "Text", Dialog.DialogTypes.CONFIRM);
		Assert.Contains("message \"Text\"", Screen);
		Do("click button");
		Assert.DoesNotContain("message \"Text\"", Screen);
		// A LOADING dialog shows no clickable button, and the host answers with this message.
		Dialog.Instance.SetMessageAndShow("Title", "Loading", Dialog.DialogTypes.LOADING);
		Assert.Equal("no visible clip button\n", Do("click button"));
	}

	[Fact]
	public void TheNextRunShowsTheLeaderboardWithTheLocalBest()
	{
		Start(NoHearts);
		Play();
		ScoreManager.Instance.Score = 12;
		Do("hole");
		Do("wait 0.6");
		// The game-over screen does not show the board; it appears once the next run starts, with
		// the local best marked by "<".
		Assert.DoesNotContain("row_0", Screen);
		Play();
		Assert.Contains("row_0 \"Player : 12 <\"", Screen);
	}

	[Fact]
	public void EveryFifthGameAsksForARatingAndEachButtonAnswersIt()
	{
		// A play count of 4 makes this the fifth game, the one that asks for a rating in place of
		// AGAIN.
		Start(() => { NoHearts(); PlayerPrefs.SetInt("playCount", 4); });
		Play();
		Do("hole");
		Do("wait 0.6");
		Assert.Contains("rateBtn", Screen);
		Assert.DoesNotContain("AGAIN", Screen);
		Do("click laterBtn");
		Do("wait 0.6");
		Assert.Contains("label \" AGAIN?\"", Screen);
		RateMePanel.Instance.Show();
		Do("click noThanksBtn");
		Assert.Null(RateMePanel.Instance);
		// The never-again flag is cleared and the count set back to 4, so the second start asks
		// again and the rate button can be tried.
		Start(() => { PlayerPrefs.DeleteKey("DoNotEverShowAgain"); PlayerPrefs.SetInt("playCount", 4); });
		Play();
		Do("hole");
		Do("wait 0.6");
		// The rate button only prints the store link that it opens, so the test reads that link
		// from the output.
		Assert.Contains("OpenURL market://details?id=", Output(() => Do("click rateBtn")));
		Assert.True(PlayerPrefs.HasKey("DoNotEverShowAgain"));
		Assert.Null(RateMePanel.Instance);
		Do("wait 1");
		Assert.Contains("label \" AGAIN?\"", Screen);
		Play();
	}

	[Fact]
	public void AfterFocusReturnsTheHudIsLaidOutAgainATenthOfASecondLater()
	{
		Start();
		// 568 is half of the 1136 restored below, so the new scale should become 568 / 1136 = 0.5.
		UnityEngine.Screen.width = 568;
		try
		{
			Do("focus");
			Do("wait 0.05");
			// Just after focus returns, the scale is still 1 while a 0.1 second timer object waits
			// to lay the HUD out again.
			Assert.Equal(1, MainUniSWFContainer.Instance.newScale);
			Assert.NotNull(GameObject.Find("TimerObject: 0.1 seconds"));
			Do("wait 0.1");
			Assert.Equal(0.5f, MainUniSWFContainer.Instance.newScale);
			Assert.Null(GameObject.Find("TimerObject: 0.1 seconds"));
		}
		finally
		{
			// The screen is static and shared, so later tests need the width set back.
			UnityEngine.Screen.width = 1136;
		}
	}
}
