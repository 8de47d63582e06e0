/*
 * Stores a number and shows the sprite named after its decimal text, e.g. 7 shows sprite "7".
 */
using UnityEngine;

public class NumPanel : MonoBehaviour
{
    private int num;

    public UISprite numSprite;
    public UISprite sprite1;
    public UISprite sprite2;

    public int Num
    {
        get { return num; }
        set
        {
            num = value;
            numSprite.spriteName = value.ToString();
        }
    }

    
}
