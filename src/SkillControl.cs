/*
 * Runs the special-skill cast. Awake finds the shared UI, pause, effect and payment components by
 * tag or name. Cast spends one use and starts a one-second public cooldown that disables the skill
 * button. Finish runs after the cast animation. isCasting and player.isCastingSkill stay true from
 * Cast until Finish, which is the only place that clears them. Buying more uses pauses the game
 * and shows a payment confirmation. The static callback then adds five uses and re-enables the
 * button.
 */
using UnityEngine;
using System.Collections;

public class SkillControl : MonoBehaviour {
    public PlayerAttribute player;//当前玩家
    protected bool isCasting;//是否正在施法中，用于检验是否继续执行播放施法以后的流程
    private SpecialAttrEffectControl specialEffect;//触发被动技能的脚本
    protected bool isPublicCD;//公共CD开始
    private SkillBlackScreen blackS;//绝技黑屏	
    /// <summary>
    /// Static so the static BuySkillCallback can use it; every instance's Awake assigns it.
    /// </summary>
    private static BattleUIControl uicontrol;
    private PauseControl pauseControl;//暂停控制脚本
    private Paypopconfirm payconfirm;//支付确认框
    void Awake()
    {
        
        isCasting = false;
        uicontrol = GameObject.FindWithTag("UIControl").GetComponent<BattleUIControl>();
        GameObject playCtrl = GameObject.FindWithTag("GameController");
        this.specialEffect = playCtrl.GetComponent<SpecialAttrEffectControl>();
        this.blackS = playCtrl.GetComponent<SkillBlackScreen>();
        pauseControl = GameObject.FindWithTag("Pause").GetComponent<PauseControl>();
        payconfirm = GameObject.Find("PayConfirm").GetComponent<Paypopconfirm>();
        
    }
    void Start()
    {
        // Hidden in Start rather than before Awake's lookup, because GameObject.Find does not
        // return inactive objects.
        payconfirm.gameObject.SetActive(false);
    }
    public virtual void Cast()
    {

        UserManager.SaveSkillAmount(-1);//绝技使用次数减一		
        TalkingGameSDK.getInstance().Use("UseSkill", 1);
        UserData.UseSkillCount++;
        if (GameController.finalBoss)//是终极副本
            GameController.skillUseTimes++;
        isCasting = true;
        player.isCastingSkill = true;//开始施法
        GameController.GetMusic().PlayGeneralAudio(player.id, GeneralAudioType.Skill);//播放绝技语音
        isPublicCD = true;		

        blackS.Show(true);//弹出绝技黑屏
        uicontrol.InenableSkillButton();
        StartCoroutine(this.WaitPublicCD());	

    }
    /// <summary>
    ///购买绝技5个以后回调
    /// </summary>
    public static void BuySkillCallback()
    {
        UserManager.SaveSkillAmount(5);
        uicontrol.EnableSkillButton();//恢复绝技按钮可点击

    }
    /// <summary>
    /// 购买绝技次数
    /// </summary>
    protected void BuySkillAmount()
    {
        
        pauseControl.StartOrPause();//暂停游戏
        
        payconfirm.Show(200, "购买5个绝技使用次数", ChargeType.BuySkill);//显示支付确认脚本框
        
        
        
    }
    void OnDisable()
    {
        // Disabling stops the cooldown coroutine before it can clear the flag and give the button
        // back, so both are done here.
        if (isPublicCD) uicontrol.EnableSkillButton();
        isPublicCD = false;
    }
    /// <summary>
    /// 开始公共CD
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitPublicCD()
    {
        // WaitForSeconds counts scaled time, so the one-second cooldown does not advance while
        // Time.timeScale is zero.
        yield return new WaitForSeconds(1);
        this.isPublicCD = false;
        uicontrol.EnableSkillButton();
    }
    /// <summary>
    /// 角色施法动画播放完后执行的方法
    /// </summary>
    public void Finish()
    {

        //隐藏黑屏				
        this.blackS.Hide(true);
        //触发被动技能
        specialEffect.TriggerPassive(player, TriggerEnum.AfterSkill3, new object[0]);
        isCasting = false;
        player.isCastingSkill = false;	//施法结束

    }
}
