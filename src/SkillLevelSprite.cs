using UnityEngine;
using System.Collections;

/// <summary>
/// One skill level mark on the Character screen, with a shine sprite laid over it that lights up
/// and fades out again.
/// </summary>
public class SkillLevelSprite : MonoBehaviour
{
	public GameObject shine;
	public float loopDuration = 1f;
	public float loopPause = 1f;

	/// <summary>
	/// Lights the shine up in the first half of duration and fades it out in the second.
	/// </summary>
	public IEnumerator DoShine(float duration)
	{
		TweenAlpha.Begin(shine, duration / 2, 1f);
		yield return new WaitForSeconds(duration / 2);
		TweenAlpha.Begin(shine, duration / 2, 0f);
		yield return new WaitForSeconds(duration / 2);
	}

	/// <summary>
	/// Shines again and again, with a pause between, until its coroutine is stopped.
	/// </summary>
	public IEnumerator PlayLoopShine()
	{
		while (true)
		{
			yield return DoShine(loopDuration);
			yield return new WaitForSeconds(loopPause);
		}
	}

	/// <summary>
	/// Puts the shine out at once.
	/// </summary>
	public void Reset()
	{
		TweenAlpha.Begin(shine, 0f, 0f);
	}
}
