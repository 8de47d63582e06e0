/// <summary>
/// Holds dialogue lines tied to a boss id and a general id, with a priority flag.
/// </summary>
public class StoryModel
{
    public int bossid;
    public int generalid;
    public string[] dialogues;
    public bool priority;
}
