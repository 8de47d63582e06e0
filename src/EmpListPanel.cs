/*
 * Fades this object's alpha to 1 on PlayIn and to 0 on PlayHide, then runs the stored callback
 * once when the hide tween finishes.
 */
using UnityEngine;

//列表背景板游戏对象效果，显示时淡入，收起时淡化
public class EmpListPanel : MonoBehaviour
{
	private UIEffect.Callback curCallback;

	//淡入淡出动画耗时
	public float duration = 0.3f;


	public void PlayIn(float _duration=0f)
	{
		// Zero means use the duration field; any other value overrides it.
		if(_duration!=0f)
		{
			TweenAlpha.Begin(this.gameObject,_duration,1.0f);
		}
		else
		{
			TweenAlpha.Begin(this.gameObject,this.duration,1.0f);
		}
	}
	
	
	public void PlayHide(UIEffect.Callback callback)
	{
		this.curCallback = callback;
		TweenAlpha ta = TweenAlpha.Begin(this.gameObject,this.duration,0.0f);
		EventDelegate.Add(ta.onFinished, OnHideFinish);
	}
	
	void OnHideFinish()
	{
		if(this.curCallback != null)
		{
			this.curCallback();
			this.curCallback = null;
		}
	}
}
