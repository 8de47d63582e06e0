/*
 * Shows only an equipment icon sprite; Clean sets it back to a fixed placeholder.
 */
using UnityEngine;

public class EquipIconWithNoName : MonoBehaviour
{
	public UISprite icon;
	
	public void SetData(UserEquipModel uem)
	{
		icon.spriteName = uem.model.icon;
	}
	
	public void Clean()
	{
		icon.spriteName = "wuqicao-none";
	}
}
