/*
 * Marks one choice in a numbered option group as selected or not. Selecting it shows its selector
 * object and turns the label black; deselecting hides the selector and gives the label a fixed
 * brown tone.
 */
using UnityEngine;

public class LabelOption: MonoBehaviour
{
    public int optionGroup;
    public int optionValue;
    public GameObject selector;
    public UILabel lblText;

    private bool isClick = false;
    public bool IsClick
    {
        get
        {
            return isClick;
        }

        set
        {
            // The flag is stored before the visuals change, and both selector and lblText must be
            // assigned.
            isClick = value;
            if (value)
            {
                selector.SetActive(true);
                lblText.color = new Color(0f, 0f, 0f);
            }
            else
            {
                selector.SetActive(false);
                lblText.color = new Color(100f / 255f, 91f / 255f, 74f / 255f);
            }
        }
    }
}
