/*
 * Displays a general's head and name sprites whenever HeroID is set, and opens a child window for
 * that general on click. Setting HeroID while Globe.NeedToUpgrade is on also opens the child
 * window, with a different argument, and then clears the flag.
 */
using UnityEngine;

public class HeroHead : MonoBehaviour
{
    private int heroID;
    private bool isChoosed;
    public UISprite heroIcon;
    public UISprite heroName;
    public SpriteAnimationNGUI sAnimation;

    public ChildWindow childWindow;


    public int HeroID
    {
        get
        {
            return heroID;
        }
        set
        {
            heroID = value;
            display();
            if (Globe.NeedToUpgrade)
            {
	            if (childWindow != null)
	            {
	                Globe.CurShowGeneralID = heroID;
	                childWindow.Show(2);
	            }
	            // The flag is cleared even without a child window, so only the first assignment
	            // after it is set acts on it.
	            Globe.NeedToUpgrade = false;
            }

        }
    }

    private void display()
    {
        GeneralsAssetModel model = GeneralManager.GetGeneralAssset(heroID);
        if (model == null)
        {
            return;
        }
        heroIcon.spriteName = model.headImg;
        heroName.spriteName = model.nameImg;
        heroName.MakePixelPerfect();

        heroName.transform.localScale = new Vector3(2, 2, 1);
    }

    void OnClick()
    {
        if (childWindow != null)
        {
            Globe.CurShowGeneralID = heroID;
            childWindow.Show(1);
        }
    }
}
