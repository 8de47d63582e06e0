/*
 * Popup for buying one skill point with money. It shows the price, the current money and the skill
 * amount, and the buy button deducts the price, adds one point and refreshes the labels. The
 * assigned skill camera is off while the popup is enabled and turned back on when it is disabled.
 */
using UnityEngine;
public class SkillBuyPopup : MonoBehaviour {

    public UILabel lblCost;
    public UILabel lblCurrent;
    public UILabel lblRefeshText;
    public GameObject btnBuy;
    public Camera skillCamera;

    // Use this for initialization
	void Start () {
        UIEventListener.Get(btnBuy).onClick = OnBuyClick;
        RefreshCost();
	}
    void OnEnable() {
        if (skillCamera != null) {
            skillCamera.gameObject.SetActive(false);
        }
    }
    void OnDisable() {
        if (skillCamera != null) {
            skillCamera.gameObject.SetActive(true);
        }
    }
    private void RefreshCost()
    {
        lblCost.text = Globe.Skill_Price.ToString();
        lblCurrent.text = UserData.Money.ToString();
        lblRefeshText.text = UserData.SkillAmount.ToString();
    }

    void OnBuyClick(GameObject obj)
    {       
        // The purchase happens only if money covers the price. For example, with money 500 and a
        // price of 300, money drops to 200 and the skill amount rises by one.
        if (UserData.Money >= Globe.Skill_Price)
        {
            UserManager.SaveMoney(-Globe.Skill_Price);
            UserManager.SaveSkillAmount(1);
            // The labels are reread from UserData after saving, so they show the updated totals.
            RefreshCost();
            InformationManager.AddImediatly(InformationEnum.Other, new string[] { TextManager.GetText(100090) });
            TalkingGameSDK.getInstance().Purchase("BuySkill", 1, Globe.Skill_Price);
        }
        else
        {
            // The sound type is set before the message is added, so the no-money message plays
            // with it.
            InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
            InformationManager.AddImediatly(InformationEnum.NoMoney, new string[] {});  
        }
    }
}
