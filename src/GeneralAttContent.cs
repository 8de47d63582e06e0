/*
 * Fills a general's description and five attribute bars from the general's model. The
 * add-attribute button is shown only once UserData.maxPassChapterID reaches
 * LockFunctionEnum.BuyAttribute. Each SetGeneral call rebinds the button, clears the previous
 * general and keeps the new data in ugd. The click handler reads ugd and opens the attribute shop
 * window with argument 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeneralAttContent : MonoBehaviour
{
    public UILabel lblGenDesc;
    public List<GeneralAttItem> items;
    public GameObject btnAddAtt;
    public ChildWindow attShopWindow;
    public UISprite spriteBG;

    UserGeneralData ugd;

    public void SetGeneral(int generalID)
    {
        UIEventListener.Get(btnAddAtt).onClick = OnBtnClick;
        Clean();

        ugd = GeneralManager.GetGenDataByGeneralID(generalID);

        // With no data or no model, the panel is left cleared and the button state is not changed.
        if (ugd == null || ugd.model == null)
        {
            return;
        }

        lblGenDesc.text = ugd.model.desc;

        // Items are matched by list position, so items must hold at least five entries in this
        // attribute order.
        items[0].SetValue(ugd.model.hp);
        items[1].SetValue(ugd.model.wakan);
        items[2].SetValue(ugd.model.attack);
        items[3].SetValue(ugd.model.defend);
        items[4].SetValue(ugd.model.defendbreak);

        if (UserData.maxPassChapterID >= LockFunctionEnum.BuyAttribute)
        {
            this.btnAddAtt.SetActive(true);
            this.spriteBG.spriteName = "xrjm-tongyongkuang";
        }
        else
        {
            this.btnAddAtt.SetActive(false);
        }
    }

    void OnBtnClick(GameObject clickObj)
    {
        // Plays a sound and does not open the shop when no general is shown, or the shown general
        // is neither usable nor unlocked by achievement.
        if (ugd == null || (!ugd.canUse && !GeneralManager.IsGeneralUnlockAchiev(Globe.CurShowGeneralID)))
        {
            InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
            return;
        }
        attShopWindow.Show(2);
    }

    void Clean()
    {
        ugd = null;
        this.lblGenDesc.text = string.Empty;
        foreach (GeneralAttItem item in items)
        {
            item.Clean();
        }
    }
}
