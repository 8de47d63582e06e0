/*
 * Inspector-editable group of audio clips that share one name.
 */
using UnityEngine;

[System.Serializable]
public class GroupAudioClips {
	public string clipName;
	public AudioClip[] clips;
}
