/// <summary>
/// Holds one skill's configuration: display data; upgrade, evolve and cast costs; flags for moving,
/// changing, attacking, continuing and following; three coefficients and a bullet count; and
/// BuffID, where 0 means no buff.
/// </summary>
public class SkillModel
{
	public string id;
	public string name;
	public string asset;
	public string icon;
	public string description;
	public string description1;
    //升级消耗
    public int upgradeCost1;
    //进化消耗
    public int upgradeCost2;
	//释放消耗
	public int castCost;
	public bool canMove;
	public bool canChange;
	public bool canAttack;
	public bool canCastContinue;
	public bool canFollow;
	public float Times;
	public float Coefficient1;
	public float Coefficient2;
	public float Coefficient3;
	public int BulletNum;
    //buffid,对应buff的配置编号，0表示没有【buff】
    public int BuffID;
}
