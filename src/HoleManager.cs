/*
 * Spawns obstacle holes on the ramp and moves them toward the player, speeding up over a run.
 * StartRotation or ContinueRotation clears old holes and starts two coroutines: DoRotation creates
 * holes at random intervals, and TrackMaxTime shortens those intervals and raises the travel rate.
 * FixedUpdate moves the ramp and every hole by the rate, and scores each hole that passes the
 * player. The shared holeCount decides which hole carries a heart pickup. Both coroutines and
 * FixedUpdate stop working once the game state leaves PLAYING.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class HoleManager : MonoBehaviour
{
	private static HoleManager instance;
	
	private Ball ball;
	private Transform pinkBall;

	
	public List<Hole> holeList;
	

	public float rate = 5.0f;
	public float minDelay = 3.0f;
	public float maxDelay = 7.0f;

	/// <summary>
	/// Inspector values captured in Start so StartRotation can undo the ramp-up from an earlier
	/// run; ContinueRotation keeps the ramped values.
	/// </summary>
	private float originalMaxDelay;
	private float originalRate;

	public GameObject halfPipe;

	public bool debug;

	public bool canTrackMaxTime;

	private int timesPlayed;

	private bool doSlowStart = true;

	public bool canDoRotation;

	private int holeCount;
	/// <summary>
	/// Index of the hole, counted from the start of the run, that shows a heart outside the editor.
	/// </summary>
	private int holeForHeart;


	private int lastHoleR = -1;

	public float startPoint = 26.6f;

	private float lastRot;
	private Vector3 ea;
	private float rot;
	private float spread = 30;

	public static HoleManager Instance {
		get {
			return instance;
		}
		set {
			instance = value;
		}
	}

	public Transform PinkBall {
		get {
			return pinkBall;
		}
		set {
			pinkBall = value;
			ball = pinkBall.gameObject.GetComponent<Ball>();
		}
	}

	// Use this for initialization
	public void Awake () {
		instance = this;
		holeList = new List<Hole>();
		
	}
	public void Start () {
		
		originalMaxDelay = maxDelay;
		originalRate = rate;


		// No saved key means a first launch, which is the only case where the opening delay in
		// DoRotation applies.
		if(PlayerPrefs.HasKey("timesPlayed"))
		{

			timesPlayed = PlayerPrefs.GetInt("timesPlayed");
			doSlowStart = false;
		}
		else
		{
			doSlowStart = true;
		}

		if(Application.isEditor == false)
		{
			debug = false;
		}
	}

	public void StartRotation()
	{
		maxDelay = originalMaxDelay;
		rate = originalRate;
		Reset();
		StartCoroutine("DoRotation");
		StartCoroutine("TrackMaxTime");
	}

	public void ContinueRotation()
	{
		Reset();

		StartCoroutine("DoRotation");
		StartCoroutine("TrackMaxTime");
	}

	/// <summary>
	/// An empty list returns early. Null entries are removed first because destroyed holes still
	/// sit in the list and compare equal to null.
	/// </summary>
	public void Reset()
	{
		if(holeList != null)
		{
			if(holeList.Count == 0)
				return;
		}

		holeList.RemoveAll(t => t == null);
		

		foreach(Hole h in holeList)
		{
			Destroy(h.gameObject);
		}
		holeList = new List<Hole>();

	}

	IEnumerator TrackMaxTime()
	{
		canTrackMaxTime = true;
		while(GameStateManager.Instance.GameState == GameStates.PLAYING && canTrackMaxTime)
		{
			// Each half-second tick takes 0.0025 s off the longest spawn gap, down to 0.5; going
			// from 7 to 0.5 takes 2600 ticks, about 1300 s. The rate is capped at 0.6, so a higher
			// starting value drops to 0.6 on the first tick.
			maxDelay -= 0.0025f;
			if(maxDelay < 0.5f)
				maxDelay = 0.5f;

			rate += 0.00045f;
			if(rate > 0.6f)
				rate = 0.6f;
			

			yield return new WaitForSeconds(0.5f);
		}
	
	}
	IEnumerator DoRotation()
	{
		canDoRotation = true;
		if(timesPlayed < 2 && doSlowStart == true)
			yield return new WaitForSeconds(5);

		timesPlayed++;
		if(doSlowStart == true)
		{
			doSlowStart = (timesPlayed < 2) ? true : false;
		}

		
		PlayerPrefs.SetInt("timesPlayed", timesPlayed);

		holeCount = 0;

		float multi = 0.75f;

		// With fewer than five recorded scores Avg is 50, so the heart goes on hole floor(0.75 ×
		// 50) = 37.
		holeForHeart = Mathf.FloorToInt(multi * LeaderboardManager.Instance.Avg);

		while(GameStateManager.Instance.GameState == GameStates.PLAYING && canDoRotation)
		{
			CreateHole();
			// The gap is drawn between 40% and 100% of maxDelay; with maxDelay 7 it is 2.8 to 7
			// seconds.
			yield return new WaitForSeconds(UnityEngine.Random.Range(maxDelay * 0.4f,maxDelay));
		}
		
	}


	public void CreateHole()
	{
		// The integer overload returns 0 to 5, so the hole is aimed at the player when the roll is
		// 1 or 4.
		int rand = UnityEngine.Random.Range(0, 6);

		CreateSingleHole((rand == 1 || rand == 4 || rand == 6) ? true : false);
	}






	/// <summary>
	/// Moves the heart to the tenth hole after the current one.
	/// </summary>
	public void InsertHeartInGameNow()
	{
		holeForHeart = holeCount + 10;
	}

	public void CreateSingleHole(bool matchPlayer)
	{
		GameObject g  = Instantiate(Resources.Load("Hole") as GameObject) as GameObject;
		g.transform.position = RampManager.Instance.startingPos;
		g.transform.Translate(0,0,startPoint);
		g.transform.Rotate(0,0,GetRandomRotation(matchPlayer));


		Hole h = g.GetComponent<Hole>();
		
		holeList.Add(h);
		holeCount++;


		// In the editor every fifth hole shows a heart. Elsewhere a heart appears once per run,
		// and only if allowed. The saved flag and the live flag are both cleared so it does not
		// come back.
		if(Application.isEditor)
		{
			Debug.Log("******* MOD HOLE? "+(holeCount % 5));
			if(holeCount % 5 == 0)
			{
				h.ShowHeart();
				Debug.Log("******** SHOULD SHOW HEART");
			}
			else
				h.HideHeart();
		}
		else if(HeartManager.Instance.canPlayHeartInGame && holeCount == holeForHeart)
		{
			PlayerPrefs.SetInt("canPlayHeartInGame", 0);
			HeartManager.Instance.canPlayHeartInGame = false;
			h.ShowHeart();
		}
		else 
			h.HideHeart();
		
	}

	private float GetRandomRotation(bool matchPlayer)
	{
		if(matchPlayer)
		{
			ea = BallLook.Instance.transform.eulerAngles;
			// A yaw near 90 mirrors the pitch as 180 − x. The result is shifted by 37 and clamped
			// to 0–107; for example, pitch 60 at yaw 0 gives 23.
			rot = (ea.y > 89 && ea.y < 91) ? 90f - ea.x + 90 : ea.x;
			rot -= 37;
			return Mathf.Clamp(rot,0,107);
		}
		else
		{
			float r = UnityEngine.Random.Range(0f,107f);
			spread = 30;
			// Rerolls until the angle is at least 30 degrees from the last random hole.
			// Player-aimed holes do not update lastRot.
			while(r == lastRot || (Mathf.Abs(r - lastRot) < spread))
			{
				r = UnityEngine.Random.Range(0f,107f);
			}
			lastRot = r;
			return r;
		}
		

		
	}


	public void FixedUpdate()
	{
		if(GameStateManager.Instance.GameState != GameStates.PLAYING)
			return;
		

		if(canDoRotation == false)
			return;

		holeList.RemoveAll(t => t == null);

	
		RampManager.Instance.DoFixedUpdate(-(rate));
		
		// The loop runs over a copy because holes are removed from holeList inside it.
		foreach(Hole h in holeList.ToArray())
		{
			if(h == null)
				continue;
			h.transform.Translate(Vector3.forward * -rate);

			// A hole past z = −4 counts as dodged: it adds to the heart bar and score once and is
			// then destroyed. It leaves the list at once, since more steps may run before the
			// deferred Destroy.
			if(h.transform.position.z < -4)
			{
				HeartBar.Instance.AddHole();
				ScoreManager.Instance.AddToScore();
				holeList.Remove(h);
				Destroy(h.gameObject);
			}
		}
		
	}




}
