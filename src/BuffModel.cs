/// <summary>
/// Buff definition that changes at most two attributes, through the buff1/value1 and buff2/value2
/// pairs.
/// </summary>
public class BuffModel
{
    //buff信息
    public int id;

    public string name;
	
	//buff目标
	public int target;

	//buff持续时间（毫秒）
	public float duration = 0;
		
	//buff特效
	public string image;
	
	//buff声音
	public string sound;
	
	//影响属性1
	public int buff1 = 0;
	
	//影响值1
	public float value1 = 0;
	
	//影响属性2
	public int buff2 = 0;
	
	//影响值2
	public float value2 = 0;
}
