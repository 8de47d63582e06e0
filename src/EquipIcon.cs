/*
 * Shows an equipment icon with a selection halo and an equipped marker; equipData holds the
 * current item and is null whenever the icon is cleared.
 */
using UnityEngine;

public class EquipIcon : MonoBehaviour
{
	public UISprite iconSprite;
	public UISprite haloSprite;
	public UISprite equipedSprite;
	
	public UserEquipModel equipData;

	public void SetSelector(bool isSelector)
	{
		// Selection is ignored on an empty icon, so the halo never shows without equipment.
		if(equipData == null) 
			return;
		
		haloSprite.enabled = isSelector;
	}

	public void SetEquipData(UserEquipModel uem)
	{
		if(uem == null || uem.model == null)
		{
			Clean();
			return;
		}
		
		equipedSprite.enabled = false;
		equipData = uem;
		iconSprite.spriteName = uem.model.icon;
		
		// Status 1 turns on the equipped marker; any other status leaves it off after the reset
		// above.
		if(equipData.status == 1)
			equipedSprite.enabled = true;
	}
	
	public void Clean()
	{
		iconSprite.spriteName = "wuqicao-none";
		haloSprite.enabled = false;
		equipedSprite.enabled = false;
		equipData = null;
	}
}
