using UnityEngine;

/// <summary>
/// Takes every payment of the game, on the object tagged "Charge". Each charge is an order that
/// the billing service is asked to pay; it is reported to analytics, and only a paid order raises
/// UserData.RMB and grants what was bought. Prices are in fen (100 = 1 yuan).
/// </summary>
public class ChargeController : MonoBehaviour
{
	/// <summary>
	/// PlayerPrefs key of the number of orders placed, which makes each order number unique.
	/// </summary>
	public static string DATA_STRING = "User_Charge_Data";

	/// <summary>
	/// The last order placed.
	/// </summary>
	public UserChargeModel curOrder;

	public void DoCharge(int price, ChargeType type)
	{
		curOrder = new UserChargeModel((int)type, price, GetGainMoney(price, type), NewOrderNo(), type.ToString());
		TalkingGameSDK sdk = TalkingGameSDK.getInstance();
		sdk.ChargeRequest(curOrder.exorderno, curOrder.cppprivateinfo, price / 100.0, curOrder.gainmoney);

		if (!BillingService.Pay(curOrder.exorderno, price))
		{
			return;
		}
		sdk.ChargeSuccess(curOrder.exorderno);
		// The yuan paid gate the VIP reward and the first-charge bonus.
		UserData.RMB += price;
		UserManager.SaveBaseData();
		Grant(curOrder, type);
	}

	/// <summary>
	/// A test purchase from the mall: it is charged through the same service as any other, so it
	/// grants only what a paid order grants.
	/// </summary>
	public void DoTestCharge(int price, ChargeType type)
	{
		DoCharge(price, type);
	}

	/// <summary>
	/// The coins of each money pack, as the mall shows them.
	/// </summary>
	private static int GetGainMoney(int price, ChargeType type)
	{
		if (type != ChargeType.Money)
		{
			return 0;
		}
		switch (price)
		{
			case 100: return 50000;
			case 500: return 275000;
			case 1000: return 600000;
			case 2000: return 1500000;
		}
		return 0;
	}

	private static string NewOrderNo()
	{
		string saved = DataManager.GetString(DATA_STRING);
		int count = string.IsNullOrEmpty(saved) ? 1 : int.Parse(saved) + 1;
		DataManager.SetString(DATA_STRING, count.ToString());
		return SystemInfo.deviceUniqueIdentifier + "-" + count;
	}

	private void Grant(UserChargeModel order, ChargeType type)
	{
		switch (type)
		{
			case ChargeType.Money:
				UserManager.SaveMoney(order.gainmoney);
				InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);
				InformationManager.AddImediatly(InformationEnum.GetMoney, order.gainmoney.ToString());
				break;
			case ChargeType.BuySkill:
				SkillControl.BuySkillCallback();
				break;
			case ChargeType.SkillFull:
				SkillManager.UpgradeSkillToMaxInOneClick();
				break;
			case ChargeType.SkillActivity:
				AdManager.PayBack();
				break;
			case ChargeType.Reborn:
				GameObject.FindWithTag("GameController").GetComponent<GameController>().ToReborn();
				break;
			case ChargeType.AttributeOneFull:
				GeneralManager.BuyGeneralAttAll();
				break;
		}
	}
}
