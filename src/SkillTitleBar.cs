/*
 * One tab in the skill tab row. It shows a skill's level and switches the background and level
 * sprites between a selected look and a normal look. The background depth is saved in Start,
 * raised to 75 while selected, and restored on deselect or Clean.
 */
using UnityEngine;
public class SkillTitleBar : MonoBehaviour {

    public UILabel txtLevel;
    public UISprite levelSprite;
    public UISprite bgSprite;
    /// <summary>
    /// Passed by the controller to the description panel and to SkillPlayer as the attack type to
    /// show.
    /// </summary>
    public int type;
    public bool isClicked;
    public UserSkillData skillData;
    public int defaultDepth;
	// Use this for initialization
	void Start () {
        // The depth set on the sprite is saved so that deselecting or cleaning can restore it.
        defaultDepth = bgSprite.depth;
	}

    public void SetClicked(bool _isClick)
    { 
        isClicked = _isClick;
        if (isClicked)
        {
            bgSprite.spriteName = "tankuang-tabs-xz";
            bgSprite.depth = 75;
            levelSprite.spriteName = "jinenglv-di-xz";
        }
        else
        {
            bgSprite.spriteName = "tankuang-tabs-zc";
            bgSprite.depth = defaultDepth; 
            levelSprite.spriteName = "jinenglv-di-normol";
        }
    }

    public void SetData(UserSkillData data)
    {
        skillData = data;
        txtLevel.text = data.Level.ToString();
    }

    /// <summary>
    /// Returns the bar to the unselected look and drops its skill data and level text.
    /// </summary>
    public void Clean()
    {
        isClicked = false; 
        txtLevel.text = string.Empty;
        skillData = null;
        bgSprite.spriteName = "tankuang-tabs-zc";
        levelSprite.spriteName = "jinenglv-di-normol";
        bgSprite.depth = defaultDepth;        
    }
}
