/*
 * Shows one general's equipment as a grid of icons, with a description panel and buttons to equip,
 * unequip or sell the selected item. SetGeneral fills the icons from EquipManager and then picks a
 * selection through ClickNotify. ClickNotify highlights that icon, passes its data to the
 * description panel and calls SetButtonData, which decides which buttons show. The equip, unequip
 * and sell handlers change data through EquipManager and then call SetGeneral again to rebuild the
 * grid. The general id and the selected icon are the state these methods share, and Start must run
 * first so the listeners and popup effect are in place.
 */
using UnityEngine;
using System.Collections.Generic;
public class EquipWindow : MonoBehaviour {

    public List<EquipIcon> iconList;
    public EquipDescrition equipDescription;
    public UISprite btnIconSprte;
    public GameObject btnEquipOn;
    public GameObject btnEquipDown;
    public GameObject btnSell;
    public ScrollLabelValue txtForce;
    public bool isActive;

    /// <summary>
    /// Taken from this same GameObject in Start; Close depends on it being set.
    /// </summary>
    PopupWindowEffect popWin;
    int general;
    /// <summary>
    /// Kept across SetGeneral calls, so a refresh keeps the same slot selected while that slot
    /// still holds equipment.
    /// </summary>
    EquipIcon selectIcon;

	// Use this for initialization
	void Start () {
        popWin = gameObject.GetComponent<PopupWindowEffect>();
        SetListener();
	}

    private void SetListener()
    {
        foreach (EquipIcon icon in iconList)
        {
            UIEventListener.Get(icon.gameObject).onClick = OnIconClick;
        }
        UIEventListener.Get(btnEquipOn).onClick = OnBtnEquipClick;
        // Both buttons share one handler, which decides between equipping and unequipping by
        // comparing the selected item with the general's equipped item.
        UIEventListener.Get(btnEquipDown).onClick = OnBtnEquipClick;
        UIEventListener.Get(btnSell).onClick = OnSellClick;
    }

    public void SetGeneral(int generalID)
    {
        general = generalID;
        // Every icon is cleared first, so slots past the end of the new list show as empty.
        CleanEquipList();
        UserEquipList list = EquipManager.GetGeneralEquips(generalID);
        if (list == null) return;

        EquipIcon firstIcon = null;

        // Icon i shows equipment i; firstIcon records the first slot that received non-null data.
        for (int i = 0; i < list.listEquip.Count; i++)
        {
            EquipIcon icon = iconList[i];
            icon.SetEquipData(list.listEquip[i]);
            if (firstIcon == null && icon.equipData != null)
            {
                firstIcon = icon;
            }
        }

        // Selection falls back in order: the previous selection if it still holds equipment, then
        // the first filled slot, then slot 0 even when empty. In the empty case SetButtonData
        // hides all buttons. After a sale selectIcon is null, so the first filled slot is chosen.
        if (selectIcon != null && selectIcon.equipData != null)
        {
            ClickNotify(selectIcon);
        }
        else if (firstIcon != null)
        {
            ClickNotify(firstIcon);
        }
        else
        {
            ClickNotify(iconList[0]);
        }
    }

    private void SetButtonData()
    {
        // An empty slot allows no action, so all three buttons are hidden.
        if (selectIcon.equipData == null)
        {
            btnEquipDown.SetActive(false);
            btnEquipOn.SetActive(false);
            btnSell.SetActive(false);
            return;
        }
        btnSell.SetActive(true);
        UserEquipModel equipModel = EquipManager.GetGeneralUseEquip(general);
        // Reference comparison between the manager's in-use model and the icon's data: the
        // equipped item shows the unequip button, any other item shows the equip button.
        if (equipModel == selectIcon.equipData)
        {
            btnEquipDown.SetActive(true);
            btnEquipOn.SetActive(false);
        }
        else
        {
            btnEquipOn.SetActive(true);
            btnEquipDown.SetActive(false);
        }
    }

    void OnEnable()
    {
        isActive = true;
    }

    void OnDisable()
    {
        isActive = false;
        // TweenAlpha with zero duration and target 0 makes the window transparent at once, so the
        // next opening starts from invisible.
        TweenAlpha.Begin(gameObject, 0, 0);
    }
    /// <summary>
    /// 调用关闭动画，动画会执行OnDisable()方法。不要直接隐藏本物体
    /// </summary>
    public void Close()
    {
        popWin.Close();
    }

    public void ClickNotify(EquipIcon clickIcon)
    {
        // The previous icon is unhighlighted before switching; clickIcon itself must not be null.
        if (selectIcon != null)
        {
            selectIcon.SetSelector(false);
        }
        selectIcon = clickIcon;
        selectIcon.SetSelector(true);
        equipDescription.SetClickEquip(selectIcon.equipData);
        SetButtonData();
    }

    void OnIconClick(GameObject iconObj)
    { 
        LevelMusicManager musicManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
        musicManager.PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
        ClickNotify(iconObj.GetComponent<EquipIcon>());
    }

    private void CleanEquipList()
    {
        foreach (EquipIcon icon in iconList)
        {
            icon.Clean();
        }
        equipDescription.Clean();
    }

    void OnBtnEquipClick(GameObject obj)
    { 
        LevelMusicManager musicManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
        musicManager.PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
        if (selectIcon == null || selectIcon.equipData == null) return;

        // This is the same test as SetButtonData: if the selected item is the one in use, the
        // click unequips it, otherwise it equips it.
        UserEquipModel equipModel = EquipManager.GetGeneralUseEquip(selectIcon.equipData.generalID);
        if (equipModel == selectIcon.equipData)
        {
            EquipManager.EquipDown(general, selectIcon.equipData);                        
            musicManager.PlayLayerSound(SoundLayerIndexEnum.AboutWeapon, 2);
        }
        else
        {
            EquipManager.EquipOn(general, selectIcon.equipData);            
            musicManager.PlayLayerSound(SoundLayerIndexEnum.AboutWeapon, 2);
        }
        // The rebuild keeps selectIcon, so the same slot stays selected with updated buttons, and
        // the force label receives the recalculated maximum.
        SetGeneral(general);        
        txtForce.MaxValue = UserManager.CalculateGeneralForce(general);
    }

    void OnSellClick(GameObject obj)
    {
        LevelMusicManager musicManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
        musicManager.PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
        if (selectIcon == null || selectIcon.equipData == null) return;
        // Items with status 1 are not sold; a text message is shown instead and nothing changes.
        if (selectIcon.equipData.status == 1)
        {
            InformationManager.AddImediatly(InformationEnum.Other, new string[] { TextManager.GetText(200120) });            
            return;
        }
        // SellEquip returns the money gained, which is shown in the GetMoney message.
        int money = EquipManager.SellEquip(selectIcon.equipData);
        InformationManager.AddImediatly(InformationEnum.GetMoney, new string[] { money.ToString() });
        // Clearing the selection makes SetGeneral pick the first filled slot instead of
        // reselecting the slot that was just emptied.
        selectIcon = null;
        SetGeneral(general);
    }
}
