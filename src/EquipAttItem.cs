/*
 * Shows one equipment attribute as a type label, a matching background sprite and a "+value" text,
 * and Clean blanks all three.
 */
using UnityEngine;

public class EquipAttItem : MonoBehaviour
{
    public UILabel lblType;
    public UILabel lblValue;
    public UISprite bg;

    public void SetAttData(int type, int value)
    {
        // Fields are cleared first, so a type outside 1 to 6 leaves the label and background empty
        // while the value is still shown.
        lblType.text = string.Empty;
        lblValue.text = string.Empty;
        bg.spriteName = string.Empty;

        switch (type)
        {
            case 1:
                lblType.text = "攻击";
                bg.spriteName = "zdjs-sx-gj";
                break;

            case 2:
                lblType.text = "防御";
                bg.spriteName = "zdjs-sx-fy";
                break;

            case 3:
                lblType.text = "怒气";
                bg.spriteName = "zdjs-sx-ll";
                break;

            case 4:
                lblType.text = "生命";
                bg.spriteName = "zdjs-sx-sm";
                break;

            case 5:
                lblType.text = "破防";
                bg.spriteName = "zdjs-sx-pf";
                break;

            case 6:
                lblType.text = "速度";
                bg.spriteName = "zdjs-sx-sd";
                break;
        }
        // The value is written for every type, e.g. 15 shows as "+15".
        lblValue.text = "+" + value;
    }

    public void Clean()
    {
        lblType.text = string.Empty;
        lblValue.text = string.Empty;
        bg.spriteName = string.Empty;
    }
}
