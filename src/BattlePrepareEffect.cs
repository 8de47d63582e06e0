/*
 * Slides the battle-preparation panel's pieces on and off screen with NGUI position tweens. Awake
 * snaps every piece off screen at zero duration. PlayIn starts a coroutine that brings in the
 * banner and chapter name, then the six service rows in pairs from left and right, then the money
 * sprite and button. PlayOut runs the same stages back to the off-screen positions and calls its
 * callback once the last tweens have had time to end.
 */
using UnityEngine;
using System.Collections;

public class BattlePrepareEffect : MonoBehaviour {
	
	public GameObject banner;
	public GameObject chapterName;
	public GameObject spriteMoney;
	
	public GameObject btnObj;
	
	public GameObject serviceObj1;
	public GameObject serviceObj2;
	public GameObject serviceObj3;
	public GameObject serviceObj4;
	public GameObject serviceObj5;
	public GameObject serviceObj6;
	
	/// <summary>
	/// delayTime is the pause before either sequence starts. duration is both each tween's length
	/// and the wait between stages, so with the defaults the last in-tweens start at 0.1 + 4 × 0.1
	/// = 0.5 s.
	/// </summary>
	public float delayTime = 0.1f;
	public float duration = 0.1f;
	
	void Awake () {
		// A zero duration places each piece at once. The out-sequence returns the pieces to these
		// off-screen x positions, so PlayIn always starts from where PlayOut ends.
		TweenPosition.Begin(banner, 0f, new Vector3(-885, 310, 0));
		TweenPosition.Begin(chapterName, 0f, new Vector3(1065, 313, 0));
		
		TweenPosition.Begin(serviceObj1, 0f, new Vector3(-325, -83, 0));
		TweenPosition.Begin(serviceObj2, 0f, new Vector3(1570, -83, 0));
		TweenPosition.Begin(serviceObj3, 0f, new Vector3(-325, -249, 0));
		TweenPosition.Begin(serviceObj4, 0f, new Vector3(1570, -249, 0));
		TweenPosition.Begin(serviceObj5, 0f, new Vector3(-325, -415, 0));
		TweenPosition.Begin(serviceObj6, 0f, new Vector3(1570, -415, 0));
		
		TweenPosition.Begin(spriteMoney, 0f, new Vector3(-800, -327, 0));
		TweenPosition.Begin(btnObj, 0f, new Vector3(635, 0, 0));
	}

	public void PlayIn() {
		StartCoroutine(ExecuteInEffect());
	}
	
	private IEnumerator ExecuteInEffect() {
		// 等待部队面板从下缩回去
		yield return new WaitForSeconds(delayTime);
		
		// CircEaseOut slows the pieces as they land. The out-sequence uses CircEaseIn, so pieces
		// speed up as they leave.
		TweenPosition.Begin(banner, duration, new Vector3(-395, 311, 0)).method = UITweener.Method.CircEaseOut;
	    TweenPosition.Begin(chapterName, duration, new Vector3(614, 313, 0)).method = UITweener.Method.CircEaseOut;
			
		yield return new WaitForSeconds(duration);
		
		// Odd rows come from the left (x -325 to 309) and even rows from the right (x 1570 to
		// 927), one pair per stage.
		TweenPosition.Begin(serviceObj1, duration, new Vector3(309, -83, 0)).method = UITweener.Method.CircEaseOut;
	    TweenPosition.Begin(serviceObj2, duration, new Vector3(927, -83, 0)).method = UITweener.Method.CircEaseOut;
		yield return new WaitForSeconds(duration);
		TweenPosition.Begin(serviceObj3, duration, new Vector3(309, -249, 0)).method = UITweener.Method.CircEaseOut;
	    TweenPosition.Begin(serviceObj4, duration, new Vector3(927, -249, 0)).method = UITweener.Method.CircEaseOut;
		yield return new WaitForSeconds(duration);
		TweenPosition.Begin(serviceObj5, duration, new Vector3(309, -415, 0)).method = UITweener.Method.CircEaseOut;
	    TweenPosition.Begin(serviceObj6, duration, new Vector3(927, -415, 0)).method = UITweener.Method.CircEaseOut;
		
		yield return new WaitForSeconds(duration);
		
		TweenPosition.Begin(spriteMoney, duration, new Vector3(-445, -327, 0)).method = UITweener.Method.CircEaseOut;
		TweenPosition.Begin(btnObj, duration, new Vector3(0, 0, 0)).method = UITweener.Method.CircEaseOut;
	}
	
	public void PlayOut(UIEffect.Callback callback) {
		StartCoroutine(ExecuteOutEffect(callback));
	}
	
	private IEnumerator ExecuteOutEffect(UIEffect.Callback callback) {
		// 等待部队面板从下缩回去
		yield return new WaitForSeconds(delayTime);
		
		TweenPosition.Begin(banner, duration, new Vector3(-885, 311, 0)).method = UITweener.Method.CircEaseIn;
	    TweenPosition.Begin(chapterName, duration, new Vector3(1065, 313, 0)).method = UITweener.Method.CircEaseIn;
			
		yield return new WaitForSeconds(duration);
		
		TweenPosition.Begin(serviceObj1, duration, new Vector3(-325, -83, 0)).method = UITweener.Method.CircEaseIn;
	    TweenPosition.Begin(serviceObj2, duration, new Vector3(1570, -83, 0)).method = UITweener.Method.CircEaseIn;
		yield return new WaitForSeconds(duration);
		TweenPosition.Begin(serviceObj3, duration, new Vector3(-325, -249, 0)).method = UITweener.Method.CircEaseIn;
	    TweenPosition.Begin(serviceObj4, duration, new Vector3(1570, -249, 0)).method = UITweener.Method.CircEaseIn;
		yield return new WaitForSeconds(duration);
		TweenPosition.Begin(serviceObj5, duration, new Vector3(-325, -415, 0)).method = UITweener.Method.CircEaseIn;
	    TweenPosition.Begin(serviceObj6, duration, new Vector3(1570, -415, 0)).method = UITweener.Method.CircEaseIn;
		
		yield return new WaitForSeconds(duration);
		
		TweenPosition.Begin(spriteMoney, duration, new Vector3(-800, -327, 0)).method = UITweener.Method.CircEaseIn;
		TweenPosition.Begin(btnObj, duration, new Vector3(635, 0, 0)).method = UITweener.Method.CircEaseIn;
		
		// With the default 0.1 s values, the callback fires about 0.6 s after PlayOut: the 0.1
		// delay plus five 0.1 waits. By then the last tweens have ended.
		yield return new WaitForSeconds(duration);
		
		callback();
	}
}
