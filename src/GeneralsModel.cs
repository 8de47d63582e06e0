/// <summary>
/// Holds one general's configuration: identity, combat stats, bullet rate and speed, gender, group,
/// skill ids, costs and description. The hp, wakan, attack, defend, speed, defendbreak and cost1
/// values and the four skill ids are not kept as plain fields. Each setter turns the value into
/// text and stores AES.Encrypt of it in a private string. Each getter runs AES.Decrypt and, for
/// numbers, parses the result back, with ToString and Parse both using the current culture. A
/// compound update such as model.attack += 5 therefore decrypts, adds and re-encrypts. The Basic
/// fields and all other fields are plain.
/// </summary>
public class GeneralsModel
{
    public int ID;

    public string name;

    private string strHp;

    public float hp
    {
        get { return float.Parse(AES.Decrypt(strHp)); }
        set { strHp = AES.Encrypt(value.ToString()); }
    }

    private string strWakan;

    public float wakan
    {
        get { return float.Parse(AES.Decrypt(strWakan)); }
        set { strWakan = AES.Encrypt(value.ToString()); }
    }

    public float wakanBasic;

    private string strAttack;

    public float attack
    {
        get { return float.Parse(AES.Decrypt(strAttack)); }
        set { strAttack = AES.Encrypt(value.ToString()); }
    }

    private string strDefend;

    public float defend
    {
        get { return float.Parse(AES.Decrypt(strDefend)); }
        set { strDefend = AES.Encrypt(value.ToString()); }
    }

    private string strSpeed;

    public float speed
    {
        get { return float.Parse(AES.Decrypt(strSpeed)); }
        set { strSpeed = AES.Encrypt(value.ToString()); }
    }

    public float speedBasic;

    private string strDefendbreak;

    public float defendbreak
    {
        get { return float.Parse(AES.Decrypt(strDefendbreak)); }
        set { strDefendbreak = AES.Encrypt(value.ToString()); }
    }

    public float defendbreakBasic;

    //武将子弹发射速率
    public float bulletrate;

    //武将子弹发射速度
    public float bulletspeed;
	
	public int gender;
	
	public int group;

    private string _skillid1;

    public string skillid1
    {
        get { return AES.Decrypt(_skillid1); }
        set { _skillid1 = AES.Encrypt(value); }
    }

    private string _skillid2;

    public string skillid2
    {
        get { return AES.Decrypt(_skillid2); }
        set { _skillid2 = AES.Encrypt(value); }
    }

    /// <summary>
    /// 武将带普通攻击2时的发射速率
    /// </summary>
    public float bulletrate2;

    /// <summary>
    /// 武将带普通攻击2时的子弹速度
    /// </summary>
    public float bulletspeed2;

    private string _skillid3;
    public string skillid3
    {
        get { return AES.Decrypt(_skillid3); }
        set { _skillid3 = AES.Encrypt(value); }
    }
	
	private string _skillid4;
    public string skillid4
    {
        get { return AES.Decrypt(_skillid4); }
        set { _skillid4 = AES.Encrypt(value); }
    }

    public float hpImprove;
	
	public bool canUse;
	
	public string asset;

    private string _cost1;

    public int cost1
    {
        get { return int.Parse(AES.Decrypt(_cost1)); }
        set { _cost1 = AES.Encrypt(value.ToString()); }
    }
	
	public int cost2;

    /// <summary>
    /// 描述
    /// </summary>
    public string desc;
}
