using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's clips through AudioSources on this object. Music and ambience clips are
/// listed under a tag (AddAudioClip) and play looped on the music source; sound clips are kept at
/// an index under a tag (AddAudioLayer) and play on the source of a layer, so a new sound on a
/// layer cuts the one before it. Voices (PlaySpecial1/2) have a source of their own.
/// musicVolume applies to the music source, soundVolume to the layer and voice sources.
/// </summary>
public class MusicManager : MonoBehaviour
{
	public bool playRandom;

	private float music = 1f;
	private float sound = 1f;

	private Dictionary<string, List<AudioClip>> dicClips = new Dictionary<string, List<AudioClip>>();
	private Dictionary<string, Dictionary<int, AudioClip>> dicLayerClips = new Dictionary<string, Dictionary<int, AudioClip>>();
	private Dictionary<int, AudioSource> dicLayerSources = new Dictionary<int, AudioSource>();
	private AudioSource musicSource;
	private AudioSource specialSource;

	public float musicVolume
	{
		get { return music; }
		set
		{
			music = value;
			MusicSource.volume = value;
		}
	}

	public float soundVolume
	{
		get { return sound; }
		set
		{
			sound = value;
			SpecialSource.volume = value;
			foreach (AudioSource source in dicLayerSources.Values)
			{
				source.volume = value;
			}
		}
	}

	public AudioSource MusicSource
	{
		get
		{
			if (musicSource == null)
			{
				musicSource = gameObject.AddComponent<AudioSource>();
				musicSource.loop = true;
				musicSource.volume = music;
			}
			return musicSource;
		}
	}

	public AudioSource SpecialSource
	{
		get
		{
			if (specialSource == null)
			{
				specialSource = gameObject.AddComponent<AudioSource>();
				specialSource.volume = sound;
			}
			return specialSource;
		}
	}

	/// <summary>
	/// The source of a sound layer, made on first use.
	/// </summary>
	public AudioSource GetLayerSource(int layerIndex)
	{
		AudioSource source;
		if (!dicLayerSources.TryGetValue(layerIndex, out source))
		{
			source = gameObject.AddComponent<AudioSource>();
			source.volume = sound;
			dicLayerSources[layerIndex] = source;
		}
		return source;
	}

	protected void AddAudioClip(AudioClip clip, string tag)
	{
		if (!dicClips.ContainsKey(tag))
		{
			dicClips[tag] = new List<AudioClip>();
		}
		dicClips[tag].Add(clip);
	}

	protected void AddAudioLayer(AudioClip clip, string tag, int index)
	{
		if (!dicLayerClips.ContainsKey(tag))
		{
			dicLayerClips[tag] = new Dictionary<int, AudioClip>();
		}
		dicLayerClips[tag][index] = clip;
	}

	/// <summary>
	/// Plays the first clip of the tag, or a random one when playRandom is set.
	/// </summary>
	public AudioClip Play(string tag)
	{
		return Play(tag, -1);
	}

	/// <summary>
	/// Plays the clip at clipIndex of the tag looped on the music source; a random one when
	/// playRandom is set or clipIndex is -1. Returns the clip, or null when the tag has none.
	/// </summary>
	public AudioClip Play(string tag, int clipIndex)
	{
		List<AudioClip> clips;
		if (!dicClips.TryGetValue(tag, out clips) || clips.Count == 0)
		{
			return null;
		}
		if (playRandom || clipIndex < 0 || clipIndex >= clips.Count)
		{
			clipIndex = playRandom || clipIndex < 0 ? Random.Range(0, clips.Count) : 0;
		}
		AudioClip clip = clips[clipIndex];
		MusicSource.clip = clip;
		MusicSource.loop = true;
		MusicSource.volume = music;
		MusicSource.Play();
		return clip;
	}

	private AudioClip GetLayerClip(string tag, int clipIndex)
	{
		Dictionary<int, AudioClip> clips;
		AudioClip clip;
		if (dicLayerClips.TryGetValue(tag, out clips) && clips.TryGetValue(clipIndex, out clip))
		{
			return clip;
		}
		return null;
	}

	/// <summary>
	/// Plays a sound on its layer, cutting what that layer played before.
	/// </summary>
	public void PlaySound(string tag, int clipIndex, int layerIndex)
	{
		PlayOnLayer(tag, clipIndex, layerIndex, false);
	}

	/// <summary>
	/// Plays a sound on the layer's source over whatever it plays, so quick repeats (coins,
	/// explosions) all sound.
	/// </summary>
	public void PlaySoundInstantiate(string tag, int clipIndex, int layerIndex)
	{
		AudioClip clip = GetLayerClip(tag, clipIndex);
		if (clip == null)
		{
			return;
		}
		GetLayerSource(layerIndex).PlayOneShot(clip, sound);
	}

	public void PlaySoundLoop(string tag, int clipIndex, int layerIndex)
	{
		PlayOnLayer(tag, clipIndex, layerIndex, true);
	}

	private void PlayOnLayer(string tag, int clipIndex, int layerIndex, bool loop)
	{
		AudioClip clip = GetLayerClip(tag, clipIndex);
		if (clip == null)
		{
			return;
		}
		AudioSource source = GetLayerSource(layerIndex);
		source.clip = clip;
		source.loop = loop;
		source.volume = sound;
		source.Play();
	}

	public void StopSoundLoop(string tag, int layerIndex)
	{
		AudioSource source = GetLayerSource(layerIndex);
		if (source.loop)
		{
			source.Stop();
			source.loop = false;
		}
	}

	/// <summary>
	/// Plays a general's voice, cutting the voice before it.
	/// </summary>
	public void PlaySpecial1(string tag, int index)
	{
		PlaySpecial2(tag, index, false);
	}

	/// <summary>
	/// Plays a boss's voice. With waitForCurrent set, a voice that is still playing is not cut and
	/// this one is dropped.
	/// </summary>
	public void PlaySpecial2(string tag, int index, bool waitForCurrent)
	{
		AudioClip clip = GetLayerClip(tag, index);
		if (clip == null || (waitForCurrent && SpecialSource.isPlaying))
		{
			return;
		}
		SpecialSource.clip = clip;
		SpecialSource.volume = sound;
		SpecialSource.Play();
	}
}
