/// <summary>
/// Achievement definition from configuration. para and value hold the parameters and required
/// amounts for its type.
/// </summary>
public class AchievementModel
{
    public int id;              //成就ID
    public int sortID;          //成就顺序
    public string name;         //成就名称
    public string icon;         //成就icon
    public string description;  //成就描述
    public int type;            //成就类型
    public int group;           //成就分类
    public int[] para;          //参数
    public int[] value;         //要求
    public bool showProgress;   //是否显示进度
    public int RewardType;       //奖励类型
    public int RewardValue;      //奖励量
    public string RewardDescription; //奖励描述
}
