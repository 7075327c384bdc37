using UnityEngine;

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
	/// music is pinned to 3, so no value equals 2.
	/// </summary>
	music = 3
}

public enum SoundGroups
{
	General
}
