/*
 * Shows one row of a ranking list. Awake sets the rank number and a badge sprite from Rank, and
 * fills every other field with placeholder text. SetData later swaps the placeholders for a
 * UserDefendReward's generals, money and time.
 */
using UnityEngine;

public class RankItem : MonoBehaviour {

    public UISprite spriteRankLevel;
    public UILabel txtRank;
    public UISprite spriteMainGen;
    public UISprite spriteViceGen;
    public UILabel txtMainGen;
    public UILabel txtViceGen;
    public UILabel txtMoney;
    public UILabel txtTime;

    public GameObject mainGenSpriteBG;//主将头像背景框

    /// <summary>
    /// 排名
    /// </summary>
    public int Rank;

    public UserDefendReward data;

    void Awake() {
        // Rank is read only here, so it must be set before the object awakens. Changing it later
        // updates neither the label nor the badge.
        txtRank.text = Rank.ToString();
        // Ranks 1 to 3 each get their own badge. Any other value shares "bang4", including 0 and
        // negative numbers.
        if (Rank == 1)
        {
            spriteRankLevel.spriteName = "bang1";
        }
        else if (Rank==2)
        {
            spriteRankLevel.spriteName = "bang2";
        }
        else if (Rank == 3)
        {
            spriteRankLevel.spriteName = "bang3";
        }
        else
        {
            spriteRankLevel.spriteName = "bang4";
        }
        spriteMainGen.spriteName = string.Empty;
        spriteViceGen.spriteName = string.Empty;

        txtMainGen.text = "????";
        txtViceGen.text = "????";
        txtMoney.text = "--";
        txtTime.text = "00:00";

        // The background stays hidden until SetData gives the row real generals to frame.
        mainGenSpriteBG.SetActive(false);
    }

    public void SetData(UserDefendReward _data) {
        this.data = _data;
        mainGenSpriteBG.SetActive(true);
        // Sprite names are the general ID followed by "-4", so ID 12 becomes "12-4".
        spriteMainGen.spriteName = data.mainGenID + "-4";
        spriteViceGen.spriteName = data.viceGenID + "-4";
        // Names come from GeneralManager's model for each ID. SetData leaves the rank label and
        // badge as Awake set them.
        txtMainGen.text = GeneralManager.GetGeneralModel(data.mainGenID).name;
        txtViceGen.text = GeneralManager.GetGeneralModel(data.viceGenID).name;
        txtMoney.text = data.totalmoney.ToString();
        txtTime.text = Formula.IntToMinus_Second(data.time);
    }
}
