/*
 * Holds the score as a singleton. Every write through Score, including Reset and AddToScore,
 * raises OnScoreUpdatedEvent with the new value when a listener exists.
 */
using UnityEngine;
using pumpkin.text;
using pumpkin.display;

public delegate void OnScoreUpdated (int score);

/// <summary>
/// Score manager.
/// </summary>
public class ScoreManager : MonoBehaviour
{
	static ScoreManager instance = null;
	public static ScoreManager Instance
	{
		get {return instance;}
		set {instance = value;}
	}	
	
	//Dyn data
	int score;
	public int Score
	{
		get{return score;}
		set
		{
			score = value;
			
			if(OnScoreUpdatedEvent != null)
			{
				OnScoreUpdatedEvent(score);
			}
		}
	}
	
	// Score update handler
	public event OnScoreUpdated OnScoreUpdatedEvent;
	
	// Use this for initialization
	public void Awake()
	{
		instance = this;
	}
	
	public void Reset()
	{
		Score = 0;
	}
	
	public void AddToScore()
	{
		SoundEngine.Instance.PlaySound(Sounds.SCORE, 0.15f);
		// Goes through the Score setter, so the event fires for each single-point increment.
		Score++;
	}

}
