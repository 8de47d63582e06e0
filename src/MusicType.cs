/// <summary>
/// Clip index of an achievement reward's sound: the info sound of the other achievement notices.
/// </summary>
public enum MusicType
{
	Effect = SoundLayerIndexEnum.Info,
}
