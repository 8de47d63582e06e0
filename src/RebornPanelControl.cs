/*
 * Wires the revive panel's three buttons: buy starts a charge of 200 of type Reborn, upgrade sets
 * Globe.NeedToUpgrade then calls ToDead, and close calls ToDead directly.
 */
using UnityEngine;

public class RebornPanelControl : MonoBehaviour {
	
	public UISprite characterImg;
	public GameObject clickBuy;
	public GameObject clickUpgrade;
	public GameObject clickClose;
	public GameController control;
	
	private ChargeController chargeControl;
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(clickBuy).onClick = Clickbuy;
		UIEventListener.Get(clickUpgrade).onClick = Clickupgrade;
		UIEventListener.Get(clickClose).onClick = Clickclose;
		// Clickbuy relies on an object tagged Charge being found here.
		chargeControl = GameObject.FindGameObjectWithTag("Charge").GetComponent<ChargeController>();
	}
	
	public void ShowCharacterImg(int id)
	{
		// For id 3 the sprite name becomes "3-1".
		characterImg.spriteName = id.ToString() + "-1";
	}
	
	private void Clickbuy(GameObject obj)
	{
		chargeControl.DoCharge(200,ChargeType.Reborn);
	}
	
	private void Clickupgrade(GameObject obj)
	{
		Globe.NeedToUpgrade = true;
		control.ToDead();
	}
	
	private void Clickclose(GameObject obj)
	{
		control.ToDead();
	}
}
