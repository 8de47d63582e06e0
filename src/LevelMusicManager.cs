/*
 * Registers the inspector's clips with the inherited MusicManager under string tags when Start
 * runs, then offers wrappers that set playRandom and pass a tag and index to the base play
 * methods. Generals and boss clips get flat index ranges. Boss clips can also be found by name
 * through a dictionary that exists only after Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMusicManager : MusicManager {

	public const string TAG_AMBIENT = "ambience";
	public const string TAG_AMBIENTRAND = "ambienceRandom";

	// clips to add
	public AudioClip[] ambientSound;
	public AudioClip[] ambientSoundRandom;
	public AudioClip[] layeredMusicClips;
	public AudioClip[] randomMusic;
	public AudioClip[] randomMusic2;
	public GroupAudioClips[] generalClips;
	public GroupAudioClips[] bossClips;

	/// <summary>
	/// The key is a boss group's clipName plus the clip's position in that group, e.g. "zhanghe2";
	/// the value is the clip's index under TAG_BOSS.
	/// </summary>
	private Dictionary<string, int> dicBossWarningIDIndex;

	public const string TAG_GENERAL = "generals";
	public const string TAG_BOSS = "boss";

	public static string TAG_RANDOM = "random";
	public static string TAG_RANDOM2 = "random2";

	// initialize the audio source arrays
	void Start () {
		InitInternalArrays ();
	}

	// Plays or fades in random music
	public AudioClip PlayRandomMusic () {
		playRandom = true;
		return Play (TAG_RANDOM);
	}

	// Plays or fades in random music 2
	public AudioClip PlayRandomMusic2() {
		playRandom = true;
		return Play (TAG_RANDOM2);	
	}

	// Plays or fades in ambient sound
	public AudioClip PlayAmbientSoundInRandom (int clipIndex = -1) {
	
		// -1 lets the base manager pick at random; any other index turns random play off so that
		// exact clip plays.
		if( clipIndex == -1 ) {
			playRandom = true;
		}else {
			playRandom = false;
		}

		return Play(TAG_AMBIENTRAND, clipIndex);
	}

	public AudioClip PlayAmbientSound (int clipIndex) {
		playRandom = false;
		return Play(TAG_AMBIENT, clipIndex);
	}

	// Plays a layered sound
	public void PlayLayerSound (int clipIndex, int layerIndex) {

		if( clipIndex == -1 ) {
			return;
		}

		// These indices go through PlaySoundInstantiate; every other index goes to PlaySound on
		// the same layer.
		if (clipIndex == SoundLayerIndexEnum.AboutMoney || clipIndex == SoundLayerIndexEnum.BomeMiddle || clipIndex == SoundLayerIndexEnum.GetWalin || clipIndex == SoundLayerIndexEnum.GetItem ) {
			PlaySoundInstantiate(TAG_AMBIENT, clipIndex, layerIndex);
		}else {
			PlaySound(TAG_AMBIENT, clipIndex, layerIndex);
		}
	}

	public void PlayLayerSoundLoop (int clipIndex, int layerIndex) {

		if( clipIndex == -1 ) {
			return;
		}

		PlaySoundLoop(TAG_AMBIENT, clipIndex, layerIndex);
	}

	public void StopLayerSoundLoop (int layerIndex) {
		StopSoundLoop(TAG_AMBIENT, layerIndex);
	}


	public void PlayGeneralAudio (int generalID, int actionID) {

		// IDs past the table limits play nothing.
		if( generalID >= 10 || actionID >= 5 ) {
			return;
		}

		int convertedID = 0;

		// Maps general IDs 0, 1, 3, 5 and 6 to slots 4, 0, 1, 2 and 3; any other ID under 10 keeps
		// slot 0 and so shares general 1's clips.
		switch (generalID) {
			case 0: convertedID = 4; break;
			case 1: convertedID = 0; break;
			case 3: convertedID = 1; break;
			case 5: convertedID = 2; break;
			case 6: convertedID = 3; break;
		}

		// Matches the i*length + clipIndex layout in InitInternalArrays when every generalClips
		// group holds five clips, e.g. general 3, action 2 gives 1*5 + 2 = 7.
		int index = convertedID * 5 + actionID;
		PlaySpecial1(TAG_GENERAL, index);
	}

	public void PlayBossAudio (string warningID, int actionID) {

		// Any ID containing "zhanghe" falls back to the single "zhanghe" group.
		if( warningID.IndexOf("zhanghe") >= 0 ) {
			warningID = "zhanghe";
		}

		string id = warningID + actionID.ToString();
		// Keys with no registered clip are ignored; action 0 passes false to PlaySpecial2 and
		// every other action passes true.
		if( dicBossWarningIDIndex.ContainsKey(id) ) {
			int index = dicBossWarningIDIndex[id];

			if( actionID == 0 ) {
				PlaySpecial2(TAG_BOSS, index, false);

			}else {
				PlaySpecial2(TAG_BOSS, index, true);
			}
		}
	}

	public void PlayBossDefendBreak () {
		// The upper bound is exclusive, so keys run from "defendbreak0" to "defendbreak5", and a
		// shorter group leaves some rolls silent.
		int randIndex = Random.Range (0, 6);

		string id = "defendbreak" + randIndex.ToString();
		if( dicBossWarningIDIndex.ContainsKey(id) ) {
			int index = dicBossWarningIDIndex[id];
			PlaySpecial2(TAG_BOSS, index, false);
		}
	}

	void InitInternalArrays () {

		int i = 0;

		// random music
		for( i=0; i < randomMusic.Length; i++ ) {
			AddAudioClip(randomMusic[i], TAG_RANDOM);
		}

		// random music 2
		for( i=0; i < randomMusic2.Length; i++ ) {
			AddAudioClip(randomMusic2[i], TAG_RANDOM2);
		}

		// ambient sound, random
		for( i=0; i < ambientSoundRandom.Length; i++ ) {
			AddAudioClip(ambientSoundRandom[i], TAG_AMBIENTRAND);
		}

		// ambient sound, single
		for( i=0; i < ambientSound.Length; i++ ) {
			AddAudioClip(ambientSound[i], TAG_AMBIENT);
		}
		
		// the layered music
		for( i=0; i < layeredMusicClips.Length; i++ ) {
			AddAudioLayer(layeredMusicClips[i], TAG_AMBIENT, i);
		}

		AudioClip[] clips;
		int length = 0;
		// the generals warning clips
		for( i=0; i < generalClips.Length; i++ ) {
			clips = generalClips[i].clips;
			length = clips.Length;

			for( int clipIndex=0; clipIndex < length; clipIndex++ ) {
				// Offsets use the current group's length, so ranges are contiguous only when all
				// groups are equal, e.g. five clips each puts group 2 at 10 to 14.
				AddAudioLayer(clips[clipIndex], TAG_GENERAL, i*length + clipIndex);
			}
		}

		dicBossWarningIDIndex = new Dictionary<string, int>();
		string clipName;
		int index = 0;

		// the boss warning clips
		for( i=0; i < bossClips.Length; i++ ) {
			clips = bossClips[i].clips;
			clipName = bossClips[i].clipName;
			length = clips.Length;

			// The index keeps counting across groups, so groups of 3 and 2 clips take 0-2 and 3-4;
			// two groups with the same clipName make Add throw on the repeated key.
			for( int clipIndex=0; clipIndex < clips.Length; clipIndex++ ) {
				dicBossWarningIDIndex.Add(clipName + clipIndex.ToString(), index);
				AddAudioLayer(clips[clipIndex], TAG_BOSS, index ++);
			}
		}
	}
}
