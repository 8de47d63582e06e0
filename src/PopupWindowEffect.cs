/*
 * Animates a popup in when it is enabled and out when Close is called. Awake makes it transparent
 * and, when changeSize is on, shrunk at startPos. OnEnable fades, moves and scales it to endPos at
 * full size, and Close reverses this. Coroutines wait the same duration before showing the
 * backdrop after opening, or before deactivating the object, hiding the backdrop and running
 * CloseEvent after closing.
 */
using UnityEngine;
using System.Collections;

public class PopupWindowEffect : MonoBehaviour
{
    public Vector3 startPos;
    public Vector3 endPos;

    public float duration = 0.2f;
    public GameObject blackbg;

    public bool changeSize = true;
    public float scaleRage = 0.85f;

    public EventDelegate CloseEvent;

	void Awake () 
    {
        if (blackbg != null)
        {
            blackbg.SetActive(false);
        }

        // Zero-duration tweens apply the start state at once, so the first OnEnable animates from
        // it.
        TweenAlpha.Begin(gameObject, 0, 0);

        if (changeSize)
        {
            TweenScale.Begin(gameObject, 0, new Vector3(scaleRage , scaleRage, 1));
            TweenPosition.Begin( gameObject , 0 , startPos );
        }
	}
    void OnEnable()
    {
        TweenAlpha.Begin(gameObject, duration, 1);

        if (changeSize)
        {
            // Open and close sounds play only when changeSize is on.
            GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.OpenWindow, 1);
            TweenPosition.Begin(gameObject, duration, endPos);
            TweenScale.Begin(gameObject, duration, new Vector3(1,1,1));
        }

        StartCoroutine(OpenFinished());
    }

    IEnumerator OpenFinished()
    {
        yield return new WaitForSeconds(duration);
        if (blackbg != null)
        {
            blackbg.SetActive(true);
        }
    }

    public void Close()
    {
        TweenAlpha.Begin(gameObject, duration, 0);

        if (changeSize)
        {
            LevelMusicManager audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
            audioManager.PlayLayerSound(SoundLayerIndexEnum.CloseWindow, 1);

            TweenPosition.Begin(gameObject, duration, startPos);
            TweenScale.Begin(gameObject, duration, new Vector3(scaleRage, scaleRage, 1));
        }

        // Deactivation waits for the tween, because disabling the object at once would cut the
        // fade short.
        StartCoroutine(CloseFinished());
    }

    IEnumerator CloseFinished()
    {
        yield return new WaitForSeconds(duration);
        gameObject.SetActive(false);
        if (blackbg != null)
        {
            blackbg.SetActive(false);
        }
        if (CloseEvent != null)
        {
            CloseEvent.Execute();
        }
    }
}
