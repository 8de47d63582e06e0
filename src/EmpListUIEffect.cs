/*
 * Slides the banner horizontally with position tweens. Awake snaps it to x -885, PlayIn waits
 * induration seconds then eases it to x -395 over the same time, and PlayOut eases it back and
 * calls the callback after outduration.
 */
using UnityEngine;
using System.Collections;

//列表条头部条特效
public class EmpListUIEffect : MonoBehaviour
{
	public GameObject banner;
	
	//标签页进入和隐藏的动画耗时
	public float induration = 0.5f;
	public float outduration = 0.4f;
	
	
	public void Awake()
	{
		TweenPosition.Begin(this.banner, 0.0f,new Vector3(-885.0f,311.0f,0.0f));
	}
	
	
	public void PlayIn()
	{
		this.StartCoroutine(this.ExecuteInEffect());
	}
	
	IEnumerator ExecuteInEffect()
	{
		//等待一段时间后，将头部条移入显示位置
		yield return new WaitForSeconds(this.induration);
		TweenPosition.Begin(this.banner, this.induration,new Vector3(-395.0f,311.0f,0.0f)).method = UITweener.Method.CircEaseOut;
	}
	
	public void PlayOut(UIEffect.Callback callback)
	{
		this.StartCoroutine(this.ExecuteOutEffect(callback));
	}
	
	IEnumerator ExecuteOutEffect(UIEffect.Callback callback)
	{
		//头部条回退到初始位置
		TweenPosition.Begin(this.banner, this.outduration,new Vector3(-885.0f,311.0f,0.0f)).method = UITweener.Method.CircEaseIn;
		//等待移动动画结束后回调
		yield return new WaitForSeconds(this.outduration);
		// Runs on a timer, not on tween finish; a null callback throws here.
		callback();
	}
}
