/*
 * Slides a banner and a progress panel between off-screen and on-screen positions with NGUI
 * position tweens. Awake places both off-screen at once. PlayIn waits induration and then eases
 * them in over that same time. PlayOut eases them out and, once outduration has passed, runs the
 * caller's callback.
 */
using UnityEngine;
using System.Collections;

public class AchieveUIEffect : MonoBehaviour
{
    public GameObject banner;
    public GameObject progress;
    public float induration = 0.5f;
    public float outduration = 0.4f;

    public void Awake()
    {
        // A zero duration makes the tween jump straight to the off-screen start positions.
        TweenPosition.Begin(banner, 0, new Vector3(-885, 311, 0));
        TweenPosition.Begin(progress, 0, new Vector3(915, 310, 0));
    }

    public void PlayIn()
    {
        StartCoroutine(ExecuteInEffect());
    }

    IEnumerator ExecuteInEffect()
    {
        yield return new WaitForSeconds(induration);
        TweenPosition tp1 = TweenPosition.Begin(banner, induration, new Vector3(-395, 311, 0));
        tp1.method = UITweener.Method.CircEaseOut;
        TweenPosition tp2 = TweenPosition.Begin(progress, induration, new Vector3(548, 310, 0));
        tp2.method = UITweener.Method.CircEaseOut;
    }

    public void PlayOut(UIEffect.Callback callback)
    {
        StartCoroutine(ExecuteOutEffect(callback));
    }

    IEnumerator ExecuteOutEffect(UIEffect.Callback callback)
    {
        TweenPosition tp1 = TweenPosition.Begin(banner, outduration, new Vector3(-885, 311, 0));
        tp1.method = UITweener.Method.CircEaseIn;
        TweenPosition tp2 = TweenPosition.Begin(progress, outduration, new Vector3(915, 310, 0));
        tp2.method = UITweener.Method.CircEaseIn;
       
        yield return new WaitForSeconds(outduration);
        
        // The callback is invoked directly, so PlayOut needs a non-null one.
        callback();
    }
}
