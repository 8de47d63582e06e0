using UnityEngine;

public class AttriWindow : MonoBehaviour
{
	public int currentType;

	public void BuyAllback()
	{
	}
}
