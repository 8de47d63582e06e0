/*
 * Clickable attribute icon: it takes a localized name from attType and hides its halo until
 * SetClick turns it on. While the player has not reached the chapter that unlocks buying
 * attributes, the number sprite is hidden.
 */
using UnityEngine;

public class GenAttIcon : MonoBehaviour
{
	public UISprite haloSprite;
	public UISprite iconSprite;
	
	public GameObject spriteNum;
	
	public int attType = 0;
	
	bool isClick = false;
	
	string attName = string.Empty;
	
	void Awake() {
		haloSprite.enabled = false;

		// attType is read in Awake, so it must be set in the inspector; values outside 1–5 leave
		// the name empty.
		switch(attType)
		{
		case 1:
			attName = TextManager.GetText(100016);
			break;
		case 2:
			attName = TextManager.GetText(100017);
			break;
		case 3:
			attName = TextManager.GetText(100018);
			break;
		case 4:
			attName = TextManager.GetText(100019);
			break;
		case 5:
			attName = TextManager.GetText(100020);
			break;
		}
	}
	
	void Start ()
	{
		if(UserData.maxPassChapterID < LockFunctionEnum.BuyAttribute)
		{
			spriteNum.SetActive(false);
		}
	}
	
	public void SetClick(bool _isClick)
	{
		isClick = _isClick;
		
		haloSprite.enabled = isClick ; 
	}
	
	public string AttName
	{
		get
		{
			return attName;
		}
	}
}
