/*
 * Makes a widget's alpha ping-pong forever between its starting value and toAlpha.
 */
using UnityEngine;

public class ShineAlpha : MonoBehaviour {

    public float duration = 0.5f;
    public float toAlpha = 0.3f;
    void Start()
    {
		TweenAlpha.Begin(gameObject, duration, toAlpha).style = UITweener.Style.PingPong;
    }
}
