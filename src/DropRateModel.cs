/// <summary>
/// Holds a drop rate value, an integer array named store and a times count.
/// </summary>
public class DropRateModel
{
	public int droprate;
    public int[] store;
    public int times;
}
