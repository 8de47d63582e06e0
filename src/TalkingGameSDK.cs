/*
 * Reports sessions, top-ups, rewards, item use and missions to TalkingData Game Analytics.
 * getInstance lazily adds one component to the object tagged "Charge". Unity then calls Start,
 * which builds the channel string, starts the session and registers an anonymous account keyed by
 * device id. Two flags let the pause and focus callbacks end the session on a pause and start it
 * again on a later focus, and OnDestroy ends it. The remaining methods pass their arguments to the
 * matching SDK calls, and the charge methods also send a custom event with the same data.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Collections.Generic;

/// <summary>
/// 集成充值SDK
/// </summary>
public class TalkingGameSDK : MonoBehaviour
{
	private static GameObject container;
	private static TalkingGameSDK instance;	
	
	private TDGAAccount account;
	//切换应用程序
	private bool isPause;
	//初始化应用状态，如果应用从启动开始缓冲，isFocus为false，以交互状态开始，isFocus为true。
	private bool isFocus;
	/// <summary>
	/// Default value, replaced in Start before the first OnStart call.
	/// </summary>
	private string channel = "默认";
	
	public static TalkingGameSDK getInstance()
	{
		// The test uses Unity's object check, so a destroyed instance counts as missing and a new
		// component is added. If no object has the tag, container is null and AddComponent fails.
		if(!instance){
			container = GameObject.FindGameObjectWithTag("Charge");
			instance = container.AddComponent(typeof(TalkingGameSDK)) as TalkingGameSDK;
		}
		return instance;
	}
	
	/// <summary>
	/// 初始化应用
	/// </summary>
	public void Init(){
		
	}
	
	/// <summary>
	/// 游戏开始
	/// </summary>
	void Start(){
		channel = "UC_三网";
        channel += "_";
        channel += "S";
        channel += "_android";
		Debug.Log("渠道:"+channel);
		TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID",channel);
		// The only place account is set; MissionCompleted relies on it, so it needs Start to have
		// run first.
		account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
		account.SetAccountType(AccountType.ANONYMOUS);
	}
	
	/// <summary>
	/// 激活
	/// </summary>
	void OnEnable()
	{
		isPause = false;
		isFocus = false;
	}	
	
	/// <summary>
	/// 应用切换
	/// </summary>
	void OnApplicationPause(){
		Debug.Log("OnApplicationPause  "+isPause+"  "+isFocus);
		
		// Trace from OnEnable (both false): the first pause ends the session and sets isPause. The
		// next focus then sets isFocus, and the focus after that restarts the session and clears
		// both flags. A second pause while isPause is still set only raises isFocus.
		if(!isPause){	
			TalkingDataGA.OnEnd();
		}else{
			isFocus = true;
		}
		
		isPause = true;	
	}
	
	/// <summary>
	/// 应用显示
	/// </summary>
	void OnApplicationFocus(){
		Debug.Log("OnApplicationFocus  "+isPause+"  "+isFocus);
		
		if(isFocus){
			TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID",channel);
			isPause = false;
			isFocus = false;			
		}

		if(isPause){
			isFocus = true;
		}
	}
	
	/// <summary>
	/// 充值请求
	/// </summary> 
	public void ChargeRequest(string orderId, string orderName, double rmb, double gameMoney){
		Debug.Log("充值渠道:"+channel+",订单编号："+orderId);
		TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID",channel);
		// The amount is recorded in CNY, with channel plus a suffix as the payment type. The same
		// payment type goes into the custom event below.
		TDGAVirtualCurrency.OnChargeRequest(orderId, orderName, rmb, "CNY", gameMoney,channel+"支付");		

		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add("orderId",orderId);
		dic.Add("orderName",orderName);
		// Both amounts are converted to strings in the event dictionary.
		dic.Add("rmb",rmb.ToString());
		dic.Add("gameMoney",gameMoney.ToString());
		dic.Add("channel",channel+"支付");
		CustomEvent ("event_charge_custom_request", dic);
	}
	
	/// <summary>
	/// 充值成功
	/// </summary> 
	public void ChargeSuccess(string orderId){
		Debug.Log("充值成功订单编号："+orderId);
		TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID",channel);
		TDGAVirtualCurrency.OnChargeSuccess(orderId);		
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add("orderId",orderId);
		CustomEvent ("event_charge_custom_success", dic);
	}
	/// <summary>
	/// 游戏中币奖励或赠送
	/// </summary>
	public void Reward(double gameMoney, string rewardDescription){
		TDGAVirtualCurrency.OnReward(gameMoney, rewardDescription);
	}
	
	/// <summary>
	/// 道具购买
	/// </summary> 
	public void Purchase(string itemId, int num, double gameMoney){
		TDGAItem.OnPurchase(itemId, num, gameMoney);
	}
	
	/// <summary>
	/// 道具消耗
	/// </summary> 
	public void Use(string itemId, int num){
		TDGAItem.OnUse(itemId, num);	
	}
	
	/// <summary>
	/// 任务开始
	/// </summary>
	public void MissionBegin(string missionId){
		TDGAMission.OnBegin(missionId);
	}
	
	/// <summary>
	/// 任务完成处理
	/// </summary>
	public void MissionCompleted(string missionId){
		TDGAMission.OnCompleted(missionId);		
		// Reports UserData.maxPassChapterID as the account level each time a mission completes.
		account.SetLevel(UserData.maxPassChapterID);
	}
	
	/// <summary>
	/// 任务失败失败
	/// </summary>
	public void MissionFailed(string missionId, string failedDescription){
		TDGAMission.OnFailed(missionId, failedDescription);
	}
	
	/// <summary>
	/// 自定义事件
	/// </summary>
	public void CustomEvent(string eventName, Dictionary<string, object> dic){
		TalkingDataGA.OnEvent(eventName, dic);
	}
	
	/// <summary>
	/// 销毁应用
	/// </summary>
	void OnDestroy(){
		TalkingDataGA.OnEnd();
	}
	
}
