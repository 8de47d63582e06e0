using UnityEngine;
using System.Collections;

/// <summary>
/// Slides the VIP reward screen's banner in and its content up, and both out again before the
/// screen is left.
/// </summary>
public class VIPRewardEffect : MonoBehaviour
{
	public GameObject banner;
	public GameObject content;

	public float induration = 0.5f;
	public float outduration = 0.4f;

	public void Awake()
	{
		TweenPosition.Begin(banner, 0f, new Vector3(-885, 311, 0));
		TweenAlpha.Begin(content, 0f, 0f);
	}

	public void PlayIn()
	{
		StartCoroutine(ExecuteInEffect());
	}

	IEnumerator ExecuteInEffect()
	{
		yield return new WaitForSeconds(induration);
		TweenPosition.Begin(banner, induration, new Vector3(-395, 311, 0)).method = UITweener.Method.CircEaseOut;
		TweenAlpha.Begin(content, induration, 1f);
	}

	public void PlayOut(UIEffect.Callback callback)
	{
		StartCoroutine(ExecuteOutEffect(callback));
	}

	IEnumerator ExecuteOutEffect(UIEffect.Callback callback)
	{
		TweenPosition.Begin(banner, outduration, new Vector3(-885, 311, 0)).method = UITweener.Method.CircEaseIn;
		TweenAlpha.Begin(content, outduration, 0f);

		// The callback runs once the slide-out time has passed.
		yield return new WaitForSeconds(outduration);

		callback();
	}
}
