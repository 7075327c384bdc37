/*
 * Drives a swipeable horizontal menu of ramp themes built on ImageDisplayXYHorizontal. Awake
 * builds a table that maps each theme name to the high score that unlocks it. UpdateImageList uses
 * this table to give every tile after the first a locked or unlocked icon, based on the last high
 * score or an all-unlock purchase key. UpdateAcheivementIndex turns a score into the position of
 * the highest threshold reached. The menu draws only while IsEnabled is true, and setting that
 * flag also switches swipe input.
 */
using UnityEngine;	
using System.Collections.Generic;

public class RampMenu : ImageDisplayXYHorizontal 
{
	private static RampMenu instance;
	public static RampMenu Instance { get{return instance;} set{instance = value;} }
	
	private bool isEnabled = true;
	
	private int acheivementIndex;
	public int lastAcheivementIndex;
	/// <summary>
	/// The key is a RampColors name and the value is the minimum LastHighScore needed to unlock it;
	/// PINK's 0 makes it available from the start.
	/// </summary>
	public Dictionary<string, int> acheivementList;
	
	//HAS ONLY LAST SCORE UNLOCK MATTERS FOR THIS CLASS
	public bool IsEnabled 
	{ 
		get{return isEnabled;} 
		set
		{ 
			Debug.Log("SHOULD CHANGE VIEW OF RAMPMENU: " + value);
			isEnabled = value; 
			// Swipe input follows visibility, so a hidden menu cannot be swiped.
			swipeCtrl.controlEnabled = value;
			UpdateImageList();
		}
	}
	
	public int AcheivementIndex
	{ 
		get{return acheivementIndex;} 
		set
		{
			// The previous index is kept even when the same value is set again.
			lastAcheivementIndex = acheivementIndex;
			
			acheivementIndex = value;
			UpdateImageList();
		}
	}
	
	public SwipeControlXY SwipeCtrl
	{
		get
		{
			return swipeCtrl;
		}
	}
	
	public override void Awake()
	{
		acheivementList = new Dictionary<string, int>();
		acheivementList.Add(RampColors.PINK.ToString(), 0);
		acheivementList.Add(RampColors.GREENY.ToString(), 25);
		acheivementList.Add(RampColors.LIMEY.ToString(), 50);
		acheivementList.Add(RampColors.CRUSH.ToString(), 100);
		acheivementList.Add(RampColors.CHERRY.ToString(), 125);
		acheivementList.Add(RampColors.BLUE.ToString(), 175);
		acheivementList.Add(RampColors.BLACKY.ToString(), 225);
		acheivementList.Add(RampColors.VOLLEYBALL.ToString(), 250);
		acheivementList.Add(RampColors.BASKETBALL.ToString(), 300);
		acheivementList.Add(RampColors.SOCCER.ToString(), 350);
		acheivementList.Add(RampColors.GOLF.ToString(), 400);
		acheivementList.Add(RampColors.BEACHBALL.ToString(), 450);
		acheivementList.Add(RampColors.STERLING.ToString(), 500);
		acheivementList.Add(RampColors.GOLD.ToString(), 600);
		
		instance = this;

		base.Awake();
	}
	
	//SET X HERE
	public void Start()
	{
		// The click-switch edge areas sit 256 units either side of the centre.
		swipeCtrl.leftEdgeRectForClickSwitch.x = -256f;
		swipeCtrl.rightEdgeRectForClickSwitch.x = 256f;
		
		swipeCtrl.activeArea.width = Screen.width;
		// The swipe area spans the full screen width, centred on x = 0, and is 110 units tall.
		swipeCtrl.activeArea.x = -Screen.width*.5f;
		swipeCtrl.activeArea.height = 110;
		
		//sets the indicator in the menu
		dotRelativeCenterPos.x = -153f;
		dotRelativeCenterPos.y = 25f;
		
		// This handler only logs the clicked tile.
		swipeCtrl.OnTileClickedEvent += delegate (int currentIndex) 
		{ 
			Debug.Log("TILE CLICKED: " + currentIndex);
		};
		
		// The tile matrix is centred on the screen and raised by 128 pixels.
		matrixPosition = new Vector3(Screen.width*.5f, Screen.height*.5f + 128, 0);
		
		// The setter hides the menu and already refreshes the icons, so the call below repeats
		// that refresh.
		IsEnabled = false;
		
		UpdateImageList();
	}
	
	public void UpdateAcheivementIndex(float value)
	{
		// Example: with value 60, PINK (0), GREENY (25) and LIMEY (50) are passed, giving incr 2,
		// and CRUSH (100) exceeds 60, so the index is 2. A value of 600 or more exceeds no entry
		// and gives 13, the last entry. A negative value gives -1.
		int incr = -1;
		bool didSet = false;
		
		foreach(KeyValuePair<string, int> entry in acheivementList)
		{
			if (entry.Value > value)
			{
				AcheivementIndex = incr;
				
				didSet = true;
				break;
			}
			
			incr ++;
		}
		
		if (!didSet)
			AcheivementIndex = incr;
	}
	
	public void UpdateImageList()
	{
		Debug.Log("UPDATE IMAGE LIST CALLED: score: " + LeaderboardManager.Instance.LastHighScore + ", list count: " + acheivementList.Count);
	
		int incr = 0;
		
		//set images here
		foreach(KeyValuePair<string, int> entry in acheivementList)
		{
			// The first entry is skipped, so tile 0 keeps whatever image it already has. img must
			// have at least as many slots as the table has entries.
			if (incr > 0)
			{
				// The all-unlock purchase key unlocks every ramp, whatever the score.
				if (LeaderboardManager.Instance.LastHighScore >= entry.Value || PlayerPrefs.HasKey("product_AllBallsRamps"))
				{
					img[incr] = Resources.Load("BallIcons/new/" + entry.Key + "RampUnlocked") as Texture2D;
				} else {
					img[incr] = Resources.Load("BallIcons/new/" + entry.Key + "RampLocked") as Texture2D;
				}
			}
			
			incr ++;
		}
	}
	
	public RampColors GetRampColor(int index)
	{
		int incr = 0;
		// Returns the enum value at the given position in declaration order; any index outside
		// that range returns PINK.
		foreach(RampColors color in System.Enum.GetValues(typeof(RampColors)))
		{
			if (incr == index)
			{
				return color;
			}
			incr ++;
		}
		
		return RampColors.PINK;
	}
	
	public override void OnGUI()
	{
		if (IsEnabled)
		{
			GUI.depth = 0;
			base.OnGUI();
		}
	}
}
