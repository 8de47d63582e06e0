/// <summary>
/// Clip indexes of a monster's hurt and death sounds; -1 plays nothing, as for the boss hurt sound.
/// </summary>
public class MusicID
{
	public const int SE_enemyHurt = -1;
	public const int SE_enemyDestroyed = -1;
}
