/// <summary>
/// Values are not in event order; the Wei, Shu and Wu checks are 5, 3 and 8.
/// </summary>
public enum TriggerEnum
{
    //点击技能3后
    AfterSkill3 = 1,
    //战斗开始前
    BeforeBattle = 2,
    //自己是蜀国
    WithShu = 3,
    //杀死一名战斗者
    DestroyOne = 4,
    //自己是魏国
    WithWei = 5,
    //战斗结果
    BattleResult = 6,
    //防御破
    DefendBreak = 7,
    //自己是吴国
    WithWu = 8,
    //生命值变动后
    HealthPoint = 9,
    //生命值<=0
    ToDie = 10,
    //受到伤害后
    BeHurt = 11

}
