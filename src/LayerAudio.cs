/// <summary>
/// Clip index of the boss's accumulate sound, which has no clip (-1 plays nothing).
/// </summary>
public enum LayerAudio
{
	BossAccumulate = -1,
}
