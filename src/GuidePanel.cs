/*
 * Shows a tutorial card for a chapter: ShowGuide maps a chapter id to a guide type and opens the
 * panel, and Show fills the picture, title and text from the type and page index. Three types
 * (Weapon, HuntBossMode, DefendMode) have several pages and show left and right arrows, while the
 * others are single pages with index -1. Both arrows share one handler that wraps the page index
 * around, and closing goes through the PopupWindowEffect on the same object.
 */
using UnityEngine;

public class GuidePanel : MonoBehaviour
{
    public UILabel txtGuideName;
    public UITexture guideTxture;
    public UILabel txtGuideDesc;

    public GameObject btnClose;
    public GameObject btnLeft;
    public GameObject btnRight;

    /// <summary>
    /// These hold the type and page currently shown, and OnBtnSwithClick reads both to work out the
    /// next page.
    /// </summary>
    GuideType showType;
    int showIndex;

    void Start()
    {
        // Both arrows use the same handler, which tells them apart by comparing the clicked object
        // with btnLeft.
        UIEventListener.Get(btnClose).onClick = OnCloseClick;
        UIEventListener.Get(btnLeft).onClick = OnBtnSwithClick;
        UIEventListener.Get(btnRight).onClick = OnBtnSwithClick;
    }

    /// <summary>
    /// Only chapters 1, 3, 4, 5, 6, 7, 9, 11 and 13 have a guide. Any other id returns early and
    /// leaves the panel's active state unchanged, and paged types start at page 0.
    /// </summary>
    public void ShowGuide(int chapterID)
    {
        switch (chapterID)
        {
            case 1:
                Show(GuideType.UpgradeBullet);
                break;
            case 4:
                Show(GuideType.Critical);
                break;
            case 3:
                Show(GuideType.GeneralChange);
                break;
            case 6:
                Show(GuideType.BuyAttribute);
                break;
            case 9:
                Show(GuideType.UpgradeSkill);
                break;
            case 7:
                Show(GuideType.Weapon, 0);
                break;
            case 13:
                Show(GuideType.UpgradePassive);
                break;
            case 11:
                Show(GuideType.HuntBossMode, 0);
                break;
            case 5:
                Show(GuideType.DefendMode, 0);
                break;
            default:
                return;
        }
        // If the panel was inactive, enabling it here runs the PopupWindowEffect open animation
        // with the card already filled.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// An index of -1 marks a single-page guide, and SetGuideTxture and GetGuidePrompt ignore the
    /// index for those types.
    /// </summary>
    void Show(GuideType type, int index = -1)
    {
        showType = type;
        showIndex = index;
        // Texture, title and body are all set again on every call, page turns included.
        SetGuideTxture(type, index);
        txtGuideName.text = GetGuideName(type);
        txtGuideDesc.text = GetGuidePrompt(type, index);
        // Arrows appear only for the paged types, so arrows left over from an earlier paged guide
        // are hidden for single-page ones.
        if (type == GuideType.Weapon 
            || type == GuideType.HuntBossMode 
            || type == GuideType.DefendMode)
        {
            btnLeft.SetActive(true);
            btnRight.SetActive(true);
        }
        else
        {
            btnLeft.SetActive(false);
            btnRight.SetActive(false);
        }
    }

    void OnCloseClick(GameObject obj)
    {
        // Close animates the panel out and deactivates it after the tween duration, instead of
        // hiding it at once.
        PopupWindowEffect windowEffect = gameObject.GetComponent<PopupWindowEffect>();
        windowEffect.Close();
    }

    void OnBtnSwithClick(GameObject obj)
    {
        // Ignores arrow clicks while a single-page guide is shown.
        if (showType != GuideType.Weapon
            && showType != GuideType.HuntBossMode
            && showType != GuideType.DefendMode)
        {
            return;
        }

        // max is the last page index: Weapon and HuntBossMode have pages 0 to 2, and DefendMode
        // has pages 0 to 1.
        int max = 0;
        if (showType == GuideType.Weapon)
        {
            max = 2;
        }
        if (showType == GuideType.HuntBossMode)
        {
            max = 2;
        }
        if (showType == GuideType.DefendMode)
        {
            max = 1;
        }

        // Left steps back and right steps forward, and both wrap: on Weapon, left from 0 goes to 2
        // and right from 2 goes to 0.
        if (obj == btnLeft)
        {
            if (showIndex == 0)
            {
                showIndex = max;
            }
            else
            {
                showIndex--;
            }
        }
        else
        {
            if (showIndex == max)
            {
                showIndex = 0;
            }
            else
            {
                showIndex++;
            }
        }
        Show(showType, showIndex);
        // Needs an object tagged AudioManager in the scene to play the page-turn sound.
        LevelMusicManager audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
        audioManager.PlayLayerSound(SoundLayerIndexEnum.Scroll, 2);
    }

    /// <summary>
    /// Loads the picture for the type from Resources under UI/guide, picking a numbered file for
    /// paged types. An index with no matching file leaves the old texture in place.
    /// </summary>
    void SetGuideTxture(GuideType type, int index = -1)
    {
        switch (type)
        {
            case GuideType.UpgradeBullet:
                guideTxture.mainTexture = (Texture)Resources.Load("UI/guide/UpgradeBullet");
                break;
            case GuideType.Critical:
                guideTxture.mainTexture = (Texture)Resources.Load("UI/guide/Critical");
                break;
            case GuideType.GeneralChange:
                guideTxture.mainTexture = (Texture)Resources.Load("UI/guide/GeneralChange");
                break;
            case GuideType.BuyAttribute:
                guideTxture.mainTexture = (Texture)Resources.Load("UI/guide/BuyAttribute");
                break;
            case GuideType.UpgradeSkill:
                guideTxture.mainTexture = (Texture)Resources.Load("UI/guide/UpgradeSkill");
                break;
            case GuideType.Weapon:
                // Weapon pages 0, 1 and 2 map to Weapon1, Weapon2 and Weapon3, one above the
                // index.
                if (index == 0)
                {
                    guideTxture.mainTexture = (Texture)Resources.Load("UI/guide/Weapon1");
                }
                else if (index == 1)
                {
                    guideTxture.mainTexture = (Texture)Resources.Load("UI/guide/Weapon2");
                }
                else if (index == 2)
                {
                    guideTxture.mainTexture = (Texture)Resources.Load("UI/guide/Weapon3");
                }
                break;
            case GuideType.UpgradePassive:
                guideTxture.mainTexture = (Texture)Resources.Load("UI/guide/UpgradePassive");
                break;
            case GuideType.HuntBossMode:
                if (index == 0)
                {
                    guideTxture.mainTexture = (Texture)Resources.Load("UI/guide/HuntBoss1");
                }
                else if (index == 1)
                {
                    guideTxture.mainTexture = (Texture)Resources.Load("UI/guide/HuntBoss2");
                }
                else if (index == 2)
                {
                    guideTxture.mainTexture = (Texture)Resources.Load("UI/guide/HuntBoss3");
                }
                break;
            case GuideType.DefendMode:
                if (index == 0)
                {
                    guideTxture.mainTexture = (Texture)Resources.Load("UI/guide/DefendMode1");
                }
                else if (index == 1)
                {
                    guideTxture.mainTexture = (Texture)Resources.Load("UI/guide/DefendMode2");
                }
                break;
        }
    }

    /// <summary>
    /// Looks up the body text for a type and page through TextManager. A paged type with an index
    /// outside its pages, or an unknown type, gives an empty string.
    /// </summary>
    string GetGuidePrompt(GuideType type, int index = -1)
    {
        switch (type)
        {
            case GuideType.UpgradeBullet:
                return TextManager.GetText(100110);
            case GuideType.Critical:
                return TextManager.GetText(100111);
            case GuideType.GeneralChange:
                return TextManager.GetText(100112);
            case GuideType.BuyAttribute:
                return TextManager.GetText(100113);
            case GuideType.UpgradeSkill:
                return TextManager.GetText(100114);
            case GuideType.Weapon:
                if (index == 0)
                {
                    return TextManager.GetText(100115);
                }
                else if (index == 1)
                {
                    return TextManager.GetText(100116);
                }
                else if (index == 2)
                {
                    return TextManager.GetText(100117);
                }
                return string.Empty;
            case GuideType.UpgradePassive:
                return TextManager.GetText(100118);
            case GuideType.HuntBossMode:
                if (index == 0)
                {
                    return TextManager.GetText(100119);
                }
                else if (index == 1)
                {
                    return TextManager.GetText(100120);
                }
                else if (index == 2)
                {
                    return TextManager.GetText(100121);
                }
                return string.Empty;
            case GuideType.DefendMode:
                if (index == 0)
                {
                    return TextManager.GetText(100122);
                }
                else if (index == 1)
                {
                    return TextManager.GetText(100123);
                }
                return string.Empty;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Title text depends only on the type, so every page of a paged guide shares one title.
    /// </summary>
    string GetGuideName(GuideType type)
    {
        switch (type)
        {
            case GuideType.UpgradeBullet:
                return TextManager.GetText(100101);
            case GuideType.Critical:
                return TextManager.GetText(100102);
            case GuideType.GeneralChange:
                return TextManager.GetText(100103);
            case GuideType.BuyAttribute:
                return TextManager.GetText(100104);
            case GuideType.UpgradeSkill:
                return TextManager.GetText(100105);
            case GuideType.Weapon:
                return TextManager.GetText(100106);
            case GuideType.UpgradePassive:
                return TextManager.GetText(100107);
            case GuideType.HuntBossMode:
                return TextManager.GetText(100108);
            case GuideType.DefendMode:
                return TextManager.GetText(100109);
            default:
                return string.Empty;
        }
    }
}
