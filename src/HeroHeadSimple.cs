/*
 * Fills a general's head with its name, its head image and a group-coloured effect. The group from
 * GeneralManager picks both the effect atlas loaded from Resources and the name prefix of the
 * sprite animation.
 */
using UnityEngine;

public class HeroHeadSimple : MonoBehaviour 
{
    public UILabel heroName;
    public UISprite heroSprite;
    public UISprite heroEffect;
    public SpriteAnimationNGUI sAnimation;

    public void SetGeneral(int generalID)
	{
        GeneralsModel general = GeneralManager.GetGeneralModel(generalID);
        GeneralsAssetModel asset = GeneralManager.GetGeneralAssset(generalID);
        
        // generalID must have both a model entry and an asset entry, since both are used directly.
        heroName.text = general.name;
        heroSprite.spriteName = asset.headImg;
        string atlasName = string.Empty;
        string animationPrex = string.Empty;
        int group = GeneralManager.GetGeneralGroup(generalID);
        // Groups 0 to 3 map to blue, green, red and yellow, and any other group leaves the atlas
        // name and the prefix empty.
        switch (group)
        {
            case 0:
                atlasName = "head_blue_effect";
                animationPrex = "Blue_";
                break;
            case 1:
                atlasName = "head_green_effect";
                animationPrex = "Green_";
                break;
            case 2:
                atlasName = "head_red_effect";
                animationPrex = "Red_";
                break;
            case 3:
                atlasName = "head_yellow_effect";
                animationPrex = "Yellow_";
                break;
        }
        UIAtlas atlas = Resources.Load(atlasName, typeof(UIAtlas)) as UIAtlas;
        heroEffect.atlas = atlas;
        sAnimation.spriteNamePrex = animationPrex;
	}

	
}
