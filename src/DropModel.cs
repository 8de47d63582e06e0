using System.Collections.Generic;

public class DropModel
{
    public int ID;
    public bool type;//true 武将卡，false 装备卡
	/// <summary>
	/// Stays null unless assigned, so readers must check before iterating.
	/// </summary>
	public List<DropRateModel> listRate;
}
