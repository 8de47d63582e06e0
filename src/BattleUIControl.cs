/*
 * Keeps the skill button's count label in step with UserData.SkillAmount. The button gets the
 * lighter grey while any skill is left and the darker grey otherwise. InenableSkillButton forces
 * the dark tint whatever the count.
 */
using UnityEngine;


public class BattleUIControl : MonoBehaviour
{
    public UILabel lblSkillAmount;
    public GUITexture textureBtnSkill;

    Color oldColor;
    Color canUserColor;

    void Start()
    {
        canUserColor = new Color(0.5f, 0.5f, 0.5f);
        oldColor = new Color(0.1f, 0.1f, 0.1f);
    }

    public void init()
    {
        lblSkillAmount.text = UserData.SkillAmount.ToString();
        EnableSkillButton();
    }

    public void InenableSkillButton()
    {
        textureBtnSkill.color = oldColor;
        lblSkillAmount.text = UserData.SkillAmount.ToString();
    }

    public void EnableSkillButton()
    {
        lblSkillAmount.text = UserData.SkillAmount.ToString();

        if (UserData.SkillAmount > 0)
            textureBtnSkill.color = canUserColor;
        else
            textureBtnSkill.color = oldColor;

    }
}
