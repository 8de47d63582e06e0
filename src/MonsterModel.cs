/// <summary>
/// Plain data holder for a monster's stats as float arrays, plus a skill ID string.
/// </summary>
public class MonsterModel
{
    public int ID;
    public string name;
    public float[] hp;
    public float[] attack;
    public float[] defend;
    public float[] movespeed;
    public float[] bulletspeed;
    public float[] bulletrate;
    public string skillID;
}
