/*
 * Serializable wrapper that stores a single SoundGroups value as a field.
 */
using System;

[Serializable]
public class SoundGroupSelection
{
	public SoundGroups soundGroup;	
}
