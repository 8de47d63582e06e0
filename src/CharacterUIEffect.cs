/*
 * Slides the character screen's parts on and off screen and widens or narrows the general list's
 * clip rectangle. Awake snaps every part to its off-screen position and gives the list a zero
 * width. Start waits delayIntime, then plays the entry. PlayGoInEffect and PlayGoOutEffect set the
 * shared isIn and needTween flags. They start position tweens in a coroutine, and Update then
 * steps the list width toward 900 or 0 until it arrives.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Character UI effect.
/// </summary>
public class CharacterUIEffect : MonoBehaviour
{
	public GameObject	bannerObj;
	public GameObject	moneyObj;
	public GameObject	btnOperContent;
	public GameObject	attAndSkillContent;
	public GameObject	genAvtar;
	public UIPanel		genListPanel;
	public GameObject	forceObj;
	
	
	private float panelWidth;

	public float delayIntime = 0.4f;
	public float outtime = 0.2f;
	public float intime = 0.2f;
	
	bool isIn;
	
	bool needTween = false;
	
	public int k = 10;
	
	public int frameRate = 3;
	
	int frame = -1;
	
	void Awake()
	{
		// The clip rectangle starts zero wide, so the list stays hidden until Update widens it;
		// every SetRect call keeps the height at 210.
		genListPanel.SetRect(0,0,0,210);

		// A duration of 0 snaps each part straight to its start point; these are the same
		// positions StartGoOut tweens back to.
		TweenPosition.Begin(bannerObj, 0, new Vector3(-884,311,0));
		TweenPosition.Begin(moneyObj, 0, new Vector3(-800,-327,0));
		TweenPosition.Begin(btnOperContent, 0, new Vector3(790,0,0));
		TweenPosition.Begin(attAndSkillContent, 0, new Vector3(-720,0,0));
		TweenPosition.Begin(genAvtar, 0, new Vector3(1150,361,0));
		TweenPosition.Begin(forceObj,0,new Vector3(854,-60,0));
	}
	
	void Start()
	{
		StartCoroutine(DelayGoIn());
	}
	
	IEnumerator DelayGoIn()
	{
		yield return new WaitForSeconds(delayIntime);
		
		PlayGoInEffect();
	}
	
	
	void Update()
	{
		// This runs every frame, even when no tween is active: while the list is 100 or narrower
		// it is fully transparent, otherwise fully opaque.
		if(panelWidth <= 100)
		{
			TweenAlpha.Begin(genListPanel.gameObject,0,0);
		}
		else
		{
			TweenAlpha.Begin(genListPanel.gameObject,0,1);
		}
		
		if(!needTween)
			return;
		
		// frame counts Update calls, and the width only changes when frame is a multiple of
		// frameRate. With k = 10 and frameRate = 3, widening from 0 to 900 takes 90 steps, about
		// 270 frames.
		frame++;
		
		if(frame%frameRate != 0)
			return;
		
		if(isIn)
		{
			// Reaching the 900 limit ends the tween and resets the frame counter to 0.
			if(panelWidth >= 900)
			{
				needTween = false;
				frame = 0;
				return;
			}
			
			panelWidth += k;
			// The clamp keeps the width at exactly 900 when k does not divide the remaining
			// distance evenly.
			panelWidth = Mathf.Min(panelWidth,900);
			genListPanel.SetRect(0,0,panelWidth,210);
		}
		else
		{
            if(panelWidth <= 0)
			{
				needTween = false;
				frame = 0;
				return;
			}
			
			panelWidth -= k;
			// Clamped at 0 so the next step-frame detects the end of the narrowing tween.
			panelWidth = Mathf.Max(panelWidth,0);
			genListPanel.SetRect(0,0,panelWidth,210);
		}
	}
	
	//播放进场动画
	public void PlayGoInEffect(UIEffect.Callback callback = null)
	{
		isIn = true;
		needTween = true; // for list width tween

		// Position tweens run alongside the list-width tween driven by Update; the callback fires
		// only after the coroutine's wait.
		StartCoroutine(StartGoIn(callback));
	}
	
	IEnumerator StartGoIn(UIEffect.Callback callback)
	{
		TweenPosition.Begin(bannerObj, intime, new Vector3(-395,311,0)).method = UITweener.Method.CircEaseOut;
		TweenPosition.Begin(moneyObj, intime, new Vector3(-465,-327,0)).method = UITweener.Method.CircEaseOut;
		TweenPosition.Begin(btnOperContent, intime, new Vector3(0,0,0)).method = UITweener.Method.CircEaseOut;
		TweenPosition.Begin(attAndSkillContent, intime, new Vector3(0,0,0)).method = UITweener.Method.CircEaseOut;
		TweenPosition.Begin(genAvtar, intime, new Vector3(640,361,0)).method = UITweener.Method.CircEaseOut;
		TweenPosition.Begin(forceObj,intime,new Vector3(428,-60,0)).method = UITweener.Method.CircEaseOut;
		
		yield return new WaitForSeconds(intime + 0.05f); // 0.05s for canvers make a bias.
		
		if(callback != null)
			callback();
	}
	
	//播放出场动画
	public void PlayGoOutEffect(UIEffect.Callback callback = null)
	{
		isIn = false;
		needTween = true; // for list width tween
		
		StartCoroutine(StartGoOut(callback));
	}
	
	IEnumerator StartGoOut(UIEffect.Callback callback)
	{
		TweenPosition.Begin(bannerObj, outtime, new Vector3(-884,311,0)).method = UITweener.Method.CircEaseIn;
		TweenPosition.Begin(moneyObj, outtime, new Vector3(-800,-327,0)).method = UITweener.Method.CircEaseIn;
		TweenPosition.Begin(btnOperContent, outtime, new Vector3(790,0,0)).method = UITweener.Method.CircEaseIn;
		TweenPosition.Begin(attAndSkillContent, outtime, new Vector3(-720,0,0)).method = UITweener.Method.CircEaseIn;
		TweenPosition.Begin(genAvtar, outtime, new Vector3(1150,361,0)).method = UITweener.Method.CircEaseIn;
		TweenPosition.Begin(forceObj,outtime,new Vector3(854,-60,0)).method = UITweener.Method.CircEaseOut;
		
		yield return new WaitForSeconds(outtime + 0.05f); // 0.05s for canvers make a bias.
		
		if(callback != null)
			callback();
	}
	
	public void SwithInOut(UIEffect.Callback back)
	{
		StartCoroutine(DoInThenOut(back));
	}
	
	/// <summary>
	/// Plays the exit, then calls back after outtime (without the extra 0.05 s). It waits intime
	/// plus 0.05 s and then plays the entry; back is invoked without a null check, so it must be
	/// supplied.
	/// </summary>
	IEnumerator DoInThenOut(UIEffect.Callback back)
	{
		PlayGoOutEffect();
		
		yield return new WaitForSeconds(outtime);
		
		back();
		
		yield return new WaitForSeconds(intime + 0.05f); 
		
		PlayGoInEffect();
	}
}
