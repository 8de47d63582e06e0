/// <summary>
/// Globe.chapterStatus when the chapter screen is entered (1 is set by the battle result).
/// </summary>
public enum ChapterStatusEnum
{
	Enter = 0,
}
