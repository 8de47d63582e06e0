/// <summary>
/// Clip index of the skill level-up notice, the info sound of the other notices on layer 0.
/// </summary>
public enum WarningSound
{
	SKILL_LEVEL_UP = 24,
}
