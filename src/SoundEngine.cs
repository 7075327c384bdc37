/*
 * Keeps a singleton that plays sounds by ID from its SoundGroup's soundList of AudioResources. It
 * tracks ambient resources and handles global muting: muting stops every resource at once, and
 * unmuting replays MUSIC.
 */
using UnityEngine;
using System.Collections.Generic;

public enum Sounds
{
	APPEAR,
	JUMP,
	DEATH,
	UI,
	MUSIC,
	SCORE,
	ALARM,
	MAGIC
}

public enum SoundTypes
{
	type3D,
	type2D,
	/// <summary>
	/// music is 3, so the type values are 0, 1 and 3.
	/// </summary>
	music = 3
}

public enum SoundGroups
{
	General,
	/// <summary>
	/// STANDARD is an alias with the same value as General.
	/// </summary>
	STANDARD = General
}

/// <summary>
/// Plays the game's sounds from the STANDARD group, one AudioResource per sound; music loops.
/// </summary>
public class SoundEngine : MonoBehaviour
{
	private static SoundEngine instance;
	private static bool isMuted;
	
	public static bool IsMusicMuted;
	
	public Sounds currentMusic;
	public float minDistance = 1;
	public float maxDistance = 500;
	
	public event PitchShiftAllSounds PitchShiftAllSoundsEvent;
	
	private SoundGroup soundGroup;
	private List<AudioResource> ambientList = new List<AudioResource>();
	
	public static SoundEngine Instance
	{
		get { return instance; }
		set { instance = value; }
	}
	
	/// <summary>
	/// Muting stops what plays; unmuting starts the music again.
	/// </summary>
	public static bool IsMuted
	{
		get { return isMuted; }
		set
		{
			if(isMuted == value) return;
			isMuted = value;
			
			// Before Awake has run, only the flag changes.
			if(instance == null) return;
			
			if(value)
			{
				// Stops each resource immediately, without fading.
				foreach(AudioResource res in instance.soundGroup.soundList)
				{
					res.StopSound(false);
				}
			}
			else
			{
				instance.PlaySound(Sounds.MUSIC);
			}
		}
	}
	
	public void Awake()
	{
		instance = this;
		soundGroup = new SoundGroup(SoundGroups.STANDARD);
	}
	
	public void PlaySound(Sounds sound)
	{
		PlaySound(sound, 1f);
	}
	
	public void PlaySound(Sounds sound, float volume)
	{
		foreach(AudioResource res in soundGroup.soundList)
		{
			if(res.soundID == sound)
			{
				bool isMusic = res.soundType == SoundTypes.music;
				// Every resource with this ID plays. Music loops and is left running if it is
				// already playing; other sounds play once and restart on each call.
				res.PlaySound(false, volume, isMusic, false, 0, isMusic);
			}
		}
	}
	
	public void AddToAmbientList(AudioResource res)
	{
		if(!ambientList.Contains(res)) ambientList.Add(res);
	}
	
	public void RemoveFromAmbientList(AudioResource res)
	{
		ambientList.Remove(res);
	}
}
