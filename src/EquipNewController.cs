/*
 * Shows, one at a time, the equipment pieces queued in BattleRewardManager.gettedEquips. Each
 * shown piece is taken off the queue and passed to EquipButtonController for the buttons. Its
 * owner's list is then refreshed, which also selects a piece for EquipOldController to compare.
 * When the queue runs out it leaves for the chapter scene through the Loading scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipNewController : MonoBehaviour {
	public EquipListController equipScroll;
	public GameObject curContentWin;
	public EquipIconWithNoName equipIcon;
	public UILabel equipOwner;
	public UILabel equipName;
	public UILabel equipBaseAttak;
	public UILabel equipSellPrice;
	public HeroHeadSimple genHead;
	public EquipButtonController btnController;

	public List<EquipAttItem> itemList;

	/// <summary>
	/// Runs each time the object is enabled, so every activation shows the next queued piece; Awake
	/// has already blanked the panel on first use.
	/// </summary>
	private void OnEnable() {
		StartCompareEquip();
	}

	void Awake() {
		CleanAll();
	}

	public void StartCompareEquip() {
		if(BattleRewardManager.gettedEquips.Count > 0 ) {
			DoMoveEffect();
			SetShowEquipData(BattleRewardManager.gettedEquips[0]);
			BattleRewardManager.gettedEquips.RemoveAt(0);
		} else {
			GameController.GetMusic().PlayAmbientSoundInRandom();
			MapControl mapControl = GameObject.FindGameObjectWithTag("MapManager").GetComponent<MapControl>();
			mapControl.Hide();
			Globe.lastScene = "BattleOver";
			Globe.loadName = "Chapter";
			Application.LoadLevel("Loading");
		}
	}

	void DoMoveEffect() {
		// Slides out to x 950 in 0.2 s, then back to x 300 in another 0.2 s, so the new data
		// appears to arrive.
		TweenPosition tp = TweenPosition.Begin(gameObject, 0.2f, new Vector3(950, -50, 0));
		tp.method = UITweener.Method.CubicEaseIn;
		EventDelegate.Set(tp.onFinished, delegate {
			TweenPosition tweenPos1 = TweenPosition.Begin(gameObject, 0.2f, new Vector3(300, -50, 0));
			tweenPos1.method = UITweener.Method.CubicEaseOut;
		});
	}

	void SetShowEquipData(UserEquipModel uem) {
		if(uem == null) {
			return;
		}
		btnController.SetNewEquipData(uem);
		equipIcon.SetData(uem);
		equipOwner.text = GeneralManager.GetGeneralModel(uem.generalID).name;
		equipName.text = uem.model.name;
		equipName.color = ColorTools.GetEquipColor(uem.quality);
		genHead.SetGeneral(uem.generalID);
		equipBaseAttak.text = uem.model.atk.ToString();
		equipSellPrice.text = uem.model.price.ToString();
		CleanAttContent();
		EquipAttItem item;
		// Slot i goes to itemList[i]; type 0 marks an unused slot and leaves its row cleared.
		for(int i = 0; i < uem.randomType.Length; i ++) {
			if(uem.randomType[i] == 0) {
				continue;
			}
			item = itemList[i];
			item.SetAttData(uem.randomType[i], uem.randomAtt[i]);
		}

		// Last step: the list refresh selects an icon and so sets btnController.oldEquip for this
		// piece's general.
		equipScroll.RefreshByNewEquip(uem.generalID);
	}

	void CleanAttContent() {
		foreach(EquipAttItem item in itemList) {
			item.Clean();
		}
	}

	void CleanAll() {
		equipIcon.Clean();
		equipOwner.text = string.Empty;
		equipName.text = string.Empty;
		equipBaseAttak.text = string.Empty;
		equipSellPrice.text = string.Empty;
		foreach(EquipAttItem item in itemList) {
			item.Clean();
		}
	}
}
