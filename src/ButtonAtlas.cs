/*
 * Swaps a button sprite between a normal atlas and a gray atlas while keeping the sprite name read
 * in Awake, so both atlases must hold a sprite of that name.
 */
using UnityEngine;

public class ButtonAtlas : MonoBehaviour
{
    public UISprite sprite;

    UIAtlas enableAtlas;
    UIAtlas disableAtlas;
    string spriteName;

    void Awake()
    {
        spriteName = sprite.spriteName;
    }

    public bool enable
    {
        set
        {
            sprite.atlas = GetAtlas(value);
            sprite.spriteName = spriteName;
        }
    }

    /// <summary>
    /// Each atlas is loaded from Resources on first request and cached, so repeated toggles don't
    /// load it again.
    /// </summary>
    private UIAtlas GetAtlas(bool enable)
    {
        if (enable)
        {
            if (enableAtlas == null)
            {
                enableAtlas = Resources.Load("common_button", typeof(UIAtlas)) as UIAtlas;
            }
            return enableAtlas;
        }
        else
        {
            if (disableAtlas == null)
            {
                disableAtlas = Resources.Load("common_button_gray", typeof(UIAtlas)) as UIAtlas;
            }
            return disableAtlas;
        }
    }
}
