/*
 * Serializable pair that links a Sounds entry with its SoundTypes value.
 */
using System;

[Serializable]
public class SoundSelection
{
	public Sounds sound;
	public SoundTypes soundType;
}
