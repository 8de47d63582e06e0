/// <summary>
/// Image asset names for one general, found by ID.
/// </summary>
public class GeneralsAssetModel
{
	public int ID;
	
	//图标
	public string iconImg;
	
	//全身
	public string bodyImg;
	
	//头部
	public string headImg;

    //名字
    public string nameImg;
}
