/*
 * Base for player skills: Cast stores the given SkillControl, sets casting and records the start
 * time in oldTime.
 */
using UnityEngine;

/// <summary>
/// Player相关技能
/// </summary>
public class PlayerSkill : MonoBehaviour 
{
	//是否施放中
	protected bool casting;
	//玩家属性
	protected PlayerAttribute attr;
	
	//最后一次计算技能的开始时间
	protected float lastTime;
	
	//上一次运行的时间
	protected float oldTime;

	protected SkillControl control;
	
	public virtual void Cast(SkillControl con)
	{
		control = con;
		
		casting = true;
		
		oldTime = Time.time;
	}
}
