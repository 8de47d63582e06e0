/// <summary>
/// Action index of a general's voice for PlayGeneralAudio; 1, 3 and 4 are used as literals.
/// </summary>
public class GeneralAudioType
{
	public const int Skill = 2;
}
