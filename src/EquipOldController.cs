/*
 * Fills the comparison panel with the piece selected in EquipListController and records it as the
 * piece Replace will sell.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipOldController : MonoBehaviour {
	public EquipIconWithNoName equipIcon;
	public UILabel equipOwner;
	public GameObject equipNameObj;
	public UILabel equipName;
	public UILabel equipBaseAttak;
	public UILabel equipSellPrice;
	public EquipButtonController btnController;

	public List<EquipAttItem> itemList;

	void Awake() {
		CleanData();
	}

	public void SetChooseEquip(UserEquipModel uem) {
		// A null piece blanks the panel but leaves btnController.oldEquip as it was.
		if(uem == null) {
			CleanData();
			return;
		}
		btnController.oldEquip = uem;
		equipIcon.SetData(uem);
		equipOwner.text = GeneralManager.GetGeneralModel(uem.generalID).name;
		equipNameObj.SetActive(true);
		equipName.text = uem.model.name;
		equipName.color = ColorTools.GetEquipColor(uem.quality);
		equipBaseAttak.text = uem.model.atk.ToString();
		equipSellPrice.text = uem.model.price.ToString();
		CleanAttContent();
		EquipAttItem item;
		// Attribute rows follow the same slot layout as EquipNewController, skipping type 0.
		for(int i = 0; i < uem.randomType.Length; i ++) {
			if(uem.randomType[i] == 0) {
				continue;
			}
			item = itemList[i];
			item.SetAttData(uem.randomType[i], uem.randomAtt[i]);
		}
	}
	void CleanAttContent() {
		foreach(EquipAttItem item in itemList) {
			item.Clean();
		}
	}

	public void CleanData() {
		equipIcon.Clean();
		equipOwner.text = string.Empty;
		// Unlike the new-piece panel, an empty panel shows 0 for attack and price and hides the
		// name.
		equipNameObj.SetActive(false);
		equipBaseAttak.text = "0";
		equipSellPrice.text = "0";
		CleanAttContent();
	}
}
