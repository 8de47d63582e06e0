/// <summary>
/// States of GameController.state that decide how the switch-general button looks.
/// </summary>
public class GameStateEnum
{
	// 1 running with both heroes
	public const int Normal = 1;
	// 2 after one hero fell
	public const int Boss2 = 2;
	public const int Boss1 = 3;
}
