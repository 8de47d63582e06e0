/*
 * Num sets the value and the sprite named after its decimal text, while writing num directly
 * leaves the sprite unchanged.
 */
using UnityEngine;

public class NumSprite : MonoBehaviour
{
    public int num;

    public UISprite imgSprite;


    public int Num
    {
        get { return num; }
        set
        {
            num = value;
            imgSprite.spriteName = value.ToString();
        }
    }

}
