/// <summary>
/// Holds one magic definition. UserMaigcData copies its quality and rolls values between min and
/// max to accuracy decimal places.
/// </summary>
public class MagicModel
{
	public int id;
	public string name;
    public int quality;
    public string icon;
    public int type;
    public float min;
    public float max;
    public int price;
    public string description;
    public int accuracy;
    public int amount;
    public int cost;
    public string dropboss;
    public int force;
}
