using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The Character screen: lists the player's generals as icons in "GenIconContent", shows the
/// centred one (big head, attributes, skills), and makes the centred general the main one of the
/// pair, the former main becoming the vice general. The pair and their equipped items are what the
/// battle reads.
/// </summary>
public class GeneraController : MonoBehaviour
{
	public GameObject iconPrefab;
	public UIGrid iconGrid;
	public UICenterOnChild centerOnChild;
	public GenBigHead bigHead;
	public GeneralAttContent attContent;
	public GeneralSkillContent skillContent;
	public GeneralHeadController headController;
	public GameObject unlockPanel;
	public GameObject btnChoose;
	public GameObject btnFight;
	public GameObject btnReturn;
	public CharacterUIEffect uieffect;

	private List<GeneralIcon> icons = new List<GeneralIcon>();

	void Start()
	{
		DataManager.initData();
		centerOnChild.onCenter = OnCenter;
		UIEventListener.Get(btnChoose).onClick = OnChooseClick;
		UIEventListener.Get(btnFight).onClick = OnFightClick;
		UIEventListener.Get(btnReturn).onClick = OnReturnClick;
		// Without a chosen pair the default one of the Chapter screen is shown.
		if (UserData.curGeneralsID == -1)
		{
			ChoosePair(3, 6);
		}
		ReLoadGenerals(UserData.curGeneralsID);
		if (uieffect != null)
		{
			uieffect.PlayGoInEffect();
		}
	}

	/// <summary>
	/// Rebuilds the icon list, after an unlock for example, and centres general n.
	/// </summary>
	public void ReLoadGenerals(int n)
	{
		foreach (GeneralIcon icon in icons)
		{
			Destroy(icon.gameObject);
		}
		icons.Clear();
		foreach (UserGeneralData data in GeneralManager.GetGeneralList())
		{
			GameObject go = (GameObject)Instantiate(iconPrefab);
			go.name = "general" + data.ID;
			go.transform.parent = iconGrid.transform;
			go.transform.localScale = Vector3.one;
			GeneralIcon icon = go.GetComponent<GeneralIcon>();
			icon.index = icons.Count;
			icon.SetData(data);
			UIEventListener.Get(go).onClick = OnIconClick;
			icons.Add(icon);
		}
		iconGrid.Reposition();
		MarkPair();
		GeneralIcon center = icons.Find(delegate(GeneralIcon icon) { return icon.generalID == n; });
		centerOnChild.CenterOn((center != null ? center : icons[0]).transform);
	}

	/// <summary>
	/// direction -1 centres the general before the centred one, 1 the one after; the ends stay.
	/// </summary>
	public void LoadNextCenterGen(int direction)
	{
		int index = CenteredIndex() + direction;
		if (index < 0 || index >= icons.Count)
		{
			return;
		}
		centerOnChild.CenterOn(icons[index].transform);
	}

	/// <summary>
	/// Sets the pair the battle uses.
	/// </summary>
	public void ChoosePair(int mainID, int viceID)
	{
		UserData.curGeneralsID = mainID;
		UserData.CurViceGeneralID = viceID;
		MarkPair();
		if (headController != null)
		{
			headController.curChooseHead.HeroID = mainID;
			headController.backHead.HeroID = viceID;
		}
	}

	private int CenteredIndex()
	{
		GameObject center = centerOnChild.centeredObject;
		return icons.FindIndex(delegate(GeneralIcon icon) { return icon.gameObject == center; });
	}

	private void MarkPair()
	{
		foreach (GeneralIcon icon in icons)
		{
			if (icon.generalID == UserData.curGeneralsID || icon.generalID == UserData.CurViceGeneralID)
			{
				icon.SetChoosed();
			}
			else
			{
				icon.ResetChoosed();
			}
		}
	}

	private void OnCenter(GameObject centered)
	{
		GeneralIcon centerIcon = centered.GetComponent<GeneralIcon>();
		Globe.CurShowGeneralID = centerIcon.generalID;
		foreach (GeneralIcon icon in icons)
		{
			icon.SetClickStatus(icon == centerIcon);
		}
		bigHead.SetGeneral(centerIcon.generalID);
		attContent.SetGeneral(centerIcon.generalID);
		if (skillContent != null)
		{
			skillContent.SetGeneral(centerIcon.generalID);
		}
	}

	private void OnIconClick(GameObject go)
	{
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Selected, 1);
		GeneralIcon icon = go.GetComponent<GeneralIcon>();
		centerOnChild.CenterOn(go.transform);
		// General 1 is the one that can be bought with coins.
		if (!icon.canUse && icon.generalID == 1 && unlockPanel != null)
		{
			unlockPanel.SetActive(true);
		}
	}

	private void OnChooseClick(GameObject go)
	{
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
		GeneralIcon icon = icons[CenteredIndex()];
		if (!icon.canUse)
		{
			InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
			InformationManager.AddImediatly(InformationEnum.LockedGen, GeneralManager.GetAchieveNameByGeneral(icon.generalID));
			return;
		}
		if (icon.generalID == UserData.curGeneralsID)
		{
			return;
		}
		// The former main general becomes the vice; choosing the vice swaps the two.
		ChoosePair(icon.generalID, UserData.curGeneralsID);
	}

	private void OnFightClick(GameObject go)
	{
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
		// Chapter mode picks its chapter first; Boss and Defend battles start at once.
		Leave(Globe.gamemode == GameModeEnum.Chapter ? "Chapter" : "RetrainChapter");
	}

	private void OnReturnClick(GameObject go)
	{
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
		Leave("Menu");
	}

	private void Leave(string scene)
	{
		UIEffect.Callback callBack = delegate
		{
			Globe.loadName = scene;
			Application.LoadLevel("Loading");
		};
		if (uieffect != null)
		{
			uieffect.PlayGoOutEffect(callBack);
		}
		else
		{
			callBack();
		}
	}
}
