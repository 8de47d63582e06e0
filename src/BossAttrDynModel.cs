/// <summary>
/// Holds float attribute values for a boss, including hp, atk, defend and several DB values.
/// </summary>
public class BossAttrDynModel
{
    public float Pattr;
    public float PattrNext;
    public float hp;
    public float atk;
    public float maxDB;
    public float recoverDB;
    public float defend;
    public float effectDB;
    public float timeDB;
}
