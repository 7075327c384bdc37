/*
 * Builds a list of AudioResource components for a sound group, each on its own new GameObject.
 * Only STANDARD adds sounds; other groups leave the list empty.
 */
using UnityEngine;
using System.Collections.Generic;


public class SoundGroup {
	public SoundGroups soundGroup;
	public List<AudioResource> soundList;
	
	public SoundGroup(SoundGroups value) {
		soundGroup = value;
		soundList = new List<AudioResource>();
		ResolveGroupSounds();
	}
	
	private void ResolveGroupSounds() {
		switch(soundGroup) {
		case SoundGroups.STANDARD:
			soundList.Add (CreateAudioResource(Sounds.APPEAR, SoundTypes.type2D));
			soundList.Add (CreateAudioResource(Sounds.DEATH, SoundTypes.type2D));
			soundList.Add (CreateAudioResource(Sounds.JUMP, SoundTypes.type2D));
			soundList.Add (CreateAudioResource(Sounds.UI, SoundTypes.type2D));
			soundList.Add (CreateAudioResource(Sounds.SCORE, SoundTypes.type2D));
			// Only the music gets a 2.0 s lead time before its fade-out; the others use 0.
			soundList.Add (CreateAudioResource(Sounds.MUSIC, SoundTypes.music, 2.0f));
			soundList.Add (CreateAudioResource(Sounds.ALARM, SoundTypes.type2D));
			soundList.Add (CreateAudioResource(Sounds.MAGIC, SoundTypes.type2D));
			break;
		}
	}
	
	private AudioResource CreateAudioResource(Sounds sound, SoundTypes soundType, float leadTimeBeforeFadeOut = 0f) {
		GameObject obj = new GameObject();
		AudioResource res = obj.AddComponent(typeof(AudioResource)) as AudioResource;
		res.audioGameObject = obj;
		// The lead time is set before InitAudioResource runs, so the setup call sees it.
		res.leadTimeBeforeFadeOut = leadTimeBeforeFadeOut;
		res.InitAudioResource(sound, soundType);
		return res;
	}
}
