/// <summary>
/// Clip indexes for PlayLayerSound. The player skill has no clip of its own (-1 plays nothing).
/// </summary>
public enum LayerSoundEnum
{
	PlayerSkill = -1,
}
