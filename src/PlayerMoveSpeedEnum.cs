/// <summary>
/// Three move speed values, 10 apart, from Low to High.
/// </summary>
public class PlayerMoveSpeedEnum 
{
	public const float Low = 10f;
	public const float Normal = 20f;
	public const float High = 30f;
}
