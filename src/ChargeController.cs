using UnityEngine;

public class ChargeController : MonoBehaviour
{
	public static string DATA_STRING = "User_Charge_Data";

	public void DoCharge(int price, ChargeType type)
	{
	}

	public void DoTestCharge(int price, ChargeType type)
	{
	}
}
