using UnityEngine;
using System.Collections;

/// <summary>
/// The Chapter screen's exit: the banner slides up, the chapter list slides down and the info
/// panel fades; ChapterController starts PlayOutEffect and the callback then leaves the screen.
/// </summary>
public class ChapterEffect : MonoBehaviour
{
	public GameObject banner;
	public GameObject chapterList;
	public GameObject chapterInfo;

	public float outduration = 0.4f;

	public IEnumerator PlayOutEffect(UIEffect.Callback callback)
	{
		TweenPosition.Begin(banner, outduration, banner.transform.localPosition + new Vector3(0, 200, 0)).method = UITweener.Method.CircEaseIn;
		TweenPosition.Begin(chapterList, outduration, chapterList.transform.localPosition + new Vector3(0, -720, 0)).method = UITweener.Method.CircEaseIn;
		TweenAlpha.Begin(chapterInfo, outduration, 0f);

		yield return new WaitForSeconds(outduration);

		callback();
	}
}
