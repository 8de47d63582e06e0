/*
 * Runs the main menu scene. It wires click and drag handlers onto the items and the scroll view,
 * then polls every fifth frame for a change of centred item. On a change it plays a scroll sound,
 * has every item restyle itself relative to the new centre, updates the description text and
 * cross-fades the background art. Clicks go to the item's DoClick, and on success the remaining
 * items slide out; Escape exits the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuController : MonoBehaviour
{
    public UICenterOnChild centerOnChild;

    public List<MainMenuItem> itemList;


    public UILabel lblDesc;
    public float lblDesc_Y = -55;

    public UILabel lblVersion;

    public UISprite menu_bg;
    public UISprite menu_wj;

    public GameObject menu_bg_content;

    public GameObject btnMoreGame;
    public GameObject btnAbout;

    public GameObject testContent;

    /// <summary>
    /// Last centred item seen by Update. It is null until the first poll, which is why the scroll
    /// sound is skipped that time.
    /// </summary>
    private GameObject centerItem;
    private Vector3 lblPosition;

    /// <summary>
    /// Set once the delayed intro of the description label has run; until then Update and
    /// swithSprite leave the label's position alone.
    /// </summary>
    private bool isShow;

    private UIScrollView scrollView;

    public GameObject btnMenuToSignReward;

    public GameObject aboutContent;

    /// <summary>
    /// Counts sampled frames since the last Escape exit. Starting at 10 lets the first sampled
    /// Escape through.
    /// </summary>
    private int frameCount = 10;

    // Use this for initialization
    void Start()
    {
        // Music and ambient sound start only while the flag is unset. Setting it makes later runs
        // of Start skip this.
        if (!DataManager.Is_FirstLoad)
        {
            DataManager.Is_FirstLoad = true;

            GameController.GetMusic().PlayLayerSound(0, 0);
            GameController.GetMusic().PlayAmbientSoundInRandom(-1);
        }

        btnAbout.SetActive(false);
        btnMoreGame.SetActive(false);

        scrollView = GameObject.Find("MenuScrollView").GetComponent<UIScrollView>();
        scrollView.onDragStarted = OnDragStart;
        scrollView.onDragFinished = OnDragFinish;

        centerOnChild.onCenter = onCenterEvent;

        // The label starts transparent at y -80, and DelayShowDesc raises it to lblDesc_Y after
        // 0.6 s.
        lblPosition = lblDesc.transform.localPosition;
        TweenAlpha.Begin(lblDesc.gameObject, 0f, 0f);
        lblPosition.y = -80f;
        TweenPosition.Begin(lblDesc.gameObject, 0f, lblPosition);

        foreach (MainMenuItem item in itemList)
        {
            UIEventListener.Get(item.gameObject).onClick = OnItemClick;
        }

        UIEventListener.Get(btnMenuToSignReward).onClick = OnRewardEnterClick;

        lblVersion.text = "V " + DataManager.bundleVersion;
        StartCoroutine(DelayShowDesc());
    }

    IEnumerator DelayShowDesc()
    {
        yield return new WaitForSeconds(0.6f);

        isShow = true;
        TweenAlpha.Begin(lblDesc.gameObject, 0.2f, 1f);
        lblPosition.y = lblDesc_Y;
        TweenPosition.Begin(lblDesc.gameObject, 0.2f, lblPosition);
    }

    void Update()
    {
        // All work here runs only on every fifth frame.
        if (Time.frameCount % 5 != 0)
        {
            return;
        }

        frameCount ++;
        // Escape needs frameCount above 10. After an exit request, at least 11 more sampled frames
        // (about 55 frames) must pass before another is accepted.
        if (Input.GetKey("escape") && frameCount > 10)
        {
            UserManager.ExitGame();
            frameCount = 0;
        }

        GameObject item_obj = centerOnChild.centeredObject;

        // Same centred item: only make sure the label sits at lblDesc_Y once the intro has shown
        // it.
        if (centerItem == item_obj)
        {
            if (isShow && lblPosition.y != lblDesc_Y)
            {
                TweenAlpha.Begin(lblDesc.gameObject, 0.2f, 1f);
                lblPosition.y = lblDesc_Y;
                TweenPosition.Begin(lblDesc.gameObject, 0.2f, lblPosition);
            }
            return;
        }

        if (centerItem != null)
        {
            GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Scroll, 1);
        }

        centerItem = item_obj;

        foreach (MainMenuItem item in itemList)
        {
            // Every item restyles against the new centre, including the centred one, which falls
            // in the nearest band.
            item.RefreshItemPosition(centerItem.GetComponent<MainMenuItem>());
        }

        swithSprite(centerItem.GetComponent<MainMenuItem>().menu);
    }

    void swithSprite(int itemID)
    {
        lblDesc.text = GetDescByItem(itemID);
        // The background content fades out over 0.2 s, and its sprites are swapped only when that
        // fade finishes, then faded back in over 0.3 s. EventDelegate.Set replaces any earlier
        // finish handler, so rapid changes apply only the latest itemID.
        TweenAlpha tweenAlpha = TweenAlpha.Begin(menu_bg_content, 0.2f, 0f);
        EventDelegate.Set(tweenAlpha.onFinished, delegate () {
            SetMenuContent(itemID);
            TweenAlpha.Begin(menu_bg_content, 0.3f, 1f);
        });

        if (isShow)
        {
            lblPosition.y = lblDesc_Y;
            TweenPosition.Begin(lblDesc.gameObject, 0.2f, lblPosition);
        }
    }

    void SetMenuContent(int menu)
    {
        // Picks the background and character sprites for each menu index. Indexes 2 and 5 share
        // one pair and 1 and 6 share another; unknown values keep the current sprites.
        switch (menu)
        {
            case 0:
                menu_bg.spriteName = "zjm-bg5";
                menu_wj.spriteName = "zjm-wj5";
                break;
            case 1:
                menu_bg.spriteName = "zjm-bg2";
                menu_wj.spriteName = "zjm-wj2";
                break;
            case 2:
                menu_bg.spriteName = "zjm-bg7";
                menu_wj.spriteName = "zjm-wj7";
                break;
            case 3:
                menu_bg.spriteName = "zjm-bg3";
                menu_wj.spriteName = "zjm-wj3";
                break;
            case 4:
                menu_bg.spriteName = "zjm-bg6";
                menu_wj.spriteName = "zjm-wj6";
                break;
            case 5:
                menu_bg.spriteName = "zjm-bg7";
                menu_wj.spriteName = "zjm-wj7";
                break;
            case 6:
                menu_bg.spriteName = "zjm-bg2";
                menu_wj.spriteName = "zjm-wj2";
                break;
            default:
                break;
        }
    }

    void onCenterEvent(GameObject obj)
    {
        GameObject item_obj = centerOnChild.centeredObject;

        if (centerItem == item_obj)
        {
            return;
        }

        // Snaps the label to the cached position with no tween when centring lands on a new item
        // before Update has noticed it.
        TweenPosition.Begin(lblDesc.gameObject, 0f, lblPosition);
    }

    void OnItemClick(GameObject obj)
    {
        MainMenuItem item = obj.GetComponent<MainMenuItem>();
        // DoClick returns false for a non-centred or locked item, and then nothing else happens.
        bool click = item.DoClick();

        if (click)
        {
            foreach (MainMenuItem each in itemList)
            {
                if (each != item)
                {
                    // The clicked item is skipped because it runs its own blink and zoom.
                    each.ExitScene();
                }
            }

            GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Selected, 1);
        }
    }


    void OnRewardEnterClick(GameObject obj)
    {
        // Goes straight to the Loading scene with no exit animation.
        Globe.loadName = "SignReward";

        Application.LoadLevel("Loading");

    }

    void OnDragStart()
    {
        TweenAlpha.Begin(lblDesc.gameObject, 0f, 0f);
    }

    void OnDragFinish()
    {
        TweenAlpha.Begin(lblDesc.gameObject, 0.2f, 1f);

        // Recenter snaps the scroll view to a child after dragging, and Update then picks that
        // child up as the new centre.
        centerOnChild.Recenter();
    }

    void OnAboutClick(GameObject obj)
    {
        aboutContent.SetActive(true);
    }

    void OnMoreGameClick(GameObject obj)
    {
        UserManager.MoreGame();
    }

    string GetDescByItem(int menu)
    {
        string desc = string.Empty;
        switch (menu)
        {
            case 0:
                desc = TextManager.GetText(100002);
                break;
            case 1:
                desc = TextManager.GetText(110006);
                break;
            case 2:
                desc = TextManager.GetText(100004);
                break;
            case 3:
                desc = TextManager.GetText(100003);
                break;
            case 4:
                desc = TextManager.GetText(100001);
                break;
            case 5:
                desc = TextManager.GetText(100005);
                break;

            case 6:
                // Matches the sprite choice made for menu 6 in MainMenuItem.Awake.
                if (Globe.LotteryDraw_UnLock)
                {
                    desc = TextManager.GetText(110007);
                }
                else
                {
                    desc = TextManager.GetText(110008);
                }
                break;
            default:
                break;
        }

        // Unknown menu values yield an empty string.
        return desc;
    }
}
