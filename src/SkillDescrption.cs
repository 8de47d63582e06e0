/*
 * Drives an NGUI panel for one skill of the general being shown, with its icon, name, level,
 * descriptions, upgrade cost and buttons for upgrading one level, upgrading every skill to full by
 * payment, and buying skill points. Start must run first, because it finds the charge controller
 * and wires the three click handlers. RefreshSkillData is the main entry: it calls SetSkillData,
 * which stores the skill and decides whether a single upgrade is affordable, then fills the text
 * and shows only the buttons that progress unlocks. Upgrading to full goes through payConfirm, and
 * RefreshInfo logs an analytics event and redraws the skill windows.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class SkillDescrption : MonoBehaviour {

	public UISprite iconSprite;			//图标
	public UILabel skillName;			//名字
	public UILabel skillLevel;			//当前等级
	public UILabel skillDesc;			//当前技能描述
	public GameObject nextDescContent;	//下个技能描述
	public UILabel skillDesc2;			//下个技能描述
	public GameObject btnLevelup;		//升级按钮
	public GameObject btnLevelupFull;	//升满按钮
	public UILabel lblCost;				//升级花费
	public SkillLevelupPopup popWindow;	//技能升级
	public UISprite levelupBgSprite;	//升级按钮背景

	public GameObject buyWindow;		//购买技能点弹窗

	/// <summary>
	/// Becomes true only in SetSkillData, when the cost is nonzero, the general can be used and
	/// money covers the cost. OnLevelUpClick clears it again if money has since dropped.
	/// </summary>
	private bool canUpgrade;
	private UserSkillData skillData;
	private ChargeController chargeControl;

	public GameObject tCondition;
	public UISprite dou1;
	public UISprite dou2;
	public UILabel lblSkillNum;
	public UISprite btnBuySkill;

	public SkillWindow skillWindo;
	public GeneralSkillContent skillContent;
	public Paypopconfirm payConfirm;

	void Start () {
		chargeControl = GameObject.FindGameObjectWithTag("Charge").GetComponent<ChargeController>();
		UIEventListener.Get(btnLevelup).onClick = OnLevelUpClick;
		UIEventListener.Get(btnLevelupFull).onClick = OnLevelUpFullClick;
		UIEventListener.Get(btnBuySkill.gameObject).onClick = OnBuySkillClick;
		RefreshSkillNum();
	}

	//设置一个技能点
	public void RefreshSkillData(UserSkillData data, int type) {
		if (data == null) {
			return;
		}
		SetSkillData(data);
		RefreshSkillNum();
		// Builds the sprite name from the skill type and general, so Type 2 and GeneralID 105 give
		// "zbjm-jn2-105".
		iconSprite.spriteName = "zbjm-jn" + data.Type +"-"+ data.GeneralID;
		skillLevel.text = data.Level.ToString();
		skillDesc.text = FormatDescrtionText(data.description);
		skillDesc2.text = FormatDescrtionText(data.description1);
		if (type != 4) {
			skillName.text = data.smodel.name;
		} else {
			skillName.text = data.pmodel.name;
		}
		// Only types 3 and 4 show the current description, so the next-description block moves
		// down to y -79 to make room. Otherwise it moves up to -15.
		if (type == 3 || type == 4) { //类型 3:另一个主将[多 *] ，类型4：另一个主将[+多*] 
			skillDesc.gameObject.SetActive (true);
			nextDescContent.transform.localPosition = new Vector3 (-270, -79f, 0f);
		} else {
			skillDesc.gameObject.SetActive (false);
			nextDescContent.transform.localPosition = new Vector3 (-270, -15f, 0f);
		}
		// Everything is hidden first, and only the branch whose feature is unlocked by
		// maxPassChapterID turns the buttons back on.
		btnLevelup.gameObject.SetActive(false);
		btnLevelupFull.SetActive(false);
		nextDescContent.SetActive(false);
		if ((type == 1 || type == 2) && UserData.maxPassChapterID >= LockFunctionEnum.UpgradeBullet) { //类型 1:当前武将增加多 2:当前武将增加 15% 2:当前武将[+多*]
				btnLevelup.gameObject.SetActive (true);
				btnLevelupFull.SetActive (true);
				nextDescContent.SetActive (true);
		} else if (type == 3 && UserData.maxPassChapterID >= LockFunctionEnum.UpgradeSkill) {
				btnLevelup.gameObject.SetActive (true);
				btnLevelupFull.SetActive (true);
				nextDescContent.SetActive (true);
		} else if (type == 4 && UserData.maxPassChapterID >= LockFunctionEnum.UpgradePassive) {
				btnLevelup.gameObject.SetActive (true);
				btnLevelupFull.SetActive (true);
				nextDescContent.SetActive (true);
		}
		UserSkillList curGeneralSkillList = SkillManager.dicSkillList[Globe.CurShowGeneralID];
		// Once this general's skill levels add up to 40 or more, the full-upgrade button stays
		// hidden even if it is unlocked.
		if(curGeneralSkillList.SkillSumLevel>=40){
			btnLevelupFull.SetActive(false);
			return ;
		}
	}

	private void SetSkillData(UserSkillData curSkill) {
		skillData = curSkill;
		levelupBgSprite.gameObject.SetActive(true);
		canUpgrade = false;
		levelupBgSprite.color = new Color(0f, 0f, 0f);
		levelupBgSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
		lblCost.text = "0";
		// A cost of zero leaves the button background black with its collider off, and the label
		// reads "0".
		if (curSkill.upgradeCost1 != 0) {
			lblCost.text = curSkill.upgradeCost1.ToString ();
			UserGeneralData genData = GeneralManager.GetGenDataByGeneralID (curSkill.GeneralID);
			if (genData.canUse && UserData.Money >= curSkill.upgradeCost1) {
				canUpgrade = true;
				levelupBgSprite.color = new Color (1f, 1f, 1f);
				levelupBgSprite.gameObject.GetComponent<BoxCollider> ().enabled = true;
			}
		}
		// At level 10 the button background is hidden entirely.
		if(curSkill.Level == 10){
			levelupBgSprite.gameObject.SetActive(false);
		}
	}
	//升1级
	private void OnLevelUpClick(GameObject obj) {
		// Money is checked again here because it may have changed since SetSkillData ran.
		if (UserData.Money < skillData.upgradeCost1) {
			canUpgrade = false;
			levelupBgSprite.color = new Color(0f, 0f, 0f);
			levelupBgSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
			return ;
		}
		if (canUpgrade) {
			popWindow.SetUpgradeSkill(skillData);
			popWindow.gameObject.SetActive(true);
		} else {
			// This branch runs when money suffices but canUpgrade is false, for example when the
			// general cannot be used, and it still shows the NoMoney notice.
			InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
			InformationManager.AddImediatly(InformationEnum.NoMoney, new string[]{});
		}
	}

	//升满按钮
	private void OnLevelUpFullClick(GameObject obj) {
		LevelMusicManager levelMusicManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
		levelMusicManager.PlayLayerSound (SoundLayerIndexEnum.Clicked, 1);
		UserSkillList curGeneralSkillList = SkillManager.dicSkillList[Globe.CurShowGeneralID];
		if(curGeneralSkillList.SkillSumLevel>=40){
			InformationManager.AddImediatly(InformationEnum.Other, new string[]{ "该武将的技能等级都已满级！" });
			return ;
		}
		// Stores this instance on SkillManager before opening the paid confirmation, which has a
		// price of 1000 and type SkillFull.
		SkillManager.skilldesScript = this;
		payConfirm.Show (1000, "该武将的技能等级升满", ChargeType.SkillFull);
	}

	public void RefreshInfo() {
		Dictionary<string,object> map = new Dictionary<string, object>();
		// The format gives a 12-digit stamp of the local time: two-digit year, then month, day,
		// hour, minute and second.
		string dataString = System.DateTime.Now.ToString("yyMMddHHmmss");
		map.Add("SkillFullDateTime", dataString);
		TalkingGameSDK.getInstance().CustomEvent("event_buySkilltoFull",map);

		skillWindo.SetGeneral(Globe.CurShowGeneralID);
		// skillContent is optional, so it is refreshed only when it is assigned.
		if(skillContent != null){
			skillContent.SetGeneral(Globe.CurShowGeneralID);
		}
		InformationManager.AddImediatly(InformationEnum.Other, new string[]{ "购买成功" });
	}

	private void RefreshSkillNum() {
		lblSkillNum.text = UserData.SkillAmount.ToString();
	}

	private void OnBuySkillClick(GameObject obj) {
		buyWindow.SetActive(true);
	}

	private string FormatDescrtionText(string text) {
		string value = text;
		// Text with no '[' gets wrapped in a black NGUI colour tag, so "Attack +5" becomes
		// "[000000]Attack +5[-]". Text that already contains a '[' is returned unchanged.
		if (text.IndexOf('[') == -1) {
			value = "[000000]" + text + "[-]";
		}
		return value;
	}
}
