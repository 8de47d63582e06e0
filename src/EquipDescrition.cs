/*
 * Fills an equipment detail panel from a UserEquipModel: icon, name coloured by quality, owner
 * general's name, price, base attack, random attribute rows and computed force. Every call clears
 * the panel first. A null model leaves it cleared and hides the icon, the three sprites and the
 * force label.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipDescrition : MonoBehaviour
{
	public UILabel equipName;
	public EquipIcon equipIcon;
	public UILabel txtOwner;
	public UILabel txtPrice;
	public UILabel txtBaseAttck;
	
	public GameObject spriteOwner;
	public GameObject spritePrice;
	public GameObject spriteAttack;
	
	public UILabel txtEquipForce;
	
	public List<EquipAttItem> equipAttItems;
	
	public void SetClickEquip(UserEquipModel uem)
	{
		// Clearing first ensures that rows skipped below show nothing instead of data from the
		// previously shown equipment.
		Clean();
		
		if(uem == null)
		{
			equipIcon.gameObject.SetActive(false);
			spriteOwner.SetActive(false);
			spritePrice.SetActive(false);
			spriteAttack.SetActive(false);
			txtEquipForce.gameObject.SetActive(false);
			return;
		}

		// UpdateView
		// Icon
		equipIcon.SetEquipData(uem);
		equipIcon.gameObject.SetActive(true);
		equipName.gameObject.SetActive(true);
		spriteOwner.SetActive(true);
		spritePrice.SetActive(true);
		spriteAttack.SetActive(true);
		txtEquipForce.gameObject.SetActive(true);
		
		// Name
		equipName.text = uem.model.name;
		equipName.color = ColorTools.GetEquipColor(uem.quality);
	
		txtOwner.text = GeneralManager.GetGeneralModel(uem.generalID).name;
		txtPrice.text = uem.model.price.ToString();
		txtBaseAttck.text = uem.model.atk.ToString();
		
		// Random attributes line up by index with equipAttItems, and a type of 0 marks an empty
		// slot: randomType [3, 0, 5] fills rows 0 and 2 only.
		for(int i = 0; i < uem.randomType.Length; i++)
		{
			if(uem.randomType[i] == 0)
				continue;
			
			EquipAttItem item = equipAttItems[i];
			item.SetAttData(uem.randomType[i],uem.randomAtt[i]);
		}
		
		txtEquipForce.text = UserManager.CalculateEquipForce(uem).ToString();
	}
	
	public void Clean()
	{
		// Clean hides only the name; SetClickEquip decides whether the icon, sprites and force
		// label are visible.
		equipName.gameObject.SetActive(false);
		equipIcon.Clean();
		txtOwner.text = string.Empty;
		txtPrice.text = string.Empty;
		txtBaseAttck.text = string.Empty;
		
		foreach(EquipAttItem item in equipAttItems)
		{
			item.Clean();
		}
	}
}
