/// <summary>
/// Holds one chapter's configuration: its name, level, images, description and group; its battle
/// ids as one full list plus separate normal, elite and boss lists; four award arrays; the hidden
/// boss id in bossID; and further numeric and flag fields read elsewhere.
/// </summary>
public class ChapterModel
{
    //关卡id
    public int ID;
    //关卡名称
    public string name;
    //关卡(势力区域)
    public int level;
    //关卡图片
    public string img;
    //关卡图片(Boss图片)
    public string bossImg;
    //关卡描述
    public string desc;
    //关卡组
    public int group;


    //关卡所有关卡id集合（normal，elite,boss）
    public string[] battleIDs;

    //normal关卡id集合
    public string[] battleIDs1;

    //elite关卡id集合
    public string[] battleIDs2;

    //boss关卡id集合
    public string[] battleIDs3;

    public string[] award1;

    public string[] award2;

    public string[] award3;

    public string[] award4;

    /// <summary>
    /// 隐藏boss的配置id
    /// </summary>
    public int bossID;

    public int wDrop;

    public int bigBoss;

    public int characterID;

    public float attrMin;
    public float attrMax;

    public int TLMBoss;

    public bool WEBaward;

    public int force;



}
