/*
 * Builds a swipeable ball picker on an image carousel base. Awake fills an ordered table of ball
 * names and score thresholds. UpdateImageList picks an Unlocked or Locked icon for each ball from
 * the last high score or the all-balls product key. UpdateAcheivementIndex turns a score into the
 * index of the last threshold reached, and raising that index shows a badge on the icon bar.
 * IsEnabled toggles this menu together with RampMenu and swipe input. While enabled, OnGUI draws
 * the instructions, the carousel and an OK button that either rejects a locked pick or saves the
 * chosen ball and ramp.
 */
using UnityEngine;
using System.Collections.Generic;
using pumpkin.display;

public class ShieldMenu : ImageDisplayXYHorizontal
{	
	static ShieldMenu instance = null;
	public static ShieldMenu Instance
	{
		get {return instance;}
		set {instance = value;}
	}	
	
	#region private vars
	int acheivementIndex = 0;
	#endregion
	
	#region public vars
	public int lastAcheivementIndex;
	public Texture2D btn;
	public Texture2D instructions;
	/// <summary>
	/// An entry's position in the enumeration is used as its img index, and GetBallColor maps the
	/// same index through the declaration order of BallColors.
	/// </summary>
	public Dictionary<string, int> acheivementList;
	#endregion
	
	bool isEnabled = true;
	
	public bool IsEnabled
	{
		get {return isEnabled;}
		set 
		{ 
			isEnabled = value;
			
			// The setter also drives RampMenu, so RampMenu.Instance must exist before IsEnabled is
			// set.
			RampMenu.Instance.IsEnabled = value;
			
			swipeCtrl.controlEnabled = value; 
			UpdateImageList();
			
			if(value)
			{
				Debug.Log("SHOULD HIDE MESSAGE: " + IconBar.Instance.shieldBtn.getChildByName<MovieClip>("message").visible);
				// Opening the menu clears the new-item badge that the AcheivementIndex setter may
				// have shown.
				IconBar.Instance.shieldBtn.getChildByName<MovieClip>("message").visible = false;
				Debug.Log("HIDDEN? " + IconBar.Instance.shieldBtn.getChildByName<MovieClip>("message").visible);
			}
		}
	}
	
	public int AcheivementIndex
	{
		get {return acheivementIndex;}
		set
		{		
			// The badge appears only when the index rises, the icon bar and its shield button
			// exist, and the all-balls product key is absent.
			if(value > acheivementIndex && IconBar.Instance != null && IconBar.Instance.shieldBtn != null && !PlayerPrefs.HasKey("product_AllBallsRamps"))
			{
				IconBar.Instance.shieldBtn.getChildByName<MovieClip>("message").visible = true;
			}
			
			lastAcheivementIndex = acheivementIndex;
			acheivementIndex = value;
			UpdateImageList();
		}
	}
	
	public override void Awake()
	{
		
		acheivementList = new Dictionary<string, int>();
		acheivementList.Add(BallColors.PINK.ToString(), 		0);
		acheivementList.Add(BallColors.GREENY.ToString(), 		25);
		acheivementList.Add(BallColors.LIMEY.ToString(), 		50);
		acheivementList.Add(BallColors.CRUSH.ToString(), 		100);
		acheivementList.Add(BallColors.CHERRY.ToString(), 		125);
		acheivementList.Add(BallColors.BLUE.ToString(), 		175);
		acheivementList.Add(BallColors.BLACKY.ToString(), 		225);
		acheivementList.Add(BallColors.VOLLEYBALL.ToString(), 	250);
		acheivementList.Add(BallColors.BASKETBALL.ToString(), 	300);
		acheivementList.Add(BallColors.SOCCER.ToString(), 		350);
		acheivementList.Add(BallColors.GOLF.ToString(), 		400);
		acheivementList.Add(BallColors.BEACHBALL.ToString(), 	450);
		acheivementList.Add(BallColors.STERLING.ToString(), 	500);
		acheivementList.Add(BallColors.GOLD.ToString(), 		600);
		
		instance = this;
		
		base.Awake();
	}
	
	public void Start()
	{
		swipeCtrl.leftEdgeRectForClickSwitch.x  = -256;
		swipeCtrl.rightEdgeRectForClickSwitch.x = 256;
		swipeCtrl.activeArea.width = Screen.width;
		
		// Centres the swipe area on x = 0 and makes it span the full screen width.
		swipeCtrl.activeArea.x = -(Screen.width * 0.5f);		
		swipeCtrl.activeArea.height = 110;
		
		dotRelativeCenterPos.x = -153;
		dotRelativeCenterPos.y = 135;
		
		matrixPosition = new Vector3(Screen.width  * 0.5f, 
			                         Screen.height * 0.5f,
			                         0);
		
		// Setting this to false also disables RampMenu and refreshes the icons, so the menu starts
		// hidden.
		IsEnabled = false;
		
		UpdateImageList();
	}
	
	public void UpdateAcheivementIndex(float value)
	{
		// Starts at -1 and counts each threshold at or below the score; the first threshold above
		// it stops the loop. A score of 60 passes 0, 25 and 50, then stops at 100, giving index 2.
		// A score of 700 passes all 14 entries, giving 13.
		int counter = -1;
		bool hasBeenSet = false;
		foreach(KeyValuePair<string, int> kvp in acheivementList)
		{
			if(kvp.Value > value)
			{
				AcheivementIndex = counter;
				hasBeenSet = true;
				break;
			}
			
			counter++;
		}
		
		if(!hasBeenSet) AcheivementIndex = counter;
		
		
		// RampMenu receives the raw score and computes its own index.
		RampMenu.Instance.UpdateAcheivementIndex(value);
	}
	
	public void UpdateImageList()
	{	
		int counter = 0;
		foreach(KeyValuePair<string, int> kvp in acheivementList)
		{
			// Index 0 is skipped, so the first icon is never replaced here.
			if(counter > 0) //OFFSET FOR PINK STANDARD BALL
			{
				// Uses >=, so a score of exactly 25 unlocks the entry at 25. This agrees with the
				// strict > test in UpdateAcheivementIndex.
				if(LeaderboardManager.Instance.LastHighScore >= kvp.Value || PlayerPrefs.HasKey("product_AllBallsRamps"))
				{
					img[counter] = Resources.Load("BallIcons/new/" + kvp.Key + "Unlocked" ) as Texture2D;
				}
				else
				{
					img[counter] = Resources.Load("BallIcons/new/" + kvp.Key + "Locked" ) as Texture2D;
				}
			}
			
			counter++;
		}
	}
	
	/// <summary>
	/// Returns the enum value at position index; an index that is out of range falls back to PINK.
	/// </summary>
	public BallColors GetBallColor(int index)
	{
		int counter = 0;
		foreach(BallColors balls in System.Enum.GetValues(typeof(BallColors)))
		{
			if(counter == index)
			{
				return balls;
			}
			else counter++;
		}
		
		return BallColors.PINK;
	}
	
	public override void OnGUI()
	{
		GUI.depth = 1;
		
		if(IsEnabled)
		{
			GUI.depth = 10;
			// DRAW INSTRUCTIONS
			GUI.DrawTexture(new Rect(Screen.width * 0.5f - instructions.width * 0.5f, 
			                         Screen.height * 0.5f - (128 + instructions.height), 
			                         instructions.width, 
			                         instructions.height), instructions);
			
			// Draw menu
			GUI.depth = 1;
			base.OnGUI();
			
			GUI.depth = 10;
			// Draw ok btn
			if(GUI.Button	(new Rect	(dotRelativeCenterPos.x - img.Length * dot[0].width * 0.5f + img.Length * dot[0].width, 		
			                          	Mathf.Round(dotRelativeCenterPos.y - btn.height * 0.5f - 2),
			                          	btn.width, 
			                          	btn.height), 
			                 	btn,
			                 	GameEngine.Instance.btnStyle))
			{		
				Debug.Log("OK SELECTED: " + GetBallColor((int)swipeCtrl.currentValue.x));
				// A pick is locked if either the ball index or the ramp index is above the reached
				// threshold index. The product key overrides the lock, and returning early keeps
				// the menu open.
				if(swipeCtrl.currentValue.x > AcheivementIndex || 
			   		RampMenu.Instance.SwipeCtrl.currentValue.x > AcheivementIndex)
				{
					if(!PlayerPrefs.HasKey("product_AllBallsRamps"))
					{
						Debug.Log("LOCKED");
						SoundEngine.Instance.PlaySound(Sounds.ALARM);
						return;
					}
				}
				
				Debug.Log("UNLOCKED");
				
				GameEngine.Instance.ballToPlay = GetBallColor((int)swipeCtrl.currentValue.x);
				GameEngine.Instance.rampToPlay = RampMenu.Instance.GetRampColor((int)RampMenu.Instance.SwipeCtrl.currentValue.x);
				
				RampManager.Instance.SetMaterial(GameEngine.Instance.rampToPlay);
				
				// Saves the names as strings so the choice can be read back by name.
				PlayerPrefs.SetString("ballToPlay", GetBallColor((int)swipeCtrl.currentValue.x).ToString());
				PlayerPrefs.SetString("rampToPlay", RampMenu.Instance.GetRampColor((int)RampMenu.Instance.SwipeCtrl.currentValue.x).ToString());
				
				// Closing the menu also disables RampMenu and swipe input through the setter.
				IsEnabled = false;
				
				SoundEngine.Instance.PlaySound(Sounds.UI);
			}
		}
	}	
}
