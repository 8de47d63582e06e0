/*
 * Fills a purchase offer window on start and turns a buy click into a charge request.
 * AdManager.RandomGeneral, read in Start and again in OnBuyClick, picks the offer: a negative
 * value shows the logo version, and any other value shows that general's portrait, name and
 * prices. OnDisable refreshes an assigned skill panel with Globe.CurShowGeneralID.
 */
using UnityEngine;

public class ADWindow : MonoBehaviour
{
    public UISprite spriteHero;
    public UISprite spriteName;
    public UILabel lblRate;
    public UILabel lblDesc;
    public UILabel lblPrice;
    public UILabel lblOldPrice;
    public UISprite spriteLogo;

    public GameObject btnBuy;

    private ChargeController chargeControl;

    public GeneralSkillContent skillContent;

    // Use this for initialization
    void Start () {
        Globe.IsOpenedADWindow = true;

        chargeControl = GameObject.FindGameObjectWithTag("Charge").GetComponent<ChargeController>();
        UIEventListener.Get(btnBuy).onClick = OnBuyClick;

        int id = AdManager.RandomGeneral;
        if (id < 0)
        {
            lblRate.text = "3";
            spriteName.gameObject.SetActive(false);
            spriteHero.gameObject.SetActive(false);
            spriteLogo.gameObject.SetActive(true);

            lblDesc.text = "绝技使用30次!!!";
            lblOldPrice.text = "原价 ￥15.00";
        }
        else
        {
            lblRate.text = "1";
            // Sprite names are built from the id, e.g. id 12 gives "12-1" for the portrait and
            // "wjname-12" for the name.
            spriteHero.spriteName = id + "-1";
            spriteName.spriteName = "wjname-" + id;
            lblPrice.text = "￥5.00";
            lblOldPrice.text = "原价 ￥50.00";
        }
	}

    void OnBuyClick(GameObject obj)
    {
        if (AdManager.RandomGeneral >= 0)
        {
            UserSkillList skill = SkillManager.dicSkillList[AdManager.RandomGeneral];
            // Returns before charging, so the window stays open and only a message is queued.
            if (skill.SkillSumLevel >= 40)
            {
                InformationManager.AddImediatly(InformationEnum.Other, new string[] { "该武将的技能等级都已满级！" });
                return;
            }
        }
        chargeControl.DoCharge(500, ChargeType.SkillActivity);
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        if (skillContent != null)
        {
            skillContent.SetGeneral(Globe.CurShowGeneralID);
        }
    }
	
}
