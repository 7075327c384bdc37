/// <summary>
/// Holds a player's score, its "n0" text with group separators and no decimals, the player id, and
/// an alias that stays "Anonymous" when none is given.
/// </summary>
public class PlayerScore
{
	public int score;
	public string playerId;
	public string alias = "Anonymous";
	public string formattedValue = string.Empty;

	public PlayerScore(int _score, string _playerId, string _alias = "")
	{
		score = _score;
		formattedValue = score.ToString("n0");
		playerId = _playerId;
		if( !string.IsNullOrEmpty(_alias) ) alias = _alias;
	}
}
