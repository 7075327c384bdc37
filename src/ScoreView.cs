/*
 * Shows the score and the last high score in two named text fields. Start subscribes to
 * ScoreManager's event, so ScoreManager.Instance must already be set; each score change rewrites
 * both labels.
 */
using UnityEngine;
using pumpkin.text;
using pumpkin.display;

public class ScoreView : BaseMovieClipBehaviour
{	
	static ScoreView instance = null;
	public static ScoreView Instance
	{
		get {return instance;}
		set {instance = value;}
	}
		
	//Component Refs		
	public TextField label;
	public TextField hsLabel;
	
	// Use this for initialization
	public void Awake()
	{
		instance = this;
		
	}
	
	// Use this for initialization
	public void Start()
	{
		base.Start();

		label = target.getChildByName<TextField>("label");
		label.text = "0";
		
		hsLabel = target.getChildByName<TextField>("hsLabel");
		UpdateHighScore();
		
		ScoreManager.Instance.OnScoreUpdatedEvent += delegate(int score){
			// "f0" formats with no decimals, so a score of 12 shows as "12".
			label.text = score.ToString("f0");
			UpdateHighScore();
		};
	}
	
	public void UpdateHighScore()
	{
		hsLabel.text = "HIGH: " + LeaderboardManager.Instance.LastHighScore.ToString("f0");
	}
}
