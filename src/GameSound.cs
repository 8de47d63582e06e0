namespace GameEnum
{
	/// <summary>
	/// Clip index of the low-HP warning, played on layer 1 like the hero-died notice.
	/// </summary>
	public class GameSound
	{
		public const int ResourceHPTooLow = 23;
	}
}
