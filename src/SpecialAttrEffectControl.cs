/*
 * Applies a hero's passive skill, found in GameConfig.dicPassive by skillID4, when the given
 * trigger equals the skill's limit. TriggerPassive checks one hero, or with a null attr both the
 * main and vice heroes of the controller passed to init, which has to be called first. Do then
 * applies the skill's two buff/value pairs, either to that hero alone (target 0) or to both
 * heroes.
 */
using UnityEngine;

public class SpecialAttrEffectControl : MonoBehaviour {
	GameController control;
	public void init(GameController pControl)
	{
		this.control=pControl;
	}

	public void TriggerPassive(PlayerAttribute attr,TriggerEnum trigger,params object[] values)
	{
		if(attr==null){//是在判断生命低了
			attr=control.playerAttr;
			if(GameConfig.dicPassive.ContainsKey(attr.skillID4)){
				PassiveSkillModel pm2=GameConfig.dicPassive[attr.skillID4];
				if(pm2.limit==trigger){
					Do(attr,pm2,values);
				}
			}
			attr=control.viceplayerAttr;
			// A battle without a partner has no vice hero to check.
			if(attr!=null && GameConfig.dicPassive.ContainsKey(attr.skillID4)){
				PassiveSkillModel pm2=GameConfig.dicPassive[attr.skillID4];
				if(pm2.limit==trigger){
					Do(attr,pm2,values);
				}
			}
		}
		else{
			if(GameConfig.dicPassive.ContainsKey(attr.skillID4)){
				PassiveSkillModel pm2=GameConfig.dicPassive[attr.skillID4];
				if(pm2.limit==trigger){
					Do(attr,pm2,values);
				}
			}
		}
	}

	/// <summary>
	/// The two effect slots are applied one after the other; values carries event data and is read
	/// only by DefendBreakTime, which takes values[0] as the BossAttribute.
	/// </summary>
	void Do(PlayerAttribute attr,PassiveSkillModel p,params object[] values)
	{
		for(int i=0;i<2;i++){
			AttrEffectEnum aff;
			float v;
			if(i==0){
				aff=p.buff1;
				v=p.value1;
			}
			else{
				aff=p.buff2;
				v=p.value2;
			}
			switch(aff){
			case AttrEffectEnum.GetWakan:
				// v is a fraction of max wakan: 0.2 with maxWakan 100 adds 20.
				control.wakanControl.wakan+=control.wakanControl.maxWakan*v;
				break;
			case AttrEffectEnum.AtkUp:
				if(p.target==0){
					// Multipliers compound across triggers: two 10% AtkUp applications give 1.1 *
					// 1.1 = 1.21 times the attack.
					attr.atkValue*=1+v;
					attr.atkMin*=1+v;
					attr.atkValue2*=1+v;
					attr.atkMin2*=1+v;
					attr.atkValue3*=1+v;
					attr.atkMin3*=1+v;
				}
				else{
					control.playerAttr.atkValue*=1+v;
					control.playerAttr.atkMin*=1+v;
					control.viceplayerAttr.atkValue*=1+v;
					control.viceplayerAttr.atkMin*=1+v;
					control.playerAttr.atkValue2*=1+v;
					control.playerAttr.atkMin2*=1+v;
					control.viceplayerAttr.atkValue2*=1+v;
					control.viceplayerAttr.atkMin2*=1+v;
					control.playerAttr.atkValue3*=1+v;
					control.playerAttr.atkMin3*=1+v;
					control.viceplayerAttr.atkValue3*=1+v;
					control.viceplayerAttr.atkMin3*=1+v;
				}
				break;
			case AttrEffectEnum.DefUp:
				if(p.target==0){
					attr.defend*=1+v;
					// atkReduceByDef is derived from defend and passiveReduce, so it is
					// recalculated whenever either changes; HurtDown below does the same.
					attr.atkReduceByDef=Formula.CalAtkReduceByDefend(attr.defend,attr.passiveReduce);
				}
				else{
					control.playerAttr.defend*=1+v;
					control.playerAttr.atkReduceByDef=Formula.CalAtkReduceByDefend(control.playerAttr.defend,control.playerAttr.passiveReduce);
					control.viceplayerAttr.defend*=1+v;
					control.viceplayerAttr.atkReduceByDef=Formula.CalAtkReduceByDefend(control.viceplayerAttr.defend,control.viceplayerAttr.passiveReduce);
				}
				break;
			case AttrEffectEnum.HurtDown:
				if(p.target==0){
					attr.passiveReduce+=v;
					attr.atkReduceByDef=Formula.CalAtkReduceByDefend(attr.defend,attr.passiveReduce);
				}
				else{
					control.playerAttr.passiveReduce+=v;
					control.playerAttr.atkReduceByDef=Formula.CalAtkReduceByDefend(control.playerAttr.defend,control.playerAttr.passiveReduce);
					control.viceplayerAttr.passiveReduce+=v;
					control.viceplayerAttr.atkReduceByDef=Formula.CalAtkReduceByDefend(control.viceplayerAttr.defend,control.viceplayerAttr.passiveReduce);
				}
				break;
				//增加血量，只设置当前血量，不设置最大血量
			case AttrEffectEnum.HpUP:
				if(p.target==0){
					attr.AddjustHP(v);
				}
				else{
					control.playerAttr.AddjustHP(v);
					control.viceplayerAttr.AddjustHP(v);
				}
				break;
				//增加血量，只设置最大血量,按百分比增加当前血量
			case AttrEffectEnum.HpMaxUp:
				if(p.target==0){
					// adjust is taken from the old maximum before scaling: maxHP 1000 with v 0.1
					// gives a maximum of 1100 and raises current HP by 100.
					float adjust=attr.maxHP*v;
					attr.maxHP*=1+v;
					attr.AddjustHP(adjust);
				}
				else{
					float adjust=control.playerAttr.maxHP*v;
					control.playerAttr.maxHP*=1+v;
					control.playerAttr.AddjustHP(adjust);
					adjust=control.viceplayerAttr.maxHP*v;
					control.viceplayerAttr.maxHP*=1+v;
					control.viceplayerAttr.AddjustHP(adjust);
				}
				break;
			case AttrEffectEnum.MoneyUp:
				// Only key 1 of the result table is scaled, and the result is truncated to int:
				// 150 with v 0.25 becomes 187.
				if(UserData.dicResultCommon.ContainsKey(1)){
					float money=UserData.dicResultCommon[1];
					money*=1+v;
					UserData.dicResultCommon[1]=(int)money;
				}
				break;
				//出现破防时间增加
			case AttrEffectEnum.DefendBreakTime:
				BossAttribute ba=(BossAttribute)values[0];
				ba.timeDB+=v;
				break;
			case AttrEffectEnum.WakanSpeedUP:
				if(p.target==0){
					// With target 0, only the coefficient of the hero's own slot (primary or vice)
					// is set; the value replaces the old one instead of multiplying it.
					if(attr.isPrimary){
						control.wakanControl.passiveCoefficient1=1+v;
					}
					else{
						control.wakanControl.passiveCoefficient2=1+v;
					}
				}
				else{
					control.wakanControl.passiveCoefficient1=1+v;
					control.wakanControl.passiveCoefficient2=1+v;
				}
				break;
			case AttrEffectEnum.InvincibleByWakan:
				if(p.target==0){
					attr.InvincibleRandom=v;
				}
				else{
					control.playerAttr.InvincibleRandom=v;
					control.viceplayerAttr.InvincibleRandom=v;
				}
				break;
			}
		}
	}
}
