/*
 * Runs the hero's energy bar and its critical mode during battle. init works out two per-second
 * gain rates from config, equipment and magic values: one for the main hero, and one for the vice
 * hero (or the main hero again when there is none). It then sizes the bar and, after a five-second
 * wait, starts a loop that adds the active rate each second. When the bar fills, the critical
 * button lights up. CriticalGet then empties the bar and switches Update to draining a separate
 * critical value until normal gain resumes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class WakanControl : MonoBehaviour {
	public float wakan;     // 当前值
	public float wakanAPS1;   // 每秒增加多少点妙语，具体参考计算公示
	public float wakanAPS2;
	public float maxWakan;
	/// <summary>
	/// Counts how many times the bar has filled. Gain stops while this is at maxWakanCount, until
	/// AddjustWakanCount lowers it.
	/// </summary>
	public int curWakanCount;
	
    public ColorToWhite glow;                       // 光影特效
    [System.NonSerialized]
	public float passiveCoefficient1 = 1.0f;
    [System.NonSerialized]
	public float passiveCoefficient2 = 1.0f;    
    // 新加
    private GUITexture textureWakan;           //  当前能量条的贴图    
    private float WakanLengh;               //   当前能量条的长度
    private float maxLenghtWakan;           //   能量条最大的长度
    private Rect rectWakan;                 //    当前能量条最下角位置位置

	private int maxWakanCount;			//能量最大数量，默认为1.这个值不秒
    private Color oldColor;              //按钮原始颜色

	//暴击相关
	public GUITexture guiBtnCritical;   //暴击图片 
	public GameObject goCriticalEffect;		//暴击时，暴击播放的特效
	public GameObject goNuDi;
	
    /// <summary>
    /// The rate AddWakan adds each second. It starts as wakanAPS1, and ChangeSkillBtnState switches
    /// it between the two rates.
    /// </summary>
    private float curWakanAPS; 
	public int needAmount;
	//暴击技能
	private bool critical = false;       //当执行暴击技能时为true，暴击结束时为false	
	private float curCriValue;                     //当前暴击进度
	private float criReducePT;
    private float disableTime;                      // gameobject设置为disable时的时间
	
	private  GameController control;
    public bool testMode;				//是否处于测试模式	

	void Start() {
	}

	public void  init ()
    {
		goNuDi.SetActive(false);
		goCriticalEffect.SetActive(false);

		control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		critical = false;
		glow.enabled = false;

		// 获得武将当前妙语效率修正值
        GeneralsModel mainGeneralsModel = GameConfig.dicGeneralsConf[UserData.curGeneralsID];
        // Equipment slot 0 feeds the main hero and slot 1 the vice hero; an empty slot adds
        // nothing.
        UserEquipModel mainEquipModel = UserData.userEquips[0];
        float mainGeneralsWakan = 0.0f;
        if (mainEquipModel != null) {
            mainGeneralsWakan = mainEquipModel.wakan;
        }
		float mainRateMagicValueEffect = UserData.GetMagicValue(MagicTypeEnum.WakanUp);
		float mainRateMagicValueGroup = 0.0f;
		if (mainGeneralsModel.group == 0)
		    mainRateMagicValueGroup = UserData.GetMagicValue(MagicTypeEnum.AttUpIfWei);
		else if (mainGeneralsModel.group == 1)
		    mainRateMagicValueGroup = UserData.GetMagicValue(MagicTypeEnum.AttUpIfShu);
		else if (mainGeneralsModel.group == 2)
		    mainRateMagicValueGroup = UserData.GetMagicValue(MagicTypeEnum.AttUpIfWu);
		else if (mainGeneralsModel.group == 3)
		    mainRateMagicValueGroup = UserData.GetMagicValue(MagicTypeEnum.AttUpIfOther);
		
		// Turns the group bonus into a multiplier: 0.1 becomes 1.1, and a group outside 0–3 gives
		// 1.
		mainRateMagicValueGroup = mainRateMagicValueGroup + 1;
				
		float temporaryRate = 1.0f;
		
		if (control.temporaryMagicAttr)
			temporaryRate = 1.2f;
		
		float wakanAPSMagicValue = UserData.GetMagicValue(MagicTypeEnum.WakanUpPS);
		int wakanBeginGet = (int) UserData.GetMagicValue(MagicTypeEnum.WakanBeginGet);
		
		int maxWakanCountTemp = (int)UserData.GetMagicValue(MagicTypeEnum.WakanCountMaxUp); // 此处暂定为最多增加一次
        if (maxWakanCountTemp > 3)
            maxWakanCountTemp -= 3;
		
		// The rate input is the hero's wakan scaled by the WakanUp bonus, plus equipment wakan,
		// times the temporary rate and the group multiplier. For example, wakan 100, bonus 0.2,
		// equipment 10 and multipliers of 1 give (120 + 10) = 130. The flat WakanUpPS bonus is
		// added after the formula, and the passive coefficient is applied last.
		wakanAPS1 = Formula.CalWakanAPS(mainGeneralsModel.wakanBasic, (mainGeneralsModel.wakan * (1 + mainRateMagicValueEffect) + mainGeneralsWakan) * temporaryRate * mainRateMagicValueGroup);
		wakanAPS1 += wakanAPSMagicValue;
		wakanAPS1 *= passiveCoefficient1;
		curWakanAPS = wakanAPS1;

		// 获得武将当前妙语效率修正值; without a partner the main hero's rate stands in
		mainGeneralsModel = GameConfig.dicGeneralsConf[UserData.CurViceGeneralID != -1 ? UserData.CurViceGeneralID : UserData.curGeneralsID];
        mainEquipModel = UserData.userEquips[1];
        mainGeneralsWakan = 0.0f;
        if (mainEquipModel != null) {
            mainGeneralsWakan = mainEquipModel.wakan;
        }

		// The WakanUp bonus and temporary rate from the main-hero computation are reused for the
		// vice hero.
		mainRateMagicValueGroup = 0.0f;
		
		if (mainGeneralsModel.group == 0)
		    mainRateMagicValueGroup = UserData.GetMagicValue(MagicTypeEnum.AttUpIfWei);
		else if (mainGeneralsModel.group == 1)
		    mainRateMagicValueGroup = UserData.GetMagicValue(MagicTypeEnum.AttUpIfShu);
		else if (mainGeneralsModel.group == 2)
		    mainRateMagicValueGroup = UserData.GetMagicValue(MagicTypeEnum.AttUpIfWu);
		else if (mainGeneralsModel.group == 3)
		    mainRateMagicValueGroup = UserData.GetMagicValue(MagicTypeEnum.AttUpIfOther);
		
		mainRateMagicValueGroup = mainRateMagicValueGroup + 1;
		
		wakanAPS2 = Formula.CalWakanAPS(mainGeneralsModel.wakanBasic, (mainGeneralsModel.wakan * (1 + mainRateMagicValueEffect) + mainGeneralsWakan) * temporaryRate * mainRateMagicValueGroup);
		wakanAPS2 += wakanAPSMagicValue;
		wakanAPS2 *= passiveCoefficient2;

        // The maximum is fixed at 10000. The bar then starts at the WakanBeginGet value, cut to an
        // int; test mode or a WakanFull value above zero starts it full.
        wakan = 10000;
		maxWakan = wakan;
		wakan = wakanBeginGet;    //需武将给出
		
		curWakanCount = 0;
		
		if (testMode) {
			UserData.SkillAmount = 99;	
            wakan = maxWakan;
		}
		
		float wakanFullRateValue = UserData.GetMagicValue(MagicTypeEnum.WakanFull);
		if (wakanFullRateValue > 0)
			wakan = maxWakan;
			
        oldColor = new Color(0.2f, 0.2f, 0.2f);
        guiBtnCritical.color = oldColor;
		
		maxWakanCount = 1;
        textureWakan = GameObject.Find("characterMP").GetComponent<GUITexture>();
        // The bar is drawn by changing the pixelInset width, and maxLenghtWakan is its full width.
        maxLenghtWakan = textureWakan.GetComponent<GUIAttribute>().width; 
        rectWakan = new Rect(textureWakan.pixelInset.x, textureWakan.pixelInset.y, maxLenghtWakan, textureWakan.pixelInset.height);
		
		float criticalAddTimeRateValue = UserData.GetMagicValue(MagicTypeEnum.CriticalAddTime);
		
		if (control.temporaryCriticalTime)
			criticalAddTimeRateValue += 5f;
		
		// Drain per second, chosen so that 10000 critical points last criticalTime plus bonus
		// seconds. For example, if criticalTime were 10 with the temporary 5 s bonus, the drain
		// would be 10000 / 15 ≈ 667 per second.
		criReducePT = 10000f / (Globe.criticalTime + criticalAddTimeRateValue);

		// Draws the starting bar and, if the bar starts full, lights the critical button at once.
		AddjustWakan(0);

		StartCoroutine(ReadyTime());
	}
	
	IEnumerator ReadyTime() {
		yield return new WaitForSeconds(5f);
		ready = true;
		AfterReady();
	}
	
	void AfterReady() {
		// Stopping all coroutines first keeps only a single AddWakan loop running.
		StopAllCoroutines();
		
		StartCoroutine(AddWakan());
	}
	
	void OnEnable () {
		if(ready){
			StopAllCoroutines();
			
			StartCoroutine(AddWakan());
			
            // Time spent disabled counts against critical mode. For example, 3 s away at 667 per
            // second removes about 2000 points; if that ends critical mode, the normal bar is
            // redrawn.
            if (critical && disableTime > 0) {
				curCriValue -= (Time.realtimeSinceStartup - disableTime) * criReducePT;
                if (curCriValue <= 0) {
					goNuDi.SetActive(false);
					glow.enabled = false;
					    
					critical = false;

                    AddjustWakan(0);
				}
			}
		} else if (textureWakan != null) {
			// Disabled within the five seconds after init, the wait starts again.
			StartCoroutine(ReadyTime());
		}
	}
	
	void OnDisable () {
        disableTime = Time.realtimeSinceStartup;
	}
	
    public void CriticalGet() {
        critical = true;
        // Clearing criticalReady lets the next fill light the button and count again.
        criticalReady = false;

        curCriValue = 10000f; // 当前暴击点数设为与最大妙语相同
		// curCriValue starts equal to maxWakan, so the bar starts full in critical mode.
		wakan = 0;

        guiBtnCritical.color = oldColor;
		goCriticalEffect.SetActive(false);
	}
	
    bool ready = false;

    bool criticalReady = false;
	
	void Update() {

		// In state -1 the critical drain and bar drawing are paused.
		if (GameController.state == -1)
			return;
		
		if (critical) { // 暴击模式
			// Remaining critical points are drawn on the same 0 to maxWakan scale; for example,
			// 5000 of 10000 draws half the width.
			WakanLengh = curCriValue / maxWakan * maxLenghtWakan;
			rectWakan.width = WakanLengh;
            textureWakan.pixelInset = rectWakan;
			
			curCriValue -= criReducePT * Time.deltaTime;
			
            if (curCriValue <= 0) {
				goNuDi.SetActive(false);
				glow.enabled = false;
                critical = false;
				
                AddjustWakan(0);
			}
		}
    }
	
	IEnumerator AddWakan() {
		while (true) {
			// There is no gain during critical mode or story dialogue; the one-second wait keeps
			// polling until both end.
			if (critical || StoryControl.dialoguing) {
				yield return new WaitForSeconds(1f);
				continue;
			}			 
					
			// In state 0 the loop still ticks but adds nothing.
			if (GameController.state != 0)
			    AddjustWakan(curWakanAPS);
			
			yield return new WaitForSeconds(1f);
		}
	}
	
    /**
     * 调整妙语
     */
    public void AddjustWakan(float add) {
        if (textureWakan == null)
            return;
			
        // Once the count reaches maxWakanCount (1 after init), adds of either sign are ignored.
        if (curWakanCount < maxWakanCount) {    // 当前能量释放的次数大于最大释放次数，妙语要比不再增加
			wakan += add;
        }
			
        if (wakan < 0)
            wakan = 0;

        if (wakan >= maxWakan) {	// 妙语条满，可以释放一次，需要播放动画
			wakan = maxWakan;
			
			// criticalReady makes the count and effects happen once per fill, not on every call
			// while the bar is full.
			if (!criticalReady) {
				++curWakanCount;

                guiBtnCritical.color = Color.white;
				glow.enabled = true;
			    goCriticalEffect.SetActive(true);
			    goNuDi.SetActive(true);
			    GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Selected, 0);
			}
			
			criticalReady = true;
		}
        else {
            // Dropping below full re-arms the effects for the next fill.
            criticalReady = false;
		}
		
        // While critical mode is on, Update sets the bar width instead.
        if (!critical) {
		    WakanLengh = wakan / maxWakan * maxLenghtWakan;
	            rectWakan.width = WakanLengh;
	            textureWakan.pixelInset = rectWakan;
		}
    }

    public void ChangeSkillBtnState(int pNeedAmount,int isPrimary = -1) {
	   // Any other isPrimary value, including the default -1, leaves the rate unchanged.
	   if (isPrimary == 1)
	       curWakanAPS = wakanAPS1;
	   else if (isPrimary == 0)
	       curWakanAPS = wakanAPS2;
    }

    /**
     * 妙语减少
     */
    public void AddjustWakanCount(int add) {
        // Test mode ignores the change but still clamps the count.
        if (!testMode)
            curWakanCount += add;
        
        // The count is kept within 0..maxWakanCount; for example, with a maximum of 1, adding 2
        // leaves 1.
        if (curWakanCount < 0)
            curWakanCount = 0;
        else if (curWakanCount > maxWakanCount && maxWakanCount > 0)
            curWakanCount = maxWakanCount;
    }
}
