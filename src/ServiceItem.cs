/*
 * Shows one shop row for a magic item and handles buying it. SetData loads the model and locks the
 * row if a boost of that type is already in use. A click buys the item when money suffices: type
 * 100 adds one skill charge, and any other type buys a temporary boost and records its type. The
 * row then locks.
 */
using UnityEngine;

public class ServiceItem : MonoBehaviour {
	
	public UISprite icon;
	
	public UILabel lblName;
	public UILabel lblDesc;
	public UILabel lblPrirce;
	
	public UISprite spriteAlreadyBuy;
	
	
	public GameObject buttonSprite;
	public GameObject buttonAlreadyBuy;
	
	
	public UILabel lblSkillAmount;
	
	private bool isAdd;
	
	public MagicModel model;
	
	/// <summary>
	/// Once false, clicks are ignored; SetAlreadyBuy is the only place that clears it.
	/// </summary>
	private bool canBuy = true;
	
	void Start() {
		// A row that SetData has already marked as bought keeps that state.
		if (canBuy) {
			spriteAlreadyBuy.enabled = false;
			buttonAlreadyBuy.SetActive(false);
		}
		
		UIEventListener.Get(buttonSprite.gameObject).onClick = OnBuyClick;
	}
	
	public void SetData(int magicID, bool add = false) {
		isAdd = add;
		
		model = MagicManager.GetMagicModelByID(magicID);
		
		icon.spriteName = model.icon;
		
		lblName.text = model.name;
		lblDesc.text = model.description;
		lblPrirce.text = model.price.ToString();
		
		if (UserData.dicUseMagicByType.ContainsKey(model.type)) {
		    SetAlreadyBuy();
		}
	}
	
	private void OnBuyClick(GameObject obj) {
		if (!canBuy)
		    return;
		
		int needPrice = model.price;
		
		// Without enough money, a notice with sound is shown and nothing is spent or locked.
		if (UserData.Money < needPrice) {
			InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
			InformationManager.Add(InformationEnum.NoMoney);
			return;
		}
		
		if (model.type == 100) {
			UserManager.SaveMoney(-needPrice);
			UserManager.SaveSkillAmount(1);
		}
		else {
			// 购买增益
			MagicManager.BuyTmpMagic(model.id, needPrice);
			// Recording the type here makes SetData lock rows of the same type that are set up
			// later.
			UserData.dicUseMagicByType.Add(model.type, 1.0f);
		}
		
		if (lblSkillAmount != null)
		    lblSkillAmount.text = UserData.SkillAmount.ToString();
		
		// Only type 100 can be bought again on a row set up with add; a boost is bought once.
		if (!isAdd || model.type != 100) {
		    SetAlreadyBuy();
		}
	}
	
	private void SetAlreadyBuy() {
		spriteAlreadyBuy.enabled = true;
		buttonSprite.SetActive(false);
		
		buttonAlreadyBuy.SetActive(true);
		
		canBuy = false;
		
		// Removing the collider stops the hidden button from taking clicks at all.
		Destroy(buttonSprite.GetComponent<BoxCollider>());
	}
}
