using UnityEngine;

public class HeartManager : MonoBehaviour
{
	
	
	private static HeartManager instance;
	
	public bool canPlayHeartInGame;
	
	/// <summary>
	/// Singleton; hearts live in PlayerPrefs, not on this object, so counts survive restarts.
	/// </summary>
	public static HeartManager Instance
	{
		get { return instance; }
		set { instance = value; }
	}
	
	public void Awake()
	{
		instance = this;
	}
	
	public void Start()
	{
		
		// The in-game heart flag is restored from prefs; any stored value but 1 means false.
		if(PlayerPrefs.GetInt("canPlayHeartInGame") == 1)
		{
			canPlayHeartInGame = true;	
		}
		else
		{
			canPlayHeartInGame = false;
		}
		
	}
	
	public int HeartCount
	{
		get{ 
		
			// With no key saved, the editor reports one heart but stores nothing; UseHeart then
			// only logs an error.
			if(PlayerPrefs.HasKey("ReviveHeartCount"))
			{
				return PlayerPrefs.GetInt("ReviveHeartCount");	
			}
			//free heart for you
			else if(Application.isEditor)
			{
				return 1;	
			}
			
			return 0;
			
		}
	}
	
	/// <summary>
	/// Once player gets enough hearts to get heart in game
	/// we call this and set flag for next hole generation
	/// </summary>
	public void SetInGameFlag()
	{
		
		canPlayHeartInGame = true;	
		
		PlayerPrefs.SetInt("canPlayHeartInGame", 1);
		
		// Outside PLAYING, the saved flag is left for the next hole generation to act on.
		if(GameStateManager.Instance.GameState == GameStates.PLAYING)
		{
			HoleManager.Instance.InsertHeartInGameNow();	
		}
		
	}

	
	/// <summary>
	/// Adds the given amount of hearts to be used for revive after game over
	/// </summary>
	public void AddToHearts(int amt)
	{
		
		int count = 0;
		
		if(PlayerPrefs.HasKey("ReviveHeartCount"))
		{
			count = PlayerPrefs.GetInt("ReviveHeartCount");
		}
		
		// amt is not checked, so a negative value lowers the count.
		PlayerPrefs.SetInt("ReviveHeartCount", count + amt);
		
		Debug.Log("**** HEARTS ADDED: " + (count + amt).ToString());
		
	}
	
	public void UseHeart(int amt)
	{
		
		if(PlayerPrefs.HasKey("ReviveHeartCount"))
		{
			int count = PlayerPrefs.GetInt("ReviveHeartCount");
			// No lower bound: using more hearts than stored leaves a negative count.
			PlayerPrefs.SetInt("ReviveHeartCount", count - amt);
		}
		else
		{
			Debug.LogError("NO REVIVE HEARTS AVAILABLE FOR USE");	
		}

	}
	
}
