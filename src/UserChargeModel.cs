public class UserChargeModel
{
    /// <summary>
    /// 交易订单号
    /// </summary>
    public string exorderno;

    /// <summary>
    /// 商品iD
    /// </summary>
    public int waresid;

    /// <summary>
    /// 商品价格
    /// </summary>
    public int price;

    /// <summary>
    /// 游戏币数量
    /// </summary>
    public int gainmoney;

    /// <summary>
    /// 自定义参数（授权时获取的Cppprivate原样返回）
    /// </summary>
    public string cppprivateinfo;

    /// <summary>
    /// Stores the order details of one purchase exactly as given.
    /// </summary>
    public UserChargeModel(int aWaresid, int aPrice, int aGainMoney, string aExorderno, string aCppprivateinfo)
    {
        waresid = aWaresid;
        price = aPrice;
        gainmoney = aGainMoney;
        exorderno = aExorderno;
        cppprivateinfo = aCppprivateinfo;
    }
}
