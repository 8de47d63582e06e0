/*
 * Shows a general's pieces as a row of icons and keeps one icon selected, passing its data to
 * EquipOldController for the side-by-side view.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipListController : MonoBehaviour {
	public EquipOldController oldEquipContrller;
	public List<EquipIcon> items;
	EquipIcon lastClickIcon;

	void Awake() {
		foreach(EquipIcon item in items) {
			UIEventListener.Get(item.gameObject).onClick = OnIconClick;
		}
	}

	public void RefreshByNewEquip(int generalID) {
		UserEquipList uel = EquipManager.GetGeneralEquips(generalID);
		if(uel == null) {
			return;
		}
		clearEquips();
		EquipIcon firstEquipedIcon = null;
		// Icon i shows piece i, so items needs at least as many icons as the list has pieces.
		for(int i = 0; i < uel.listEquip.Count; i ++) {
			EquipIcon item = items[i];
			item.SetEquipData(uel.listEquip[i]);
			//第一个装备了的武器设置为默认选中状态
			if((firstEquipedIcon == null) && (uel.listEquip[i].equipID != 0)) {
				firstEquipedIcon = item;
			}
		}

		// With IDs 0, 12, 7 the second icon is selected; with no piece at all, the first icon is.
		if(firstEquipedIcon != null) {
			OnIconClick(firstEquipedIcon.gameObject);
		} else {
			OnIconClick(items[0].gameObject);
		}
	}

	void OnIconClick(GameObject iconObj) {
		if(lastClickIcon != null) {
			lastClickIcon.SetSelector(false);
		}
		EquipIcon icon = iconObj.GetComponent<EquipIcon>();
		lastClickIcon = icon;
		lastClickIcon.SetSelector(true);
		oldEquipContrller.SetChooseEquip(icon.equipData);
	}

	/// <summary>
	/// 清空并设置为缺失状态
	/// </summary>
	void clearEquips() {
		foreach(EquipIcon item in items) {
			item.Clean();
		}
	}
}
