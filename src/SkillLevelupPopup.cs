/*
 * Confirmation popup for upgrading one skill. SetUpgradeSkill stores the skill and shows its cost
 * and the player's money. The confirm button upgrades the skill through SkillManager for the
 * currently shown general, hides the popup, refreshes the skill window and the optional skill
 * content, and announces the new level. Opening and closing sounds play, and the skill camera is
 * hidden while the popup is enabled.
 */
using UnityEngine;

public class SkillLevelupPopup : MonoBehaviour {
    public UserSkillData upgradeSkill;
    public Camera skillCamera;
    public UILabel lblCost;
    public UILabel lblTotal;
    public GameObject popWindow;
    public SkillWindow skillWindo;
    public GeneralSkillContent skillContent;
    public GameObject btnConfirm;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(btnConfirm).onClick = OnBtnClick;
	}

    /// <summary>
    /// Must be called before confirming, because OnBtnClick reads upgradeSkill. A null skill leaves
    /// the cost label unchanged, while the money label is still updated.
    /// </summary>
    public void SetUpgradeSkill(UserSkillData usd)
    {
        upgradeSkill = usd;
        if (upgradeSkill != null)
        {
            lblCost.text = upgradeSkill.upgradeCost1.ToString();
        }
        lblTotal.text = UserData.Money.ToString();
    }

    void OnEnable()
    {
        GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.OpenWindow, 1);
        skillCamera.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.CloseWindow, 1);
        skillCamera.gameObject.SetActive(true);
    }

    void OnBtnClick(GameObject btn)
    {
        LevelMusicManager musicManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
        musicManager.PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
        // The stored skill is replaced by the returned data, so the message below shows the
        // upgraded name and level.
        upgradeSkill = SkillManager.DoUpgrade(Globe.CurShowGeneralID, upgradeSkill.skillID, upgradeSkill.Type);
        // Hiding the popup triggers OnDisable, which turns the skill camera back on before the
        // windows refresh.
        popWindow.SetActive(false);
        skillWindo.SetGeneral(Globe.CurShowGeneralID);
        if (skillContent != null)
        {
            skillContent.SetGeneral(Globe.CurShowGeneralID);
        }
        InformationManager.SetSoundType((int)WarningSound.SKILL_LEVEL_UP, 0);
        InformationManager.AddImediatly(InformationEnum.UpgradeSkill, new string[] { (GeneralManager.GetGeneralModel(Globe.CurShowGeneralID)).name, upgradeSkill.name, upgradeSkill.Level.ToString() });
        // The stored skill is cleared, so another confirm needs a fresh SetUpgradeSkill call.
        upgradeSkill = null;
    }
	
}
