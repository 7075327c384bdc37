using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the example's scene and drives it through the host's commands, as the start does.</summary>
public abstract class GameTest : IDisposable
{
	readonly string prefs = Path.GetTempFileName();

	/// <summary>A start on a device whose storage already holds what saved writes, then its first frame.</summary>
	protected void Start(Action saved = null)
	{
		SoundEngine.Instance = null;
		SoundEngine.IsMuted = false;
		Scene.Build(prefs);
		if (saved != null) saved();
		Engine.Frame();
	}

	/// <summary>Played twice before: holes come from the start of a run.</summary>
	protected static void NoSlowStart() { PlayerPrefs.SetInt("timesPlayed", 2); }

	/// <summary>The free hearts were taken and spent.</summary>
	protected static void NoHearts()
	{
		NoSlowStart();
		PlayerPrefs.SetInt("HasReceivedFree3Hearts", 1);
	}

	protected static string Do(string command) { return Host.Do(command); }
	protected static string Screen { get { return Host.Do("screen"); } }
	protected static GameStates State { get { return GameStateManager.Instance.GameState; } }
	protected static int Hearts { get { return HeartManager.Instance.HeartCount; } }
	protected static T[] All<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>(); }
	protected static Ball Ball() { return All<Ball>().Single(); }

	protected static AudioSource Audio(Sounds sound)
	{
		return All<AudioResource>().Single(r => r.soundID == sound).audioGameObject.audio;
	}

	protected static void Play()
	{
		Do("click PlayBtn");
		Do("wait 0.05");
		Assert.Equal(GameStates.PLAYING, State);
	}

	protected static void WaitFor(Func<bool> condition, float seconds = 10)
	{
		for (int frame = 0; frame < seconds * 60 && !condition(); frame++) Engine.Frame();
		Assert.True(condition());
	}

	/// <summary>Every hole in HoleManager's list at the end of a frame, over that many seconds of frames.</summary>
	protected static HashSet<Hole> HolesOver(float seconds)
	{
		HashSet<Hole> holes = new HashSet<Hole>();
		for (int frame = 0; frame < seconds * 60; frame++)
		{
			Engine.Frame();
			holes.UnionWith(HoleManager.Instance.holeList);
		}
		return holes;
	}

	/// <summary>What the action prints, to standard output and standard error.</summary>
	protected static string Output(Action action)
	{
		TextWriter output = Console.Out, error = Console.Error;
		StringWriter text = new StringWriter();
		Console.SetOut(text);
		Console.SetError(text);
		try { action(); }
		finally
		{
			Console.SetOut(output);
			Console.SetError(error);
		}
		return text.ToString();
	}

	/// <summary>Taps the middle of the button OnGUI drew with that texture in the last frame.</summary>
	protected static void TapButton(string texture)
	{
		Match m = Regex.Match(string.Join("\n", Engine.Drawn), "button " + texture + @" \((-?\d+), (-?\d+), (\d+), (\d+)\)");
		Assert.True(m.Success, texture + " is not drawn");
		int x = int.Parse(m.Groups[1].Value) + int.Parse(m.Groups[3].Value) / 2;
		int y = int.Parse(m.Groups[2].Value) + int.Parse(m.Groups[4].Value) / 2;
		Do("tap " + x + " " + (UnityEngine.Screen.height - y));
	}

	public void Dispose()
	{
		Engine.Unload();
		File.Delete(prefs);
	}
}
