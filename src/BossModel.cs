/// <summary>
/// Plain data holder for one boss: most stats are float arrays, alongside a single float,
/// identifiers, a group number, an image name and two flags. It has no logic.
/// </summary>
public class BossModel
{
    public int ID;
    public string name;
    public float[] hp;
    public float[] attack;
    public float[] defend;
    public float[] movespeed;
    public float[] bulletspeed;
    public float[] bulletrate;
    public float[] maxDB;
    public float[] recoverDB;
    public float[] timeDB;
    public float effectDB;
    public string warningID;
    public int group;
    public string bossimage;
    public bool dialogue;
    public bool bigBoss;
}
