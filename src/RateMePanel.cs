/*
 * Shows a rate-the-game prompt on a pumpkin display movie clip. Start compares the stored version
 * with currentVersion and clears the player's opt-out when the version has gone up. It then
 * destroys the panel if the opt-out is still set; otherwise it wires the three buttons and hides
 * the panel at the end of the first frame. Rate and "no thanks" both record the opt-out and
 * destroy the panel, while "later" only hides it. AddToPlayCount keeps playCount in PlayerPrefs.
 */
using UnityEngine;
using pumpkin.text;
using pumpkin.display;
using pumpkin.events;
using System.Collections;


public class RateMePanel : BaseMovieClipBehaviour 
{
	private static RateMePanel instance;
	public static RateMePanel Instance { get{return instance;} set{instance = value;} }
	
	public TextField label;
	
	public MovieClip rateBtn;
	public MovieClip laterBtn;
	public MovieClip noThanksBtn;
	
	public int playCount;
	
	public float currentVersion = 2.8f;
	
	public void Awake()
	{
		instance = this;
	}

	public void Start()
	{
		base.Start();
		
		if (PlayerPrefs.HasKey("StoredVersion"))
		{
			
			float storedVersion = PlayerPrefs.GetFloat("StoredVersion");
			// Example: a stored 2.7 is below 2.8, so the opt-out is cleared and 2.8 is stored, and
			// the prompt can appear again.
			if (storedVersion < currentVersion)
			{
				if (PlayerPrefs.HasKey("DoNotEverShowAgain"))
				{
					PlayerPrefs.DeleteKey("DoNotEverShowAgain");
				}
			
				PlayerPrefs.SetFloat("StoredVersion", currentVersion);
			}
		} else {
			PlayerPrefs.SetFloat("StoredVersion", currentVersion);
		}
			
		if (PlayerPrefs.HasKey("DoNotEverShowAgain"))
		{
			Instance = null;
			// Destroy takes effect at the end of the frame, so the rest of Start still runs on
			// this object.
			Object.Destroy(this.gameObject);
		}
		
		if (PlayerPrefs.HasKey("playCount"))
		{
			playCount = PlayerPrefs.GetInt("playCount");
		}
		
		label = target.getChildByName<TextField>("label");
		label.text = "Save Pinky's Rating??";
		
		rateBtn = target.getChildByName<MovieClip>("rateBtn");
		laterBtn = target.getChildByName<MovieClip>("laterBtn");
		noThanksBtn = target.getChildByName<MovieClip>("noThanksBtn");
		
		rateBtn.addEventListener(MouseEvent.CLICK, HandleRateClick);
		laterBtn.addEventListener(MouseEvent.CLICK, HandleLaterClick);
		noThanksBtn.addEventListener(MouseEvent.CLICK, HandleNoThanksClick);
		
		StartCoroutine(WaitToHide());
	}
	
	private IEnumerator WaitToHide()
	{
		yield return new WaitForEndOfFrame();
		
		Hide();
	}
	
	private void HandleRateClick(CEvent e)
	{
		Debug.Log("RATE CLICKED");
		// The clip can still receive clicks while hidden, so each handler ignores input unless the
		// panel is visible.
		if (!target.visible)
			return;
		
		SoundEngine.Instance.PlaySound(Sounds.SCORE, 0.15f);
		
		PlayerPrefs.SetInt("DoNotEverShowAgain", 1);
		
		Hide();
		GameEngine.Instance.RateGame();
		
		Instance = null;
		Object.Destroy(this.gameObject);
	}
	
	private void HandleLaterClick(CEvent e)
	{
		Debug.Log("LATER CLICKED");
		if (!target.visible)
			return;

		SoundEngine.Instance.PlaySound(Sounds.SCORE, 0.15f);
		Hide();
		
		PlayBtn.Instance.Show(" AGAIN?");
	}
	
	private void HandleNoThanksClick(CEvent e)
	{
		Debug.Log("NO THANKS CLICKED");
		if (!target.visible)
			return;
	
		PlayerPrefs.SetInt("DoNotEverShowAgain", 1);
		SoundEngine.Instance.PlaySound(Sounds.SCORE, 0.15f);
		// The play button is shown again so that the player can continue.
		PlayBtn.Instance.Show(" AGAIN?");
		
		Instance = null;
		Object.Destroy(this.gameObject);
	}
	
	public void AddToPlayCount()
	{
		playCount++;
		PlayerPrefs.SetInt("playCount", playCount);
	}
	
	public void Hide()
	{
		target.visible = false;
	}
	
	public void Show()
	{
		// The collider is added only on the first Show, after which it is reused.
		if (gameObject.GetComponent<BoxCollider>() == null)
		{
			gameObject.AddComponent<BoxCollider>();
		}
		
		target.visible = true;
	}
}
