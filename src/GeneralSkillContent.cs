/*
 * Fills skill item slots with the current general's skills. Clicking the upgrade button opens
 * ChildWindow on tab 1, unless the general is neither usable nor unlocked by achievement.
 */
using UnityEngine;
using System.Collections.Generic;


public class GeneralSkillContent : MonoBehaviour
{
	
	public List<GenSkillItem> listSkillItem;
	public UISprite spriteBG;
	
	public GameObject btnSkillup;
	public ChildWindow childWindow;
	
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(btnSkillup).onClick = OnBtnClick;
	}
	
	void OnBtnClick(GameObject clickObj)
	{
		UserGeneralData gdata = GeneralManager.GetGenDataByGeneralID(Globe.CurShowGeneralID);
		// The click is blocked only when both checks fail; then only the notice sound is set and
		// the window stays closed.
		if(!gdata.canUse && !GeneralManager.IsGeneralUnlockAchiev(Globe.CurShowGeneralID))
		{
			InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal,1);
			return;
		}
		
		childWindow.Show(1);
	}
	
	//设置武将的主动技能武将的
	public void SetGeneral(int generalID)
	{
		// Calls for any general other than the one on show are ignored.
		if(Globe.CurShowGeneralID != generalID)
			return;
		
		List<UserSkillData> skillList = SkillManager.GetCurrentGeneralSkill(generalID);
		
		if(skillList == null || skillList.Count == 0)
			return;
		
		for(int i = 0; i < skillList.Count; i++)
		{
			UserSkillData skillData = skillList[i];
			// Slots are filled by index, so listSkillItem needs at least as many entries as the
			// skill list; slots beyond the list keep whatever they showed before.
			GenSkillItem item = listSkillItem[i];
			
			item.SetData(skillData);
		}
		
		if(UserData.maxPassChapterID>=LockFunctionEnum.UpgradeBullet)
		{
			spriteBG.spriteName = "xrjm-tongyongkuang";
		}
	}
}
