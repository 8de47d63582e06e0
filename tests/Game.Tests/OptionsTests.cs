/*
 * Moves the option screen's two sliders and checks that the values reach the music manager and its
 * sources, and that saved option data restores them. The layer sound is played with index 2 and
 * again with -1, and only the clip at index 2 is expected on layer source 1.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OptionsTests : GameTest
{
	[Fact]
	public void VolumeChangesReachTheMusicManagerAndAreReadBack()
	{
		StartGame();
		LevelMusicManager music = GameController.GetMusic();
		AudioClip click = new AudioClip { name = "click" };
		music.layeredMusicClips = new AudioClip[] { new AudioClip(), new AudioClip(), click };
		OptionController option = Make<OptionController>();
		option.uieffect = option.gameObject.AddComponent<OptionUIEffect>();
		option.uieffect.banner = new GameObject("banner");
		option.musicSlider = new GameObject("music").AddComponent<UISlider>();
		option.soundSlider = new GameObject("sound").AddComponent<UISlider>();
		option.optionSkillPrev = new List<LabelOption>();
		option.optionMouseSens = new List<LabelOption>();
		option.btnReturn = new GameObject("return");
		option.gameObject.SetActive(true);
		// Steps once so the newly activated controller has run before the sliders change.
		Engine.Step();

		option.musicSlider.value = 0.25f;
		option.soundSlider.value = 0.5f;
		music.PlayLayerSound(2, 1);
		music.PlayLayerSound(-1, 1);

		Assert.Equal(0.25f, music.musicVolume);
		Assert.Equal(0.25f, music.MusicSource.volume);
		AudioSource layer = music.GetLayerSource(1);
		Assert.Equal(new[] { "click" }, layer.played.ConvertAll(c => c.name));
		Assert.Equal(0.5f, layer.volume);

		// Fresh option data and a music volume of 1 mean that the 0.25 read back can only come
		// from what the sliders stored.
		UserData.userOptionData = new UserOptionModel();
		music.musicVolume = 1;
		UserManager.InitOptionData();
		Assert.Equal(0.25f, music.musicVolume);
		Assert.Equal(0.5f, music.soundVolume);
	}
}
