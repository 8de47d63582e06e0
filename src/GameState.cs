/// <summary>
/// States of GameController.state tested by the pause button and the boss dialogue.
/// </summary>
public class GameState
{
	// The battle is over (GameController.GameOver sets 0); a finished run cannot be paused.
	public const int Dead = 0;
	// GameController has no tutorial state, so no battle is ever in this one.
	public const int Teaching = -2;
}
