/// <summary>
/// Random helpers for equipment and magic rolls.
/// </summary>
public class MathHelper
{
	/// <summary>
	/// Both bounds are included: GetRandom(1, 5) gives 1, 2, 3, 4 or 5.
	/// </summary>
	public static int GetRandom(int min, int max)
	{
		return UnityEngine.Random.Range(min, max + 1);
	}
}
