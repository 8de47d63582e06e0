using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The attribute tab of the Character screen: the shown general's six attributes, and the
/// purchase of the chosen attribute (currentType, 1 hp, 2 wakan, 3 attack, 4 defend,
/// 5 defendbreak, 6 speed) for every general, at its price in GameConfig.dicAttPrice. Buying the
/// attribute to the full goes through the payment confirm, whose payback
/// (GeneralManager.BuyGeneralAttAll) ends in BuyAllback.
/// </summary>
public class AttriWindow : MonoBehaviour
{
	public List<GenAttIcon> attIcons;
	public List<GeneralAttItem> attItems;
	public UILabel lblPrice;
	public GameObject btnBuy;
	public GameObject btnBuyAll;
	public Paypopconfirm payConfirm;
	public int buyAllPrice = 1000;

	public int currentType = 1;

	void Awake()
	{
		GeneralManager.SetScript(this);
		foreach (GenAttIcon icon in attIcons)
		{
			UIEventListener.Get(icon.gameObject).onClick = OnAttClick;
		}
		UIEventListener.Get(btnBuy).onClick = OnBuyClick;
		UIEventListener.Get(btnBuyAll).onClick = OnBuyAllClick;
	}

	void OnEnable()
	{
		Refresh();
	}

	public int CurrentPrice
	{
		get { return GameConfig.dicAttPrice[currentType].Price; }
	}

	private void Refresh()
	{
		foreach (GenAttIcon icon in attIcons)
		{
			icon.SetClick(icon.attType == currentType);
		}
		lblPrice.text = CurrentPrice.ToString();
		GeneralsModel model = GeneralManager.GetGeneralModel(Globe.CurShowGeneralID);
		float[] values = { model.hp, model.wakan, model.attack, model.defend, model.defendbreak, model.speed };
		for (int i = 0; i < attItems.Count && i < values.Length; i++)
		{
			attItems[i].SetValue(values[i]);
		}
	}

	private void OnAttClick(GameObject go)
	{
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.AttributeSelected, 1);
		currentType = go.GetComponent<GenAttIcon>().attType;
		Refresh();
	}

	private void OnBuyClick(GameObject go)
	{
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
		int price = CurrentPrice;
		if (UserData.Money < price)
		{
			InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
			InformationManager.AddImediatly(InformationEnum.NoMoney, new string[0]);
			return;
		}
		GeneralManager.BuyGeneralAtt(Globe.CurShowGeneralID, currentType, price);
		Refresh();
	}

	private void OnBuyAllClick(GameObject go)
	{
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
		payConfirm.Show(buyAllPrice, TextManager.GetText(100005 + currentType), ChargeType.AttributeOneFull);
	}

	public void BuyAllback()
	{
		Refresh();
	}
}
