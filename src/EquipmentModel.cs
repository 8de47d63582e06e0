/// <summary>
/// Holds one equipment definition. UserEquipModel takes quality from here and rolls its random
/// attributes within the atk, def, spr, vit and brk min/max pairs.
/// </summary>
public class EquipmentModel
{
    public int id;
    public string name;
    public int ascription;
    public string icon;
    public int quality;
    public float atk;
    public int minA;
    public int maxA;
    public float vitmin;
    public float vitmax;
    public float atkmin;
    public float atkmax;
    public float defmin;
    public float defmax;
    public float sprmin;
    public float sprmax;
    public float spdmin;
    public float spdmax;
    public float brkmin;
    public float brkmax;
    public int price;
}
