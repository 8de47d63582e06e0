/// <summary>
/// The frames of a wingman's laser. init starts each wingman at a different frame, so two lasers
/// side by side do not flicker in step.
/// </summary>
public class FrameAnimation2 : SpriteAnimation
{
	public void init(int wingmanIndex)
	{
		firstFrame = frames.Length == 0 ? 0 : wingmanIndex % frames.Length;
		Restart(firstFrame);
	}
}
