/// <summary>
/// Holds one store entry. droprate and the runtime-only droprateend bound its drop interval, and
/// itemID and the two quantity fields give the item and its amount.
/// </summary>
public class StoreItemModel
{
    //为了兼容之前存储的配置，添加droprateend属性，此值不从配置文件加载，仅在程序运行中使用
    // 存7个值，drop0|drop1|drop2|drop3|drop4|drop5|drop6，则drop0到drop1，drop1到drop2，以此类推 
    // 表示有掉落的概率区间，从上一个值的下一个到后面值的结束
    public int droprate;

    //掉落概率结束
    public int droprateend;

    public int itemID;

    //掉落数量（物品的数量）
    public int quantity;

    //掷筛子随机数量（物品数量的概率）
    public int quantityS;
}
