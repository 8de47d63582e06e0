/*
 * Blinks a sprite by chaining NGUI alpha tweens. DoTweenAlpha fades it to 0, TweenAlphaToStart
 * fades it back and counts one blink, and CheckAndDoTweenAlpha either repeats or fires the stored
 * callback.
 */
using UnityEngine;
using System.Collections;

public class UIEffect
{
    public delegate void Callback();
}

public class ShineEffect : MonoBehaviour
{

    public int shineTimes = 3;
    public GameObject sprite;
    UIEffect.Callback callback;

    public void DoTweenAlpha(UIEffect.Callback cb)
    {
        callback = cb;
        TweenAlpha.Begin(sprite, 0.05f, 0);
        StartCoroutine(TweenAlphaToStart());
    }

    IEnumerator TweenAlphaToStart()
    {
        yield return new WaitForSeconds(0.05f);
        TweenAlpha.Begin(sprite, 0.05f, 1);
        shineTimes--;
        StartCoroutine(CheckAndDoTweenAlpha());
    }

    IEnumerator CheckAndDoTweenAlpha()
    {
        yield return new WaitForSeconds(0.05f);
        if (shineTimes <= 0)
        {
            if (callback != null){
                callback();
				callback = null;
			}
            // Resets to 3 whatever the inspector value; three 0.1 s blinks fire the callback after
            // about 0.3 s.
            shineTimes = 3;
        }
        else
        {
            DoTweenAlpha(callback);
        }
    }

}
