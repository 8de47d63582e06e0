/*
 * Plays the warning shown before a boss or mid-boss fight. Start collapses the five rings, hides
 * the label and shrinks the line. reset picks the sound and text by event type and starts Show,
 * which pops the rings in one after another, stretches the line, fades in the label, holds for
 * three seconds and then fades everything out. Hide puts the rings back at zero and restores the
 * object's alpha.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WarningControl : MonoBehaviour {

    public GUITexture groupRender;
    public GUITexture bossNameRender;

	public UnityEngine.Transform chapterLine;
    private Vector3 originalLineScale;      // 转场线条的原始大小
    private Vector3 destLineScale;          // 转场线条需要变化到达的大小
	
	public GameObject[] yuan;
	private Vector3 yuanScale;
	
	private string strGroup;
    private string strName;
    private Rect rectName;
    private Rect smallRect;
    public UILabel UIwarningName;
	
	void Start() {		
		
		yuanScale = Vector3.zero;
		// Start, Show and Hide each use exactly five rings, so yuan needs at least five entries.
		for (int i = 0; i < 5; ++i)
		{
			iTween.Init(yuan[i]);
			yuan[i].transform.localScale = yuanScale;
		}
		
		TweenAlpha.Begin(UIwarningName.gameObject, 0.01f, 0f);
		UIwarningName.transform.localPosition = new Vector3(600f, 75f, 0);
		
        originalLineScale = new Vector3(0, 1, 1);
        destLineScale = new Vector3(1, 1, 1);
        chapterLine.localScale = originalLineScale;
	}

    public void reset(BattleEventType type, int group, string  bossid)
    {
		// Other event types play no sound and keep the previous text, but the animation still
		// runs.
		if (type == BattleEventType.Boss) {
			GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.WarningBig, 2);
			UIwarningName.text = TextManager.GetText(100091);
		}
		else if (type == BattleEventType.MiddleBoss) {
			GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.WarningNormal, 2);
			UIwarningName.text = TextManager.GetText(100092);
		}
        chapterLine.localScale = originalLineScale;
		TweenAlpha.Begin(chapterLine.gameObject, 0.5f, 1f);
		StartCoroutine(Show());
    }
	
	IEnumerator Show() {

		yuanScale.x = 1.39f;
		yuanScale.y = 1.39f;
		yuanScale.z = 1f;
		
		// The 0.1 s waits stagger the rings, so the last ring starts 0.4 s after the first.
		for (int i = 0; i < 5; ++i)
		{
			yuan[i].SetActive(true);
			iTween.ScaleTo(yuan[i], iTween.Hash("scale", yuanScale , "time", 0.5f));
			yield return new WaitForSeconds(0.1f);
		}

		TweenScale.Begin(chapterLine.gameObject, 0.5f, destLineScale);
		TweenAlpha.Begin(UIwarningName.gameObject, 0.5f, 1f);
		
		yield return new WaitForSeconds(3);
		
		// Hide, which iTween calls when the fade finishes or OnDisable calls, sets the rings to
		// zero scale, so they start from nothing on the next show.
		yuanScale.x = 0f;
		yuanScale.y = 0f;
		yuanScale.z = 0f;
		
		// Fades this object's alpha to 0 and then calls Hide, which brings alpha back to 1 over
		// 0.1 s so the object is visible for the next reset.
		iTween.ColorTo(gameObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide"));
		TweenAlpha.Begin(chapterLine.gameObject, 0.5f, 0f);
		TweenAlpha.Begin(UIwarningName.gameObject, 0.5f, 0f);
	}

	void OnDisable ()
    {
		Hide();
	}
	
	void Hide() {
		for (int i = 0; i < 5; ++i)
		{
			yuan[i].transform.localScale = Vector3.zero;
			yuan[i].SetActive(false);
		}
		iTween.ColorTo(gameObject, iTween.Hash("a", 1, "time", 0.1f));	
	}
}
