/*
 * Keeps the local best score in PlayerPrefs and a rolling window of the last five scores, used for
 * pacing features such as heart timing. In Start it wires Google Play Games plugin events and
 * authenticates. A successful score submit asks for leaderboard data, and loaded scores are turned
 * into PlayerScore entries for LeaderBoardPanel, but only while the state is INIT.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderboardManager : MonoBehaviour
{
	private static LeaderboardManager instance;

	private static GameObject container;

	private int lastHighScore;

	public static string HIGH_SCORE = "YOUR_LEADERBOARD_ID";


	private List<int> scoresList;

	private bool hasTriedToGetRawDataOneTime;

	public static LeaderboardManager Instance
	{
        get
		{
            return instance;
        } 
    }

	/// <summary>
	/// Every assignment also writes PlayerPrefs and updates the shield achievement index, so
	/// setting it has side effects beyond the field.
	/// </summary>
	public int LastHighScore {
		get {
			return lastHighScore;
		}
		set {
			lastHighScore = value;
			PlayerPrefs.SetInt("LastHighScore", value);
			ShieldMenu.Instance.UpdateAcheivementIndex(value);

		}
	}



	// Use this for initialization
	public void Awake () {
	
		instance = this;

		// GetInt returns 0 when no score has been saved.
		lastHighScore = PlayerPrefs.GetInt("LastHighScore");

	}

	public void Start()
	{
		if(Application.isEditor)
		{
			// This writes the preference after Awake has already read it, so it only affects the
			// HasKey check below and later launches.
			PlayerPrefs.SetInt("LastHighScore", 700);

		}


		if(PlayerPrefs.HasKey("LastHighScore"))
		{
			Debug.Log("FOUND SAVED HIGH SCORE: "+lastHighScore);
			ShieldMenu.Instance.UpdateAcheivementIndex(lastHighScore);
			ShieldMenu.Instance.UpdateImageList();
			RampMenu.Instance.UpdateImageList();
		}

		
		scoresList = new List<int>();
		
		
		
		PlayGameServices.enableDebugLog(true);
		
		GPGManager.authenticationFailedEvent += (string message) => {
			Debug.Log("AUTHENTICATION FOR GC FAILED: "+message);
			LeaderBoardPanel.Instance.target.visible = false;
			
		};
		
		//leaderboard raw data loading
		GPGManager.loadScoresFailedEvent += (string leaderboardId, string message) => {
			Debug.Log("LOADING SCORES FAILED: "+message);
			LeaderBoardPanel.Instance.target.visible = false;
		};
		
		
		GPGManager.loadScoresSucceededEvent += (List<GPGScore> scores) => {
			
			// Results that arrive outside INIT are dropped, so the panel is only filled on the
			// start screen.
			if(GameStateManager.Instance.GameState != GameStates.INIT)
				return;

			Debug.Log("SCORES LOADED SUCCESSFULLY: "+scores.Count);

			List<PlayerScore> playerScores = new List<PlayerScore>();
			
			foreach(GPGScore gpgs in scores)
			{
				playerScores.Add(new PlayerScore((int)gpgs.value, gpgs.playerId, gpgs.displayName));
			}

			LeaderBoardPanel.Instance.LoadScores(playerScores);

			
		};
		
		// submit score
		GPGManager.submitScoreFailedEvent += ( leaderboardId, message ) => {
			Debug.Log("SUBMITTING SCORE FAILED ("+leaderboardId+"): "+message);
		};
		
		GPGManager.submitScoreSucceededEvent += ( leaderboardId, scoreReport ) => {
			Debug.Log("SCORE SUCCESSFULLY POSTED: "+leaderboardId);


			GetRawLeaderboardData();

			
			Prime31.Utils.logObject( scoreReport );
		};
		
		//Authentication
		GPGManager.authenticationSucceededEvent += (string userID) => {

			PlayGameServices.getLocalPlayerInfo();

		};
		
		
		GPGManager.reloadDataForKeySucceededEvent += ( key ) => {
			Debug.Log("************* RELOAD DATA FOR KEY SUCCEEDED EVENT: "+key);
			if(key == "GPGModelAllLeaderboardMetadataKey"){
				LoadFriends();
			}
		};
		
		
		PlayGameServices.authenticate();

	}
	/// <summary>
	/// Keeps at most the five newest scores by dropping the oldest.
	/// </summary>
	private void AddScoreToAvg(int score)
	{
		scoresList.Add(score);

		if(scoresList.Count > 5)
		{
			scoresList.RemoveAt(0);
		}
	}

	/// <summary>
	/// Returns 50 until five scores exist, then their floored mean; for example, 40, 60, 80, 100
	/// and 120 give 80.
	/// </summary>
	public int Avg
	{
		get{

			if(scoresList.Count < 5)
			{
				return 50;
			}

			int total = 0;

			foreach(int i in scoresList)
			{
				total += i;
			}

			return Mathf.FloorToInt(total / 5f);
		}

	}

	

	/// <summary>
	/// Every score enters the average. It returns true only when the score is strictly higher than
	/// the best, so a tie returns false and nothing is saved.
	/// </summary>
	public bool SetNewHighScore(int score)
	{
		AddScoreToAvg(score);

		if(LastHighScore < score)
		{
			LastHighScore = score;
			return true;
		}
		return false;
	}


	
	public void ShowGameCenterUILeaderboard()
	{
		PlayGameServices.showLeaderboard(HIGH_SCORE,GPGLeaderboardTimeScope.AllTime);
	}


	public void GetRawLeaderboardData()
	{
		// Requests are made only in INIT or GAMEOVER.
		if(GameStateManager.Instance.GameState != GameStates.INIT && GameStateManager.Instance.GameState != GameStates.GAMEOVER)
			return;

		

		PlayGameServices.loadScoresForLeaderboard( HIGH_SCORE, GPGLeaderboardTimeScope.AllTime, true, false);

	}
	
	private void LoadFriends()
	{
		PlayGameServices.loadScoresForLeaderboard( HIGH_SCORE, GPGLeaderboardTimeScope.AllTime, true, false );

	}
	



	public void ReportHighScore(int score)
	{
		Debug.Log("REPORT NEW HIGH SCORE: "+score);
		
		PlayGameServices.submitScore( HIGH_SCORE, score );

	}


}
