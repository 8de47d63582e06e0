/// <summary>
/// UserMaigcData.status of an equipped magic (-1 not fused, 0 fused and not equipped).
/// </summary>
public enum MagicUsed
{
	Used = 1,
}
