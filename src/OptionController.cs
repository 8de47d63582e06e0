/*
 * Drives an options screen: Start resets and wires all choice labels, plays the intro effect, then
 * loads the stored values from UserData.userOptionData into two sliders and two single-choice
 * label groups. Each change is written back to that shared data and saved at once through
 * UserManager.SaveOptionData. Leaving, by the return button or by Escape polled in Update, plays
 * the outro effect and only then sets Globe.loadName to "Menu" and loads the "Loading" scene.
 */
using System.Collections.Generic;

using UnityEngine;


public class OptionController : MonoBehaviour
{
	//===========绑定属性--start============//
	public OptionUIEffect uieffect;
	public UISlider musicSlider;
	public UISlider soundSlider;
	/// <summary>
	/// Single-choice group: the label whose optionValue equals skillPrevFlag is shown as selected.
	/// </summary>
	public List<LabelOption> optionSkillPrev;
	public List<LabelOption> optionMouseSens;
	public GameObject btnReturn;
	//===========绑定属性--==end============//


	void Start()
	{
		//---给界面元素绑定事件--//
		UIEventListener.Get(btnReturn).onClick = OnReturnClick;
		
		//---初始化参数---//
		foreach(LabelOption option in optionSkillPrev)
		{
			// Clearing every label first means the stored-value pass below leaves at most one
			// label selected.
			option.IsClick = false;
			UIEventListener.Get(option.gameObject).onClick = OnSkillPrevOptionClick;
		}
		
		foreach(LabelOption option in optionMouseSens)
		{
			option.IsClick = false;
			UIEventListener.Get(option.gameObject).onClick = OnMouseSensClick;
		}
		
		//--动画以及界面加载完成
		uieffect.PlayIn();
		
		//音乐配置初始化
		musicSlider.value = UserData.userOptionData.musicVolume;
		soundSlider.value = UserData.userOptionData.soundVolume;
		
		//技能告诉
		foreach(LabelOption option in optionSkillPrev)
		{
			// Only the first matching label is selected; if no label matches the stored value, the
			// group shows no selection.
			if(option.optionValue == UserData.userOptionData.skillPrevFlag)
			{
				option.IsClick = true;
				break;
			}
		}
		//鼠标灵敏度
		foreach(LabelOption option in optionMouseSens)
		{
			if(option.optionValue == UserData.userOptionData.playerMoveSpeed)
			{
				option.IsClick = true;
				break;
			}
		}
		
		//--事件--//
		EventDelegate.Set(musicSlider.onChange, OnMusicValueChanged);
		EventDelegate.Set(soundSlider.onChange, OnSoundValueChanged);
		// The click sound plays once per finished drag instead of on every value change.
		soundSlider.onDragFinished = OnSoundDragFinished;
	}
	void Update()
	{
		// Escape is checked only on frames 5, 10, 15 and so on, and GetKey reads the held state,
		// so the key must be down on one of those frames.
		if(Time.frameCount%5 == 0){
			EscChecker();
		}
	}
	
	//音乐音量变化
	private void OnMusicValueChanged()
	{
		UserData.userOptionData.musicVolume = musicSlider.value;
		UserManager.SaveOptionData();
	}
	
	private void OnSoundValueChanged()
	{
		UserData.userOptionData.soundVolume = soundSlider.value;
		UserManager.SaveOptionData();
	}
	
	//-滑动结束
	private void OnSoundDragFinished()
	{
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked,1);
	}
	
	//技能时候显示
	private void OnSkillPrevOptionClick(GameObject obj)
	{
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked,1);
	
		// Every label except the clicked one is turned off; the clicked one is turned on and its
		// optionValue is saved. If obj is in no label, all are cleared and nothing is saved.
		foreach(LabelOption option in optionSkillPrev)
		{
			if(option.gameObject != obj){
				option.IsClick = false;
			}else{
				option.IsClick = true;
				SetSkillPrevValue(option.optionValue);
			}
		}
	}
	
	//设置技能可否释放前效果
	private void SetSkillPrevValue(int value)
	{
		UserData.userOptionData.skillPrevFlag = value;
		UserManager.SaveOptionData();
	}
	
	
	//鼠标灵敏度设置
	private void OnMouseSensClick(GameObject obj)
	{
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked,1);
	
		// Same single-choice handling as the skill group, storing the value as playerMoveSpeed.
		foreach(LabelOption option in optionMouseSens)
		{
			if(option.gameObject != obj){
				option.IsClick = false;
			}else{
				option.IsClick = true;
				SetPlayerMoveSpeed(option.optionValue);
			}
		}
	}
	//设置鼠标移动玩家的移动速度
	private void SetPlayerMoveSpeed(int value)
	{
		UserData.userOptionData.playerMoveSpeed = value;
		UserManager.SaveOptionData();
	}
	
	private void OnReturnClick(GameObject obj)
	{
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked,1);
		//执行退出效果
		UIEffect.Callback callback = ()=>{
			Globe.loadName = "Menu";
			Application.LoadLevel("Loading");
		};	
		// The scene change waits for the outro effect, which runs the callback when it finishes.
		uieffect.PlayOut(callback);
	}
	//esc按下时返回
	private void EscChecker()
	{
		if(!Input.GetKey("escape")) return;
		//执行退出效果
		UIEffect.Callback callback = ()=>{
			Globe.loadName = "Menu";
			Application.LoadLevel("Loading");
		};	
		uieffect.PlayOut(callback);
		// Disabling the component stops Update, so holding Escape cannot start the exit again
		// while the effect plays.
		enabled = false;
	}
}
