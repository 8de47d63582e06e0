/*
 * Pulses an object's x and y scale forever between its start and toScale.
 */
using UnityEngine;

public class ShineScale : MonoBehaviour
{

    public float duration = 0.8f;
    public float toScale = 0.6f;

    void Start()
    {
        TweenScale.Begin(gameObject, duration, new Vector3(toScale, toScale, 1)).style = UITweener.Style.PingPong;
    }
}
