/// <summary>
/// Integer sound group codes 0 to 3; Sound4 is 0, not 4.
/// </summary>
public class SoundGroupTypeEnum 
{
	public const int Sound4 = 0;
	public const int Sound5 = 1;
	public const int Sound6 = 2;
	public const int SoundSpecial = 3;
}
