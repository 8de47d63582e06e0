/*
 * Drives the three action buttons of the new-equipment window: keep, replace or sell the piece
 * currently shown. EquipNewController hands in each piece through SetNewEquipData, and
 * EquipOldController sets oldEquip whenever an icon in the general's list is selected. Each action
 * updates the general's equipment, refreshes the list and calls StartCompareEquip, which shows the
 * next queued piece or leaves the scene.
 */
using UnityEngine;

public class EquipButtonController : MonoBehaviour {
	public GameObject btnSave;
	public GameObject btnReplace;
	public GameObject btnSell;

	public EquipListController resController;
	public EquipNewController enController;

	/// <summary>
	/// Piece picked in the general's list and the one Replace sells; EquipOldController sets it
	/// from outside.
	/// </summary>
	public UserEquipModel oldEquip;
	public UserEquipModel showEquip;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(btnSave).onClick = OnSaveClick;
		UIEventListener.Get(btnReplace).onClick = OnReplaceClick;
		UIEventListener.Get(btnSell).onClick = OnSellClick;
	}

	public void SetNewEquipData(UserEquipModel uem) {
		showEquip = uem;
		SetButtonStatus(uem);
	}

	/// <summary>
	/// 设置按钮显示，检查当前武整是否有空位
	/// </summary>
	/// <param name="uem">Uem.</param>
	void SetButtonStatus(UserEquipModel uem) {
		// Exactly one of Save and Replace is visible: Save when the piece's owner has a free slot,
		// Replace otherwise.
		UserEquipList uel = EquipManager.GetGeneralEquips(uem.generalID);
		if(uel.hasEmptySlot()) {
			btnReplace.SetActive(false);
			btnSave.SetActive(true);
		} else {
			btnReplace.SetActive(true);
			btnSave.SetActive(false);
		}
	}

	/// <summary>
	/// 保存按钮
	/// </summary>
	/// <param name="saveButton">Save button.</param>
	void OnSaveClick(GameObject saveButton) {
		if(showEquip != null) {
			EquipManager.PickupEquip(showEquip);
			// Puts the piece on only when the general has no piece in use; otherwise it just joins
			// the list.
			if(EquipManager.GetGeneralUseEquip(showEquip.generalID) == null) {
				EquipManager.EquipOn(showEquip.generalID, showEquip);
			}
			resController.RefreshByNewEquip(showEquip.generalID);
			// Cleared before asking for the next piece, so with an empty queue a second click does
			// nothing.
			showEquip = null;
			enController.StartCompareEquip();
		}
	}
	
	/// <summary>
	/// 替换按钮
	/// </summary>
	/// <param name="replaceButton">Replace button.</param>
	void OnReplaceClick(GameObject replaceButton) {
		// Requires a picked old piece with a nonzero equipID; the list treats equipID 0 as no
		// piece.
		if(showEquip != null && oldEquip != null && oldEquip.equipID != 0) {
			int sellMoney = EquipManager.SellEquip(oldEquip);
			InformationManager.Add(InformationEnum.GetMoney, new string[]{sellMoney.ToString()});
			oldEquip = null;
			EquipManager.PickupEquip(showEquip);
			// As with keep, the new piece is put on when the sold one was the piece in use.
			if(EquipManager.GetGeneralUseEquip(showEquip.generalID) == null) {
				EquipManager.EquipOn(showEquip.generalID, showEquip);
			}
			resController.RefreshByNewEquip(showEquip.generalID);
			showEquip = null;
			enController.StartCompareEquip();
		}
	}


	/// <summary>
	/// 卖出按钮
	/// </summary>
	/// <param name="sellButton">Sell button.</param>
	void OnSellClick(GameObject sellButton) {
		if(showEquip == null) {
			return;
		}
		// Sells the shown new piece itself, leaving the general's own pieces as they were.
		int sellMoney = EquipManager.SellEquip(showEquip);
		InformationManager.Add(InformationEnum.GetMoney, new string[]{sellMoney.ToString()});
		resController.RefreshByNewEquip(showEquip.generalID);
		showEquip = null;
		enController.StartCompareEquip();
	}
}
