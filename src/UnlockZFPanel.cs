/*
 * Confirmation panel for unlocking general 1. Confirm spends 100000 money if the player has that
 * much, unlocks the general, shows a notice, closes and has the general controller reload.
 * Otherwise it sets the notice sound and shows a not-enough-money message.
 */
using UnityEngine;

public class UnlockZFPanel : MonoBehaviour
{
	public GameObject btnClose;
	public GameObject btnConfirm;
	
	public GeneraController genController;
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(btnClose).onClick = OnCloseClick;
		UIEventListener.Get(btnConfirm).onClick = OnConfirmClick;
	}
	
	void OnCloseClick(GameObject obj)
	{
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked,1); // button click sound
		
		gameObject.SetActive(false);
	}
	
	void OnConfirmClick(GameObject obj)
	{
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked,1); // button click sound
		
		// The check is >=, so exactly 100000 is enough and leaves a balance of 0.
		if(UserData.Money >= 100000)
		{
			UserManager.SaveMoney(-100000);
			GeneralManager.DoUnlockGeneral(1);
			InformationManager.AddImediatly(InformationEnum.UnlockGeneral, new string[]{GeneralManager.GetGeneralModel(1).name});
			
			// The panel closes before genController reloads its generals.
			gameObject.SetActive(false);
			genController.ReLoadGenerals(1);
		}
		else
		{
			InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal,1);
			// 屏幕下提示银币不足。
			InformationManager.AddImediatly(InformationEnum.NoMoney, new string[0]);
		}
	}
}
