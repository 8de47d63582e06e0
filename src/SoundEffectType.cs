/// <summary>
/// Layer index of an achievement reward's sound: layer 0, as for the other achievement notices.
/// </summary>
public enum SoundEffectType
{
	LEVEL_MIAO = 0,
}
