/*
 * Shows up to five leaderboard rows as "alias : score", marking the local player with " <". It is
 * filled by LoadScores when scores arrive, and it fades in through Update once made visible.
 * Entering INIT hides it and sets alpha to 0, so each later showing fades in from zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using pumpkin.display;
using pumpkin.text;

public class LeaderBoardPanel : BaseMovieClipBehaviour
{
	private static LeaderBoardPanel instance;
	
	public TextField row_0, row_1, row_2, row_3, row_4;

	public static LeaderBoardPanel Instance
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

		target.visible = false;
		
		row_0 = target.getChildByName<TextField>("row_0");
		row_1 = target.getChildByName<TextField>("row_1");
		row_2 = target.getChildByName<TextField>("row_2");
		row_3 = target.getChildByName<TextField>("row_3");
		row_4 = target.getChildByName<TextField>("row_4");

		ClearRows();

		GameStateManager.Instance.OnGameStateChangeEvent += delegate (GameStates gameState, GameStates lastGameState) {
			switch(gameState)
			{
				case GameStates.INIT:
					target.visible = false;
					target.alpha = 0;
					break;
				case GameStates.MENU:
					break;
				case GameStates.GAMEOVER:
					break;
			}
		};
	}




	/// <summary>
	/// Changes the passed list, which may lose its last entry when the local row needs the fifth
	/// slot. Only the first five entries are drawn.
	/// </summary>
	public void LoadScores(List<PlayerScore> scores)
	{
		bool found = false;
		int high = 0;
		string separator = " : ";
		string meFlag = string.Empty;


		if(scores.Count > 0)
		{
			


			foreach(PlayerScore p in scores)
			{
				// The server score replaces the stored best only when it is at least as high; the
				// LastHighScore setter also saves it and updates the shield menu.
				if(p.playerId == PlayGameServices.getLocalPlayerInfo().playerId)
				{
					Debug.Log("CHECKING HIGH SCORE AGAINST LOCAL: "+p.score+", local: "+LeaderboardManager.Instance.LastHighScore);
					if(p.score >= LeaderboardManager.Instance.LastHighScore)
						LeaderboardManager.Instance.LastHighScore = p.score;
					high = LeaderboardManager.Instance.LastHighScore;
					found = true;
					break;
				}
			}
			
			Debug.Log("PLAYER FOUND IN RETURNED LIST? "+found);

			//remove the last (if local player not in the top 5 players)
			if(!found && scores.Count >= 5 && LeaderboardManager.Instance.LastHighScore > 0)
			{
				// The local player is absent from a full list, so the last entry is dropped to
				// leave room for their own row.
				scores.Remove(scores[scores.Count-1]);
			}

			int count = 0;
			string value = string.Empty;
			
			// Rows are filled by position; entries past the fifth match no case and are skipped.
			foreach(PlayerScore p in scores)
			{
				if(p.playerId == PlayGameServices.getLocalPlayerInfo().playerId)
				{
					// The local row shows the stored best formatted with separators, not the
					// server's formatted value, so a newer unsent score is shown.
					high = LeaderboardManager.Instance.LastHighScore;
					value = high.ToString("n0");
					meFlag = " <";
				}
				else
				{
					value = p.formattedValue;
					meFlag = string.Empty;
				}

				Debug.Log("--SCORE: "+p.alias+" = "+value+", playerId: "+p.playerId+", user playerId: "+PlayGameServices.getLocalPlayerInfo().playerId);
				
				switch(count)
				{
					case 0:
						row_0.text = p.alias+separator+value+meFlag;
						break;
					case 1:
						row_1.text = p.alias+separator+value+meFlag;
						break;
					case 2:
						row_2.text = p.alias+separator+value+meFlag;
						break;
					case 3:
						row_3.text = p.alias+separator+value+meFlag;
						break;
					case 4:
						row_4.text = p.alias+separator+value+meFlag;
						break;
				}
				
				count++;
				
			}
		}
		
		// The local score goes in the row after the server rows; for example, 0 scores uses row_0,
		// 3 uses row_3, and 4 or more use row_4.
		if(found == false && LeaderboardManager.Instance.LastHighScore > 0)
		{
			Debug.Log("PLAYER NOT FOUND, BUT HAS A HIGH SCORE: "+LeaderboardManager.Instance.LastHighScore);
			meFlag = " <";
			string alias = PlayGameServices.getLocalPlayerInfo().name;

			// The local score goes in the row after the server rows, at most the fifth.
			if(scores.Count < 4)
			{
				target.getChildByName<TextField>("row_" + scores.Count).text = alias+separator+LeaderboardManager.Instance.LastHighScore.ToString("n0")+meFlag;
			}
			else
				row_4.text = alias+separator+LeaderboardManager.Instance.LastHighScore.ToString("n0")+meFlag;

			target.visible = true;
		}
		else if(scores.Count > 0)
		{
			Debug.Log("PLAYER WAS FOUND AND THERE ARE SCORES");
			// With no scores and no stored best, the panel stays hidden.
			target.visible = true;
		}
		

	}



	public void Update()
	{
		if(target.visible == false)
			return;
		
		if(target.alpha < 1 && target.visible)
		{
			// At 0.01 per frame a fade from 0 takes about 100 frames.
			target.alpha += 0.01f;
		}
	}

	private void ClearRows()
	{
		row_0.text = string.Empty;
		row_1.text = string.Empty;
		row_2.text = string.Empty;
		row_3.text = string.Empty;
		row_4.text = string.Empty;
	}
}
