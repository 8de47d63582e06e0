/*
 * Runs the pre-battle screen. On Start it loads data, falls back to chapter 50 when none is
 * chosen, wires the three buttons, plays the intro effect, shows the chapter sprite and skill
 * count, and fills the service items. Attack, Return and the Escape key each pass a callback to
 * the outro effect that sets the scene name the Loading scene reads and then loads it. Attack also
 * stores the battle ID first.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattlePrepareController : MonoBehaviour {
	public UISprite chapteName;
	public UILabel skillNum;
	public GameObject btnAttack, btnReturn, btnBuySkill, buySkillWindow;
	public BattlePrepareEffect uieffect;
	public List<ServiceItem> itemList;

	/// <summary>
	/// Each ID goes to the itemList entry at the same index, so itemList needs at least six
	/// entries.
	/// </summary>
	private static int[] Service_IDs = new int[] {206, 207, 208, 201, 202, 205};

	void Start () {
		DataManager.initData ();
		if (Globe.CurChooseChapter == 0) {
			Globe.CurChooseChapter = 50;
		}
		UIEventListener.Get (btnAttack).onClick = OnAttackClick;
		UIEventListener.Get (btnReturn).onClick = OnReturnClick;
		UIEventListener.Get (btnBuySkill).onClick = OnBuySkillClick;
		uieffect.PlayIn ();
		chapteName.spriteName = "xgzym" + Globe.CurChooseChapter;
		chapteName.MakePixelPerfect ();
		// This is set after MakePixelPerfect, so the sprite shows at twice its native pixel size.
		chapteName.transform.localScale = new Vector3 (2f, 2f, 1f);
		skillNum.text = UserData.SkillAmount.ToString ();
		InitServiceList ();
	}

	void Update () {
		// Reads the key's held state only every fifth frame.
		if (Time.frameCount % 5 == 0) {
			EscChecker ();
		}
	}

	void InitServiceList() {
		for (int i = 0; i < Service_IDs.Length; i++) {
			int ID = Service_IDs [i];
			itemList [i].SetData (ID, false);
		}
	}

	void OnAttackClick(GameObject obj) {
		LevelMusicManager musicMgr = GameObject.FindGameObjectWithTag ("AudioManager").GetComponent<LevelMusicManager> ();
		musicMgr.PlayLayerSound(SoundLayerIndexEnum.ToFight, 0);
		UIEffect.Callback callback = delegate() {
			// 在这里开始战斗
			string battleID = ChapterManager.GetChapterBattleID(Globe.CurChooseChapter, Globe.CurrentGroup);
			// A null ID leaves the current scene loaded after the outro.
			if (battleID != null) {
				Globe.CurBattleID = battleID;
				Globe.loadName = "RetrainChapter";
				Application.LoadLevel ("Loading");
			}
		};
		uieffect.PlayOut (callback);
	}

	void OnReturnClick(GameObject obj) {
		LevelMusicManager musicMgr = GameObject.FindGameObjectWithTag ("AudioManager").GetComponent<LevelMusicManager> ();
		musicMgr.PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
		UIEffect.Callback callback = delegate() {
			Globe.loadName = "Chapter";
			Application.LoadLevel("Loading");
		};
		uieffect.PlayOut (callback);
	}

	void OnBuySkillClick(GameObject obj) {
		buySkillWindow.SetActive (true);
	}
	void EscChecker() {
		if (Input.GetKey ("escape")) {
			UIEffect.Callback callback = delegate() {
				Globe.loadName = "Chapter";
				Application.LoadLevel ("Loading");
			};
			uieffect.PlayOut (callback);
		}
	}
}
