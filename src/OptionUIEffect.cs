/*
 * Slides the options banner in from off screen and back out again. After the exit slide has had
 * time to finish, it calls a supplied callback.
 */
using System.Collections;
using UnityEngine;

public class OptionUIEffect : MonoBehaviour
{
    public GameObject banner;

    public GameObject content;

    public float induration = 0.5f;
    public float outduration = 0.4f;

    public void Awake()
    {
        TweenPosition.Begin(banner, 0f, new Vector3(-885, 311, 0));
    }

    public void PlayIn()
    {
        StartCoroutine(ExecuteInEffect());
    }

    IEnumerator ExecuteInEffect()
    {
        yield return new WaitForSeconds(induration);
        // Starts after induration and lasts induration, so with the defaults the banner settles
        // one second after PlayIn.
        TweenPosition.Begin(banner, induration, new Vector3(-395, 311, 0)).method = UITweener.Method.CircEaseOut;
    }

    public void PlayOut(UIEffect.Callback callback)
    {
        StartCoroutine(ExecuteOutEffect(callback));
    }

    IEnumerator ExecuteOutEffect(UIEffect.Callback callback)
    {
        TweenPosition.Begin(banner, outduration, new Vector3(-885, 311, 0)).method = UITweener.Method.CircEaseIn;

        yield return new WaitForSeconds(outduration);

        // Fires after outduration, and the callback must not be null.
        callback();
    }
}
