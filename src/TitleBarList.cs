/*
 * Manages the tab bars. Awake wires each bar's click, and selecting a bar deselects the previous
 * one, switches ChildWindow to the bar's type and hides moneyObj for type 4. The shadow sprite and
 * the third bar depend on whether the Weapon unlock chapter has been passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class TitleBarList : MonoBehaviour
{
	public List<TitleBar> barList;
	public ChildWindow childWindow;
	
	public UISprite shadowSprite;
	
	TitleBar lastClickBar;
	
	public GameObject moneyObj;
	
	void Awake()
	{
		foreach(TitleBar b in barList)
		{
			UIEventListener.Get(b.gameObject).onClick = OnBarClick;
		}
		
		// The fourth bar counts as selected at start, so the first SetClickBar deselects it.
		lastClickBar = barList[3];
	}
	
	void Start()
	{
		// Below the Weapon unlock the shadow uses the 925 × 96 sprite; otherwise it uses the 1170
		// × 102 one.
		if(UserData.maxPassChapterID < LockFunctionEnum.Weapon)
		{
			shadowSprite.spriteName = "in-banner-shadow-3";
			
			shadowSprite.height = 96;
			shadowSprite.width = 925; 
		}
		else
		{
			shadowSprite.spriteName = "in-banner-shadow-4";
			
			shadowSprite.width = 1170; 
			shadowSprite.height = 102;
		}
	}
	
	///////////////////////////////////////////  界面由外部触发
	public void SetTag(int tag)
	{
		// tag is 1-based: tag 1 selects barList[0], and tag 4 selects barList[3].
		SetClickBar(barList[tag-1]);
		SetActivityStaus();
	}
	
	void OnBarClick(GameObject barObj)
	{		
		LevelMusicManager st = GameObject.FindGameObjectWithTag ("AudioManager").GetComponent<LevelMusicManager>();
		st.PlayLayerSound(SoundLayerIndexEnum.Clicked,1); // button click sound
		
		TitleBar bar = barObj.GetComponent<TitleBar>();
		SetClickBar(bar);
	}
	
	
	void SetClickBar(TitleBar bar)
	{
		if(lastClickBar != null)
			lastClickBar.SetClick(false); 
		
		lastClickBar = bar;
		lastClickBar.SetClick(true); // 高亮显示被點擊的選項卡 主要是發光
		childWindow.SwithWindow(lastClickBar.type);
		
		if(lastClickBar.type == 4)
		{
			moneyObj.SetActive(false);
		}
		else
		{
			moneyObj.SetActive(true);
		}
	}
	
	void SetActivityStaus()
	{
		if(UserData.maxPassChapterID < LockFunctionEnum.Weapon)
		{
		    // The third bar (index 2) is hidden below the Weapon unlock; this check runs on each
		    // SetTag, but only after the tab switch.
		    barList[2].gameObject.SetActive(false);
		}
	}
}
