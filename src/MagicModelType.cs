/// <summary>
/// Piece count of one magic piece won in battle.
/// </summary>
public enum MagicModelType
{
	NORMAL = 1,
}
