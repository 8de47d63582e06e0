/*
 * Animates one entry of the scrolling main menu and acts on taps. Awake parks its sprite off
 * screen, and Start launches a staggered slide-in. MenuController calls RefreshItemPosition
 * whenever a new entry is centred, and this styles the entry by its distance from that centre. A
 * tap on the centred entry writes the chosen mode and scene into Globe, blinks the sprite, zooms
 * it out and loads the Loading scene.
 */
using System.Collections;
using UnityEngine;

public class MainMenuItem : MonoBehaviour
{
    public UISprite sprite;

    public int menu = 1;

    public int targetX;

    public float waittime;

    /// <summary>
    /// Number of fade-out/fade-in blinks that DoTweenAlpha plays. It is counted down in place, so a
    /// later run finds it at zero and skips the blinks.
    /// </summary>
    private int clickTweenTimes = 4;
    private float start_x;
    private UICenterOnChild menuCenterOnChild;

    private string o_spriteName;
    private int centerMenu;
    private bool isTween = false;

    /// <summary>
    /// Horizontal step per distance band: each band farther from the centre shifts the sprite a
    /// further 30 units left.
    /// </summary>
    private float circle_x = -30f;

    void Awake()
    {
        // Zero-duration tweens snap the sprite off screen and transparent at once. isTween then
        // keeps RefreshItemPosition from moving it until the slide-in has progressed.
        TweenPosition.Begin(sprite.gameObject, 0f, new Vector3(-1280, 0, 0));
        TweenAlpha.Begin(sprite.gameObject, 0f, 0f);
        isTween = true;

        // Menu 6 shows one of two sprites depending on the lottery unlock flag. This runs before
        // Start caches the name, so the chosen sprite becomes the base name.
        if (menu == 6)
        {
            if (Globe.LotteryDraw_UnLock)
            {
                sprite.spriteName = "zjm-gwcj";
            }
            else
            {
                sprite.spriteName = "zjm-tcyx";
            }
        }
    }

    void Start()
    {
        // Cached base name: the centred state appends "-a" to it, and every other band restores
        // it.
        o_spriteName = sprite.spriteName;
        menuCenterOnChild = GameObject.Find("ItemContent").GetComponent<UICenterOnChild>();

        StartCoroutine(TweenItem());
    }

    public void RefreshItemPosition(MainMenuItem centetItem)
    {
        // The distance between this item and the centred one picks one of four bands: up to 20
        // counts as centred, then up to 200, up to 300, and beyond. For example, a distance of 250
        // gives alpha 0.7, scale 0.5 and x of start_x minus 60.
        float distance = Vector3.Distance(centetItem.transform.localPosition, this.transform.localPosition);
        if (distance <= 20)
        {
            sprite.spriteName = o_spriteName + "-a";
            TweenAlpha.Begin(sprite.gameObject, 0.05f, 1f);
            TweenScale.Begin(sprite.gameObject, 0.05f, new Vector3(0.9f, 0.9f, 1f));
            // Position is left alone while isTween is set, so the entrance slide is not
            // overridden.
            if (!isTween)
            {
                TweenPosition.Begin(sprite.gameObject, 0.05f, new Vector3(start_x, 0, 0));
            }
        }
        else if (distance <= 200)
        {
            sprite.spriteName = o_spriteName;
            TweenAlpha.Begin(sprite.gameObject, 0.05f, 0.85f);
            TweenScale.Begin(sprite.gameObject, 0.05f, new Vector3(0.6f, 0.6f, 1f));
            if (!isTween)
            {
                TweenPosition.Begin(sprite.gameObject, 0.05f, new Vector3(start_x + circle_x, 0, 0));
            }
        }
        else if (distance <= 300)
        {
            sprite.spriteName = o_spriteName;
            TweenAlpha.Begin(sprite.gameObject, 0.05f, 0.7f);
            TweenScale.Begin(sprite.gameObject, 0.05f, new Vector3(0.5f, 0.5f, 1f));
            if (!isTween)
            {
                TweenPosition.Begin(sprite.gameObject, 0.05f, new Vector3(start_x + circle_x + circle_x, 0, 0));
            }
        }
        else
        {
            sprite.spriteName = o_spriteName;
            TweenAlpha.Begin(sprite.gameObject, 0.05f, 0.55f);
            TweenScale.Begin(sprite.gameObject, 0.05f, new Vector3(0.4f, 0.4f, 1f));
            if (!isTween)
            {
                TweenPosition.Begin(sprite.gameObject, 0.05f, new Vector3(start_x + circle_x + circle_x + circle_x, 0, 0));
            }
        }

        // Remembered so that DoClick can tell whether this item is the centred one.
        centerMenu = centetItem.menu;
    }

    public bool DoClick()
    {
        // A tap on an item that is not centred only scrolls it to the centre and reports failure;
        // a second tap then activates it.
        if (centerMenu != menu)
        {
            menuCenterOnChild.CenterOn(this.gameObject.transform);
            return false;
        }

        switch (menu)
        {
            case 0:
                Globe.gamemode = GameModeEnum.Chapter;
                Globe.loadName = "Character";
                break;
            case 1:
                // Defend mode needs maxPassChapterID to reach its unlock threshold. Otherwise a
                // locked notice and a sound play, and no scene change starts.
                if (UserData.maxPassChapterID >= LockFunctionEnum.DefendMode)
                {
                    Globe.gamemode = GameModeEnum.Defend;
                    Globe.loadName = "Character";
                }
                else
                {
                    InformationManager.AddImediatly(InformationEnum.LockedDefendMode);
                    GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.InfoNormal, 1);
                    return false;
                }
                break;
            case 2:
                if (UserData.maxPassChapterID >= LockFunctionEnum.HuntBossMode)
                {

                    Globe.gamemode = GameModeEnum.Boss;
                    Globe.loadName = "Character";
                }
                else
                {
                    InformationManager.AddImediatly(InformationEnum.LockedHuntMode);
                    GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.InfoNormal, 1);
                    return false;
                }
                break;
            case 3:
                Globe.lastScene = "Menu";
                Globe.loadName = "Achievement";
                break;
            case 4:
                Globe.loadName = "Option";
                break;
            case 5:
                Globe.loadName = "EmpList";
                break;
            case 6:
                // Without the lottery unlock this entry calls ExitGame, and the code still goes on
                // to the blink and scene switch below.
                if (Globe.LotteryDraw_UnLock)
                {
                    Globe.loadName = "LotteryDraw";
                }
                else
                {
                    UserManager.ExitGame();
                }
                break;
            default:
                break;
        }

        // Returning true tells the caller to slide the other items out. The scene change itself
        // happens at the end of the coroutine chain started here.
        StartCoroutine(DoTweenAlpha());

        return true;
    }

    IEnumerator TweenItem()
    {
        yield return new WaitForSeconds(waittime);

        // Items with different waittime values slide in one after another.
        TweenPosition.Begin(sprite.gameObject, 0.3f, new Vector3(targetX, 0f, 0f)).method = UITweener.Method.CircEaseOut;

        StartCoroutine(TweenFinished());
    }

    IEnumerator TweenFinished()
    {
        // isTween clears 0.1 s after the slide starts; from then on RefreshItemPosition may move
        // the sprite.
        yield return new WaitForSeconds(0.1f);
        isTween = false;
    }

    IEnumerator DoTweenAlpha(float delaytime = 0.05f)
    {
        yield return new WaitForSeconds(0.1f);

        // With the default 4 blinks at 0.05 s per half, blinking takes 0.4 s. Adding the 0.1 s
        // lead-in and the 0.5 s wait in SwitchScene, the scene loads about one second after the
        // click.
        while (clickTweenTimes > 0)
        {
            TweenAlpha.Begin(sprite.gameObject, delaytime, 0f);
            yield return new WaitForSeconds(delaytime);
            TweenAlpha.Begin(sprite.gameObject, delaytime, 1);
            yield return new WaitForSeconds(delaytime);

            clickTweenTimes--;
        }

        StartCoroutine(SwitchScene());
    }

    IEnumerator SwitchScene()
    {
        // Centring the pivot makes the 5x zoom grow from the sprite's middle rather than from an
        // edge.
        sprite.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Center;
        TweenScale.Begin(sprite.gameObject, 0.3f, new Vector3(5f, 5f, 1f));
        TweenAlpha.Begin(sprite.gameObject, 0.15f, 0f);

        yield return new WaitForSeconds(0.5f);

        Application.LoadLevel("Loading");
    }

    public void ExitScene()
    {
        StartCoroutine(ExitSceneEffect());
    }

    IEnumerator ExitSceneEffect()
    {
        // Waits half the entrance delay, so items leave in the same stagger order they arrived in.
        yield return new WaitForSeconds(waittime / 2);

        TweenPosition.Begin(sprite.gameObject, 0.5f, new Vector3(-1280, 0, 0)).method = UITweener.Method.CubicEaseIn;
        TweenAlpha.Begin(sprite.gameObject, 0.5f, 0f);
    }
}
