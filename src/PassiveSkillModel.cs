/// <summary>
/// Holds one passive skill's configuration: text, two level costs, a target, a trigger, and two
/// attribute effects with their values.
/// </summary>
public class PassiveSkillModel
{
	public string id;
	public string name;
	public string description;
    public string description1;
    public int lvcost1;
    public int lvcost2;	
	public int target;
	public TriggerEnum limit;
	public AttrEffectEnum buff1;
	public float value1;
	public AttrEffectEnum buff2;
	public float value2;
}
