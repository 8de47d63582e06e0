/*
 * Builds one sign-in reward row. Awake parses rewardString into rewardData, and Start then binds
 * each entry to the icon, label and click target that share its index. GetReward grants every
 * entry through the matching manager and shows its check object. SetGettedStaus shows the check
 * objects without granting anything. rewardData exists only after Awake, so every other method
 * depends on Awake having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignRewardItem : MonoBehaviour {

    /// <summary>
    /// The icons, names, rewardObjs and gouObjs lists are indexed in step with rewardData. Each
    /// list needs at least as many elements as rewardData has entries.
    /// </summary>
    public List<UISprite> icons;

    public List<UILabel> names;

    public List<GameObject> gouObjs;

    public List<GameObject> nameObjs;

    public List<SignReward> rewardObjs;

    public GameObject haloObj;

    /// <summary>
    /// Each string is "type,amount". For example, "1,500" becomes Money with an amount of 500.
    /// </summary>
    public List<string> rewardString;//数据

    public Dictionary<SignRewardType,int> rewardData;

    void Awake() {
        rewardData = new Dictionary<SignRewardType, int>();
        foreach (var item in rewardString)
        {
            string[] strs = item.Split(',');
            // Codes outside 1 to 5 become Money through GetType. A repeated type makes Add throw,
            // so each type can appear at most once. A string with no comma, or with a non-numeric
            // part, also throws.
            rewardData.Add(GetType(int.Parse(strs[0])),int.Parse(strs[1]));
        }
    }

    void Start()
    {
        // Entry i goes to icons[i], names[i] and rewardObjs[i]. GetReward counts through the same
        // enumeration, so its check objects line up with these slots.
        int i = 0;
        foreach (var item in rewardData)
        {
            icons[i].spriteName = GetSpriteName(item.Key);
            names[i].text = GetNameByType(item.Key, item.Value);
            // The slot keeps a copy of the entry, which OnRewardClick reads to choose its prompt
            // text.
            rewardObjs[i].rewardKeyValue = item;
            // Assigning onClick replaces any handler already on that slot.
            UIEventListener.Get(rewardObjs[i].gameObject).onClick = OnRewardClick;
            i++;
        }
    }

    public void SetGettedStaus()
    {
        // Marks every slot as claimed but grants no rewards.
        for (int i = 0; i < rewardData.Count ; i++)
        {            
            gouObjs[i].SetActive(true);
        }
    }

    public void GetReward()
    {
        int i = 0;
        foreach (var item in rewardData)
        {
            switch (item.Key)
            {
                case SignRewardType.Money:
                    UserManager.SaveMoney(item.Value);
                    break;
                case SignRewardType.General:
                    GeneralManager.DoUnlockGeneral(item.Value);
                    // For General entries the value is a general ID, not an amount. It is used
                    // both to unlock the general and to look up the name shown in the message.
                    InformationManager.Add(InformationEnum.UnlockGeneral, new string[] { GeneralManager.GetGeneralModel(item.Value).name });
                    break;
                case SignRewardType.MagicPiece:
                    // The fixed 115 matches the "115" sprite that GetSpriteName uses for
                    // MagicPiece. The entry's value is passed as the second argument.
                    MagicManager.SaveMagicPiece(MagicManager.GetMagicPieceData(115, item.Value));
                    // The "{0}" in the text is replaced by the amount. For example, an amount of 3
                    // puts "3" in its place.
                    InformationManager.Add(InformationEnum.Other, new string[] { TextManager.GetText(200110).Replace("{0}", item.Value.ToString()) });
                    break;
                case SignRewardType.Skill:
                    UserManager.SaveSkillAmount(item.Value);
                    InformationManager.Add(InformationEnum.GetSkillByAchievement, new string[] { item.Value.ToString() });
                    break;
                case SignRewardType.Attribute:
                    GeneralManager.SaveGeneralGettedAllAtt(item.Value);
                    InformationManager.Add(InformationEnum.BuyAttribute, new string[] { TextManager.GetText(200109), item.Value.ToString() });
                    break;
                default:
                    break;
            }            
            gouObjs[i].SetActive(true);
            i++;
        }
    }

    public void Shine()
    {
        haloObj.SetActive(true);
    }

    private void OnRewardClick(GameObject obj) 
    {
        SignReward reward = obj.GetComponent<SignReward>();
        GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked,1);

        // A type with no case here keeps stId at 0, and 0 is still passed to GetText.
        int stId = 0;
        switch (reward.rewardKeyValue.Key)
        {
            case SignRewardType.Money:
                stId = 200100;
                break;
            case SignRewardType.General:
                stId = 200104;
                break;
            case SignRewardType.MagicPiece:
                stId = 200103;
                break;
            case SignRewardType.Skill:
                stId = 200101;
                break;
            case SignRewardType.Attribute:
                stId = 200102;
                break;
            default:
                break;
        }

        InformationManager.AddImediatly(InformationEnum.Other, new string[]{TextManager.GetText(stId)});
    }

    /// <summary>
    /// Maps config codes 1 to 5 to reward types. Every other code falls back to Money.
    /// </summary>
    private SignRewardType GetType(int value) {
        switch (value)
        {
            case 1:
            return SignRewardType.Money;
            case 2:
            return SignRewardType.General;
            case 3:
            return SignRewardType.MagicPiece;
            case 4:
            return SignRewardType.Skill;
            case 5:
            return SignRewardType.Attribute;
            default:
            return SignRewardType.Money;
        }
    }

    private string GetSpriteName(SignRewardType type) {
        switch (type)
        {
            case SignRewardType.Money:
                return "jinbi";
            case SignRewardType.General:
                return "zhaoyun";
            case SignRewardType.MagicPiece:
                return "115";
            case SignRewardType.Skill:
                return "jueji";
            case SignRewardType.Attribute:
                return "shuxing";
            default:
                return "jinbi";
        }
    }

    /// <summary>
    /// Builds the label by adding the amount to the fetched text. General shows no number because
    /// its value is an ID. Attribute adds a "+", so an amount of 3 reads as the text followed by
    /// "+3".
    /// </summary>
    private string GetNameByType(SignRewardType type,int value) {
        switch (type)
        {
            case SignRewardType.Money:
                return TextManager.GetText(200105) + value; 
            case SignRewardType.General:
                return TextManager.GetText(200106);  
            case SignRewardType.MagicPiece:
                return TextManager.GetText(200107) + value; 
            case SignRewardType.Skill:
                return TextManager.GetText(200108) + value; 
            case SignRewardType.Attribute:
                return TextManager.GetText(200109) + "+" + value; 
            default:
                return "jinbi";
        }
    }
}
