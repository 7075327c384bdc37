// Stand-in for Prime31's Google Play Games plugin (a sign-in and leaderboard service, not rebuilt):
// one local player signs in, and each leaderboard keeps each player's best score in memory.
// Its events are raised during the call.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPGLeaderboardTimeScope
{
	AllTime
}

public class GPGPlayerInfo
{
	public string playerId;
	public string name;

	public GPGPlayerInfo(string playerId, string name)
	{
		this.playerId = playerId;
		this.name = name;
	}
}

public class GPGScore
{
	public long value;
	public string playerId;
	public string displayName;
}

// What submitScoreSucceededEvent hands over (LeaderboardManager only prints it).
public class GPGScoreReport
{
	public string leaderboardId;
	public string playerId;
	public long value;
	public long best;

	public override string ToString()
	{
		return "GPGScoreReport: leaderboard " + leaderboardId + ", player " + playerId + ", value " + value + ", best " + best;
	}
}

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action<string> reloadDataForKeySucceededEvent;
	public static event Action<List<GPGScore>> loadScoresSucceededEvent;
	public static event Action<string, string> loadScoresFailedEvent;
	public static event Action<string, GPGScoreReport> submitScoreSucceededEvent;
	public static event Action<string, string> submitScoreFailedEvent;

	static GPGManager()
	{
		Engine.Unloading += () => {
			authenticationSucceededEvent = null;
			authenticationFailedEvent = null;
			reloadDataForKeySucceededEvent = null;
			loadScoresSucceededEvent = null;
			loadScoresFailedEvent = null;
			submitScoreSucceededEvent = null;
			submitScoreFailedEvent = null;
		};
	}

	internal static void RaiseAuthenticationSucceeded(string playerId) { if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId); }
	internal static void RaiseReloadDataForKeySucceeded(string key) { if (reloadDataForKeySucceededEvent != null) reloadDataForKeySucceededEvent(key); }
	internal static void RaiseLoadScoresSucceeded(List<GPGScore> scores) { if (loadScoresSucceededEvent != null) loadScoresSucceededEvent(scores); }
	internal static void RaiseSubmitScoreSucceeded(string id, GPGScoreReport report) { if (submitScoreSucceededEvent != null) submitScoreSucceededEvent(id, report); }
}

public static class PlayGameServices
{
	const string LocalPlayerId = "local_player";
	const string LocalPlayerName = "Player";

	static bool signedIn;
	static bool debugLog;
	// leaderboard id -> player id -> best score
	static Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();

	static PlayGameServices()
	{
		Engine.Unloading += () => {
			signedIn = false;
			debugLog = false;
			boards.Clear();
		};
	}

	static void Log(string message)
	{
		if (debugLog)
			Debug.Log("PlayGameServices: " + message);
	}

	public static void enableDebugLog(bool enable)
	{
		debugLog = enable;
	}

	public static void authenticate()
	{
		signedIn = true;
		Log("signed in as " + LocalPlayerId);
		GPGManager.RaiseAuthenticationSucceeded(LocalPlayerId);
		GPGManager.RaiseReloadDataForKeySucceeded("GPGModelAllLeaderboardMetadataKey");
	}

	public static bool isSignedIn()
	{
		return signedIn;
	}

	// Signed out, the info has empty fields.
	public static GPGPlayerInfo getLocalPlayerInfo()
	{
		if (!signedIn)
			return new GPGPlayerInfo("", "");
		return new GPGPlayerInfo(LocalPlayerId, LocalPlayerName);
	}

	/// <summary>
	/// Scores go only to this process's memory and are cleared on Engine unload, whereas the Google
	/// Play Games service keeps them on its servers.
	/// </summary>
	public static void submitScore(string leaderboardId, long score)
	{
		Dictionary<string, long> board;
		if (!boards.TryGetValue(leaderboardId, out board))
			boards[leaderboardId] = board = new Dictionary<string, long>();
		long best;
		if (!board.TryGetValue(LocalPlayerId, out best) || score > best)
			board[LocalPlayerId] = best = score;
		Log("submitted " + score + " to " + leaderboardId + ", best " + best);

		GPGScoreReport report = new GPGScoreReport();
		report.leaderboardId = leaderboardId;
		report.playerId = LocalPlayerId;
		report.value = score;
		report.best = best;
		GPGManager.RaiseSubmitScoreSucceeded(leaderboardId, report);
	}

	// Every player's best on that board, best first (the scope and filters change nothing with one player).
	public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
	{
		List<GPGScore> scores = new List<GPGScore>();
		Dictionary<string, long> board;
		if (boards.TryGetValue(leaderboardId, out board))
		{
			foreach (KeyValuePair<string, long> entry in board)
			{
				GPGScore s = new GPGScore();
				s.value = entry.Value;
				s.playerId = entry.Key;
				s.displayName = entry.Key == LocalPlayerId ? LocalPlayerName : entry.Key;
				scores.Add(s);
			}
		}
		scores.Sort((a, b) => b.value.CompareTo(a.value));
		Log("loaded " + scores.Count + " scores from " + leaderboardId);
		GPGManager.RaiseLoadScoresSucceeded(scores);
	}

	/// <summary>
	/// Only prints a line and opens no screen, whereas the plugin shows Google Play's leaderboard
	/// view.
	/// </summary>
	public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
	{
		Debug.Log("PlayGameServices: would open leaderboard " + leaderboardId + " (" + timeScope + ")");
	}
}
