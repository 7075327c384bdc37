/*
 * Checks the rules under play by calling the game's managers and menus directly: unlocks by best
 * score or purchase, the score average and high score, hearts in storage, store id mapping,
 * restored purchases, leaderboard rows and the rating prompt across versions. Each test starts the
 * scene from its own fresh prefs file, and a second Start in a test reuses that file.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that play rests on.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void TheBestScoreUnlocksBallsAndRampsUpToTheLastThresholdReached()
	{
		Start();
		ShieldMenu.Instance.UpdateAcheivementIndex(124);
		// A best of 124 gives index 3, and the ball and ramp menus always agree on it.
		Assert.Equal(3, ShieldMenu.Instance.AcheivementIndex);
		Assert.Equal(3, RampMenu.Instance.AcheivementIndex);
		ShieldMenu.Instance.UpdateAcheivementIndex(600);
		Assert.Equal(13, ShieldMenu.Instance.AcheivementIndex);
		Assert.Equal(13, RampMenu.Instance.AcheivementIndex);
		// Index 13 is the last one a score reaches here, so 14 (PINK) comes only by other means.
		Assert.Equal(BallColors.GOLD, ShieldMenu.Instance.GetBallColor(13));
		Assert.Equal(BallColors.PINK, ShieldMenu.Instance.GetBallColor(14));
		Assert.Equal(RampColors.PINK, RampMenu.Instance.GetRampColor(14));
	}

	[Fact]
	public void BuyingAllBallsAndRampsUnlocksEveryIconWhateverTheScore()
	{
		Start();
		Assert.Equal("GOLDLocked", ShieldMenu.Instance.img[13].name);
		PlayerPrefs.SetString("product_" + PurchaseMenu.ALL_BALLS_RAMPS, PurchaseMenu.ALL_BALLS_RAMPS);
		ShieldMenu.Instance.UpdateImageList();
		RampMenu.Instance.UpdateImageList();
		// Owning the all-balls-and-ramps product unlocks icon 13 even though the best score is 0.
		Assert.Equal("GOLDUnlocked", ShieldMenu.Instance.img[13].name);
		Assert.Equal("GOLDRampUnlocked", RampMenu.Instance.img[13].name);
	}

	[Fact]
	public void TheAverageNeedsFiveScoresAndOnlyAStrictlyHigherScoreIsANewHigh()
	{
		Start(() => PlayerPrefs.SetInt("LastHighScore", 40));
		LeaderboardManager scores = LeaderboardManager.Instance;
		// 40 equals the stored best, so it is not new. It still counts as one of the five scores.
		Assert.False(scores.SetNewHighScore(40));
		scores.SetNewHighScore(10);
		scores.SetNewHighScore(20);
		scores.SetNewHighScore(30);
		// Four scores, 40, 10, 20 and 30, would average 25, but Avg reads 50 until there are five.
		Assert.Equal(50, scores.Avg);
		Assert.True(scores.SetNewHighScore(51));
		// The five scores 40, 10, 20, 30 and 51 add up to 151, and 151 / 5 = 30.2 reads as 30.
		Assert.Equal(30, scores.Avg);
		scores.SetNewHighScore(0);
		// Only the last five count: 10, 20, 30, 51 and 0 make 111, and 111 / 5 = 22.2 reads as 22.
		Assert.Equal(22, scores.Avg);
		Assert.Equal(51, PlayerPrefs.GetInt("LastHighScore"));
	}

	[Fact]
	public void HeartsAreKeptInStorageAndSpendingNoneLeavesItUntouched()
	{
		Start(() => PlayerPrefs.SetInt("HasReceivedFree3Hearts", 1));
		// With the free hearts already received, none are given again.
		Assert.Equal(0, Hearts);
		HeartManager.Instance.UseHeart(1);
		// Using a heart with 0 in hand writes nothing to storage.
		Assert.False(PlayerPrefs.HasKey("ReviveHeartCount"));
		HeartManager.Instance.AddToHearts(5);
		HeartManager.Instance.UseHeart(2);
		Assert.Equal(3, Hearts);
	}

	[Fact]
	public void StoreIdsMapToTheMenusProductNames()
	{
		Start();
		PurchaseMenu menu = PurchaseMenu.Instance;
		Assert.Equal(PurchaseMenu.REMOVE_ADS, menu.GetAppleIDFromAndroid("remove_ads"));
		Assert.Equal(PurchaseMenu.ALL_BALLS_RAMPS, menu.GetAppleIDFromAndroid("all_balls_ramps"));
		Assert.Equal(PurchaseMenu.HEARTS_5, menu.GetAppleIDFromAndroid("5hearts"));
		Assert.Equal(PurchaseMenu.HEARTS_30, menu.GetAppleIDFromAndroid("30hearts"));
		Assert.Equal(PurchaseMenu.HEARTS_150, menu.GetAppleIDFromAndroid("150hearts"));
		Assert.Equal("other", menu.GetAppleIDFromAndroid("other"));
	}

	[Fact]
	public void OwnedPurchasesInTheInventoryAreRestoredAndRemovingAdsKeepsTheBannerAway()
	{
		Assert.Contains("createBanner", Output(() => Start()));
		Do("wait 0.1");
		GoogleIAB.markPaid("remove_ads");
		GoogleIAB.purchaseProduct("remove_ads");
		PurchaseMenu.Instance.GetAndroidProducts();
		Assert.Contains("destroyBanner", Output(() => Do("wait 0.1")));
		Assert.Contains("title \"Restore Finished!\"", Screen);
		Assert.True(PlayerPrefs.HasKey("product_" + PurchaseMenu.REMOVE_ADS));
		// The saved product stops the banner being created at the next start.
		Assert.DoesNotContain("createBanner", Output(() => Start()));
	}

	[Fact]
	public void LeaderboardRowsMarkTheLocalPlayerAndMakeRoomWhenItIsMissing()
	{
		Start(() => PlayerPrefs.SetInt("LastHighScore", 30));
		LeaderBoardPanel panel = LeaderBoardPanel.Instance;
		panel.LoadScores(new List<PlayerScore> { new PlayerScore(50, "ann", "Ann"), new PlayerScore(20, "local_player", "Player") });
		Assert.Equal("Ann : 50", panel.row_0.text);
		// The local row shows the stored best of 30, not the 20 the board holds, and is marked
		// with "<".
		Assert.Equal("Player : 30 <", panel.row_1.text);
		panel.LoadScores(Enumerable.Range(1, 6).Select(i => new PlayerScore(100 - i, "p" + i, "P" + i)).ToList());
		Assert.Equal("P4 : 96", panel.row_3.text);
		// Six other players fill rows 0 to 3, scoring 100 minus 1 through 4, and row 4 goes to the
		// local player in place of P5.
		Assert.Equal("Player : 30 <", panel.row_4.text);
		panel.LoadScores(new List<PlayerScore>());
		Assert.Equal("Player : 30 <", panel.row_0.text);
		// Even an empty board shows the panel, holding the local player alone.
		Assert.True(panel.target.visible);
	}

	[Fact]
	public void ANewerVersionAsksAgainThoseWhoSaidNeverButTheSameVersionDoesNot()
	{
		// The stored version 2.7 is older than the one running, so the never-again answer is
		// cleared and the panel shows.
		Start(() => { PlayerPrefs.SetFloat("StoredVersion", 2.7f); PlayerPrefs.SetInt("DoNotEverShowAgain", 1); });
		Do("wait 0.1");
		Assert.NotNull(RateMePanel.Instance);
		Assert.False(PlayerPrefs.HasKey("DoNotEverShowAgain"));
		Assert.Equal(2.8f, PlayerPrefs.GetFloat("StoredVersion"));
		// This restart reuses the prefs, where StoredVersion is now 2.8, so the same version keeps
		// the never-again answer.
		Start(() => PlayerPrefs.SetInt("DoNotEverShowAgain", 1));
		Do("wait 0.1");
		Assert.Null(RateMePanel.Instance);
	}
}
