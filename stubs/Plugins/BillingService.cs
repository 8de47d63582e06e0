// Stand-in for the operator billing service that ChargeController asks to take a payment. No
// payment can be made here: it answers unpaid, always, unless a test's own call sets it to pay.
using UnityEngine;

public static class BillingService
{
	static bool paysForTest;

	/// <summary>For tests only: makes the service answer paid (true) or unpaid (false).</summary>
	public static void SetPaysForTest(bool pays) { paysForTest = pays; }

	/// <summary>Asks for a payment of price fen (100 = 1 yuan) for the order; true when it was paid.</summary>
	public static bool Pay(string orderId, int price)
	{
		Debug.Log("Billing " + orderId + " " + price + (paysForTest ? " paid" : " unpaid"));
		return paysForTest;
	}
}
