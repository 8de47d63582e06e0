/*
 * Shows the main and vice generals as two heads. When clicking is allowed, a click swaps which
 * head sits in front at full size, while the other moves back at 0.6 scale.
 */
using UnityEngine;

public class GeneralHeadController : MonoBehaviour
{
    public HeroHead curChooseHead;
    public HeroHead backHead;

    public bool canClick;

    Vector3 showPosition;
    Vector3 backPosition;

    void Start()
    {
        showPosition = new Vector3(-43, -22, 0);
        backPosition = new Vector3(103, 23, 0);

        curChooseHead.HeroID = UserData.curGeneralsID;
        backHead.HeroID = UserData.CurViceGeneralID;
    }

    void OnClick()
    {
        if (!canClick)
        {
            return;
        }

        SetCurrentShowHero(backHead);
    }

    void SetCurrentShowHero(HeroHead showHero)
    {
        if (showHero == null)
        {
            return;
        }

        // The old front head becomes the back one before the new one takes its place, so each
        // click on the back head swaps the pair.
        backHead = curChooseHead;

        curChooseHead = showHero;
        curChooseHead.transform.localScale = new Vector3(1, 1, 1);
        backHead.transform.localScale = new Vector3(0.6f, 0.6f, 1);

        TweenPosition.Begin(curChooseHead.gameObject, 0.2f, showPosition);
        TweenPosition.Begin(backHead.gameObject, 0.2f, backPosition);
    }

    public int GetShowGeneralID()
    {
        return curChooseHead.HeroID;
    }
}
