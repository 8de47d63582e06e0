/// <summary>
/// Holds a battle's id, which defaults to 0, and its difficulty value.
/// </summary>
public class BattleModel
{
    public int ID = 0;
    public int difficult;
}
