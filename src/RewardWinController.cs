/*
 * Runs the settlement screen after a battle and hands out its rewards according to Globe.gamemode.
 * Start records force values, builds the reward queues and reports achievements. It then fills the
 * chapter, boss or defend panel, saving money and data as it goes. Chapter wins move on to the
 * equipment window while pieces are queued, and boss wins step through
 * BattleRewardManager.gettedMagics one piece at a time. Every path ends by loading the Loading
 * scene, with Globe.loadName naming the next scene.
 */
using UnityEngine;
using System;

public class RewardWinController : MonoBehaviour {
	/// <summary>
	/// 结算窗口
	/// </summary>
	public GameObject rewardWinObj;
	/// <summary>
	/// 得到装备的窗口
	/// </summary>
	public GameObject equipWinObj;
	/// <summary>
	/// 关卡结算界面
	/// </summary>
	public GameObject chapterRewardObj;
	/// <summary>
	/// 残章结算界面
	/// </summary>
	public GameObject magicRewardObj;
	/// <summary>
	/// 守沙作战结算界面
	/// </summary>
	public GameObject defendRewardObj;

	// 公共控件
	public UISprite mainGenHead;
	public GameObject btnContinue;
	public GameObject numPrefab;
	// 关卡结算界面控件
	public UIGrid ctxBattleReward;
	public UIGrid ctxChapterReward;
	public UIGrid ctxTotalReward;
	public UILabel txtBattleReward;
	public UILabel txtChapterReward;
	public ScrollLabelValue txtTotalReward;

	/// <summary>
	/// Filled by SetChapterReward and SetBattleGetReward; both must be set before SetTotalReward
	/// adds them, as Start does.
	/// </summary>
	int chapterPassReward;
	int battleGetReward;

	public UILabel txtMainForce;
	public ScrollLabelValue txtMainForceValue;
	public UILabel txtViceForce;
	public ScrollLabelValue txtViceForceValue;
	public UILabel txtGetForce;
	public UILabel txtGetForceValue;

	// 残章掉落界面控件
	public UISprite spriteMagicIcon;
	public UILabel txtPieceName;
	public UILabel txtMagicName;
	public UILabel txtPiecePurpose;
	public UILabel txtProgress;
	public UILabel txtMagicDesc;
	public UILabel txtPiecePrice;
	public GameObject btnPieceSell;

	// 守沙作战结算界面控件
	public UIGrid ctxPointReward;
	public UILabel txtTime;
	public UILabel txtK;
	public UIGrid ctxTotalMoneyReward;

	// Use this for initialization
	void Awake () {
		// The settlement window starts centred and the equipment window off to the right at x
		// 1500; OnContinueClick slides them.
		rewardWinObj.transform.position = new Vector3(0, 0, 0);
		equipWinObj.transform.position = new Vector3(1500, 0, 0);
	}

	void Start () {
		UIEventListener.Get(btnContinue).onClick = OnContinueClick;
		UIEventListener.Get(btnPieceSell).onClick = OnPieceSellClick;
		// Force values are read here, before any reward is saved. The chapter branch reads them
		// again afterwards as MaxValue, so the gain shown is the difference: 120 before and 135
		// after shows 15.
		txtMainForceValue.BaseValue = UserManager.CalculateGeneralForce(UserData.curGeneralsID);
		txtViceForceValue.BaseValue = UserManager.CalculateGeneralForce(UserData.CurViceGeneralID);
		// Called before the mode branches, which read BattleRewardManager's queues.
		BattleRewardManager.BuildGettedRewards();
		Globe.chapterStatus = 1;
		SetGenHead();
		// 处理成就
		foreach(int[] item in Globe.curBattleCompletedAchievement) {
			int result = AchievementManager.Do(item[0], item[1], false, item[2]);
			if(result != -1) {
				AchievementModel am = GameConfig.dicAchievementID[result];
				InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);
				// 称号成就
				if(am.RewardType == -1) {
					InformationManager.Add(InformationEnum.GetAchievement, new string[]{am.name});
				} else {
					InformationManager.Add(InformationEnum.GetAchievementReward, new string[]{am.name});
				}
			}
		}
		switch(Globe.gamemode) {
		case GameModeEnum.Chapter:
			// 关卡模式结算
			chapterRewardObj.SetActive(true);
			// Pass data is saved before the rewards below are shown and paid.
			ChapterManager.SaveChapterPassData(Globe.CurrentGroup, Globe.CurChooseChapter, Globe.CurBattleID);
			SetBattleGetReward();
			SetChapterReward();
			SetTotalReward();
			txtMainForce.text = GeneralManager.GetGeneralModel(UserData.curGeneralsID).name + TextManager.GetText(200115);
			txtMainForceValue.MaxValue = UserManager.CalculateGeneralForce(UserData.curGeneralsID);
			txtViceForce.text = GeneralManager.GetGeneralModel(UserData.CurViceGeneralID).name + TextManager.GetText(200115);
			txtViceForceValue.MaxValue = UserManager.CalculateGeneralForce(UserData.CurViceGeneralID);
			txtGetForceValue.text = (txtMainForceValue.MaxValue - txtMainForceValue.BaseValue).ToString();
			ChapterModel chapterModel = ChapterManager.GetChapterModel(Globe.CurChooseChapter);
			// Chapters flagged WEBaward also create a lottery key and post a notice.
			if(chapterModel.WEBaward) {
				LotteryDrawManager.CreateKey();
				InformationManager.Add(InformationEnum.Other, new string[]{TextManager.GetText(200116)});
			}
			break;
		case GameModeEnum.Boss:
			magicRewardObj.SetActive(true);
			// Every boss win pays a flat 1000, separate from any piece.
			UserManager.SaveMoney(1000);
			UserMaigcData umd = MagicManager.dicMagicData[8];
			// When the entry at key 8 has status -1 and amount below 1, one piece from
			// GetMagicPieceData(107, 1) is added to the queue before it is shown.
			if(umd.status == -1 && umd.amount < 1) {
				BattleRewardManager.gettedMagics.Add(MagicManager.GetMagicPieceData(107, 1));
			}
			SetMagicReward();
			break;
		case GameModeEnum.Defend :
			defendRewardObj.SetActive(true);
			SetDefendReward();
			break;
		}
		// 播放慰问音效
		GameController.GetMusic().PlayGeneralAudio(UserData.curGeneralsID, 4);
	}

	void SetGenHead() {
		GeneralsAssetModel gam = GeneralManager.GetGeneralAssset(UserData.curGeneralsID);
		mainGenHead.spriteName = gam.bodyImg;
	}

	void SetChapterReward() {
		// Reports chapter-completion achievements the same way Start reports battle ones.
		int achieveID = AchievementManager.Do(AchievementTypeEnum.ChapterCompleted, 1, false, Globe.CurChooseChapter);
		if(achieveID != -1) {
			AchievementModel am = GameConfig.dicAchievementID[achieveID];
			InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);
			// 称号成就
			if(am.RewardType == -1) {
				InformationManager.Add(InformationEnum.GetAchievement, new string[]{am.name});
			} else {
				InformationManager.Add(InformationEnum.GetAchievementReward, new string[]{am.name});
			}
		}
		ChapterModel cModel = ChapterManager.GetChapterModel(Globe.CurChooseChapter);
		if(cModel == null) {
			chapterPassReward = 0;
		} else {
			// CurChapterLevel 0 to 3 picks award1 to award4, each indexed by Globe.CurrentGroup
			// and parsed as an int. Any other level leaves the field as it was, starting at 0.
			switch(Globe.CurChapterLevel) {
			case 0:
				chapterPassReward = int.Parse(cModel.award1[Globe.CurrentGroup]);
				break;
			case 1:
				chapterPassReward = int.Parse(cModel.award2[Globe.CurrentGroup]);
				break;
			case 2:
				chapterPassReward = int.Parse(cModel.award3[Globe.CurrentGroup]);
				break;
			case 3:
				chapterPassReward = int.Parse(cModel.award4[Globe.CurrentGroup]);
				break;
			}
		}
		// Removes digit sprites from an earlier fill before building new ones.
		while(ctxChapterReward.GetChildList().Count > 0) {
			Destroy(ctxChapterReward.GetChild(0).gameObject);
		}
		int j = chapterPassReward.ToString().ToCharArray().Length - 1;
		foreach(char c in chapterPassReward.ToString().ToCharArray()) {
			GameObject sprNumObj =  (GameObject)Instantiate(numPrefab);
			sprNumObj.transform.parent = ctxChapterReward.transform;
			sprNumObj.transform.localScale = Vector3.one;
			// Counting down from the last index puts the first digit furthest left, so 123 puts 1
			// at -50, 2 at -25 and 3 at 0.
			sprNumObj.transform.localPosition = new Vector3((j - 0) * -25, 0, 0);
			NumSprite ns = sprNumObj.GetComponent<NumSprite>();
			ns.Num = int.Parse(c.ToString());
			j --;
		}
		txtChapterReward.text = chapterPassReward.ToString();
	}

	void SetBattleGetReward() {
		// The battle reward is entry 1 of UserData.dicResultCommon; without it the field keeps its
		// value, 0 on first use.
		if(UserData.dicResultCommon != null && UserData.dicResultCommon.ContainsKey(1)) {
			battleGetReward = UserData.dicResultCommon[1];
		}
		battleGetReward = (battleGetReward == 0) ? 0 : battleGetReward;
		while(ctxBattleReward.GetChildList().Count > 0) {
			Destroy(ctxBattleReward.GetChild(0).gameObject);
		}
		int i = 0;
		foreach(char c in battleGetReward.ToString().ToCharArray()) {
			GameObject sprNumObj =  (GameObject)Instantiate(numPrefab);
			sprNumObj.transform.parent = ctxBattleReward.transform;
			sprNumObj.transform.localScale = Vector3.one;
			// Digits run left to right from x 0, so 450 puts 4 at 0, 5 at 25 and 0 at 50.
			sprNumObj.transform.localPosition = new Vector3((i - 0) * 25, 0, 0);
			NumSprite ns = sprNumObj.GetComponent<NumSprite>();
			ns.Num = int.Parse(c.ToString());
			i ++;
		}
		txtBattleReward.text = battleGetReward.ToString();
	}

	void SetTotalReward() {
		txtTotalReward.BaseValue = 0;
		// BaseValue 0 and MaxValue set to the sum, e.g. 300 chapter plus 450 battle gives 750.
		txtTotalReward.MaxValue = chapterPassReward + battleGetReward;
		int totalParam = chapterPassReward + battleGetReward;
		while(ctxTotalReward.GetChildList().Count > 0) {
			Destroy(ctxTotalReward.GetChild(0).gameObject);
		}
		int i = 0;
		foreach(char c in totalParam.ToString().ToCharArray()) {
			GameObject sprNumObj =  (GameObject)Instantiate(numPrefab);
			sprNumObj.transform.parent = ctxTotalReward.transform;
			sprNumObj.transform.localScale = Vector3.one;
			sprNumObj.transform.localPosition = new Vector3((i - 0) * 25, 0, 0);
			NumSprite ns = sprNumObj.GetComponent<NumSprite>();
			ns.Num = int.Parse(c.ToString());
			i ++;
		}
		// Paid as soon as Start runs, not on Continue.
		UserManager.SaveMoney(totalParam);
		InformationManager.Add(InformationEnum.GetMoney, new string[]{totalParam.ToString()});
	}

	void SetMagicReward() {
		// Shows the head of the piece queue without removing it; OnContinueClick and
		// OnPieceSellClick remove it.
		if(BattleRewardManager.gettedMagics.Count > 0) {
			DoMoveMagicContentEffect();
			SetMagicData(BattleRewardManager.gettedMagics[0]);
		}
	}

	void DoMoveMagicContentEffect() {
		// Slides the piece panel out to x 665 and back to 0, each leg taking 0.2 s.
		TweenPosition tp = TweenPosition.Begin(magicRewardObj, 0.2f, new Vector3(665, 0, 0));
		tp.method = UITweener.Method.CubicEaseIn;
		EventDelegate.Set(tp.onFinished, delegate {
			TweenPosition tweenPos1 = TweenPosition.Begin(magicRewardObj, 0.2f, new Vector3(0, 0, 0));
			tweenPos1.method = UITweener.Method.CubicEaseOut;
		});
	}

	void SetMagicData(UserMaigcData umd) {
		// Saves the queue head, which is the piece SetMagicReward passes in as umd.
		MagicManager.SaveMagicPiece(BattleRewardManager.gettedMagics[0]);
		spriteMagicIcon.spriteName = umd.model.icon;
		txtPieceName.text = "碎片·" + umd.model.name;
		txtPieceName.color = ColorTools.GetEquipColor(umd.quality);;
		txtMagicName.text = umd.model.name;
		txtMagicName.color = ColorTools.GetEquipColor(umd.quality);;
		txtPiecePurpose.text = "用于合成" + umd.model.name;
		txtPiecePrice.text = umd.model.price.ToString();
		txtMagicDesc.text = umd.model.description;
		// Progress compares the player's owned count for this piece type with the count the model
		// needs.
		UserMaigcData myMagicData = MagicManager.dicMagicData[umd.type];
		txtProgress.text = myMagicData.amount + "/" + umd.model.amount;
		// Only a count above the need, e.g. 6/5, shows Sell instead of Continue; 5/5 still shows
		// Continue.
		if(myMagicData.amount > umd.model.amount) {
			// 已经合成
			txtProgress.color = new Color(126f/255, 229f/255, 4f/255);
			btnPieceSell.SetActive(true);
			btnContinue.SetActive(false);
		} else {
			// 未合成
			txtProgress.color = new Color(243f/255, 86f/255, 0);
			btnPieceSell.SetActive(false);
			btnContinue.SetActive(true);
		}
	}

	void SetDefendReward() {
		while(ctxPointReward.GetChildList().Count > 0) {
			Destroy(ctxPointReward.GetChild(0).gameObject);
		}
		// Score digits are right-aligned the same way as the chapter reward.
		int j = UserData.DefendScore.ToString().ToCharArray().Length - 1;
		foreach(char c in UserData.DefendScore.ToString().ToCharArray()) {
			GameObject sprNumObj =  (GameObject)Instantiate(numPrefab);
			sprNumObj.transform.parent = ctxPointReward.transform;
			sprNumObj.transform.localScale = Vector3.one;
			sprNumObj.transform.localPosition = new Vector3((j - 0) * -25, 0, 0);
			NumSprite ns = sprNumObj.GetComponent<NumSprite>();
			ns.Num = int.Parse(c.ToString());
			j --;
		}

		txtTime.text = Formula.IntToMinus_Second(UserData.DefendTime);
		// The shown coefficient is raised to at least 1, but the payout below uses the raw value.
		txtK.text = (UserData.DefendCoefficient < 1 ? 1 : UserData.DefendCoefficient).ToString();

		while(ctxTotalMoneyReward.GetChildList().Count > 0) {
			Destroy(ctxTotalMoneyReward.GetChild(0).gameObject);
		}
		// Payout is 35% of score times coefficient, truncated, e.g. 1000 at coefficient 2 gives
		// 700.
		int totalParam = (int)(UserData.DefendScore * UserData.DefendCoefficient * 0.35);
		j = totalParam.ToString().ToCharArray().Length - 1;
		foreach(char c in totalParam.ToString().ToCharArray()) {
			GameObject sprNumObj =  (GameObject)Instantiate(numPrefab);
			sprNumObj.transform.parent = ctxTotalMoneyReward.transform;
			sprNumObj.transform.localScale = Vector3.one;
			sprNumObj.transform.localPosition = new Vector3((j - 0) * -25, 0, 0);
			NumSprite ns = sprNumObj.GetComponent<NumSprite>();
			ns.Num = int.Parse(c.ToString());
			j --;
		}
		UserManager.SaveMoney(totalParam);
		InformationManager.Add(InformationEnum.GetMoney, new string[]{totalParam.ToString()});
		
		// The run's score, time, coefficient, payout and both generals are saved after the money.
		DefenderManager.SaveReward(UserData.DefendScore, UserData.DefendTime, 
		                           UserData.DefendCoefficient, totalParam, 
		                           UserData.curGeneralsID, UserData.CurViceGeneralID);
	}

	/// <summary>
	/// 继续点击
	/// </summary>
	/// <param name="obj">Object.</param>
	void OnContinueClick(GameObject obj) {
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
		switch(Globe.gamemode) {
			case GameModeEnum.Chapter:
				// With equipment queued, the equipment window is activated and slides in from x
				// 1500 while the settlement window slides out, both over 0.5 s.
				if(BattleRewardManager.gettedEquips.Count > 0) {
					equipWinObj.SetActive(true);
					TweenPosition.Begin(rewardWinObj, 0.5f, new Vector3(-1500, 0));
					TweenPosition.Begin(equipWinObj, 0.5f, new Vector3(0, 0));
				} else {
					// With nothing queued, this leaves straight for the chapter scene, the same
					// path EquipNewController takes when its queue empties.
					GameController.GetMusic().PlayAmbientSoundInRandom();
					MapControl mapControl = GameObject.FindGameObjectWithTag("MapManager").GetComponent<MapControl>();
					mapControl.Hide();
					Globe.lastScene = "BattleOver";
					Globe.loadName = "Chapter";
					Application.LoadLevel("Loading");
				}
				break;
			case GameModeEnum.Boss:
				// The first piece is removed only now, because SetMagicData and OnPieceSellClick
				// still read index 0. A win with no piece queued has none to remove.
				if(BattleRewardManager.gettedMagics.Count > 0) BattleRewardManager.gettedMagics.RemoveAt(0);
				if(BattleRewardManager.gettedMagics.Count > 0) {
					SetMagicReward();
				} else {
					GameController.GetMusic().PlayAmbientSoundInRandom();
					MapControl mapControl = GameObject.FindGameObjectWithTag("MapManager").GetComponent<MapControl>();
					mapControl.Hide();
					Globe.lastScene = "BattleOver";
					Globe.loadName = "Magic";
					Application.LoadLevel("Loading");
				}
				break;
			case GameModeEnum.Defend :
					// Defend wins always continue to the rank scene.
					GameController.GetMusic().PlayAmbientSoundInRandom();
					MapControl mapControl1 = GameObject.FindGameObjectWithTag("MapManager").GetComponent<MapControl>();
					mapControl1.Hide();
					Globe.lastScene = "BattleOver";
					Globe.loadName = "Rank";
					Application.LoadLevel("Loading");
				break;
		}
	}

	/// <summary>
	/// 拆碎片
	/// </summary>
	/// <param name="obj">Object.</param>
	void OnPieceSellClick(GameObject obj) {
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
		// Sells the queue head; SetMagicData shows this button when that piece's owned count
		// exceeds the need.
		UserMaigcData umd = BattleRewardManager.gettedMagics[0];
		int sellMoney = MagicManager.SellMagicPiece(umd.type);
		InformationManager.Add(InformationEnum.GetMoney, new string[]{sellMoney.ToString()});
		BattleRewardManager.gettedMagics.RemoveAt(0);
		// Then shows the next piece or leaves for the magic scene, as OnContinueClick does.
		if(BattleRewardManager.gettedMagics.Count > 0) {
			SetMagicReward();
		} else {
			GameController.GetMusic().PlayAmbientSoundInRandom();
			MapControl mapControl = GameObject.FindGameObjectWithTag("MapManager").GetComponent<MapControl>();
			mapControl.Hide();
			Globe.lastScene = "BattleOver";
			Globe.loadName = "Magic";
			Application.LoadLevel("Loading");
		}
	}
}
