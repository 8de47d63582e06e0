using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The LotteryDraw screen: one LotteryDrawItem for each web-award chapter, in table order, with
/// the code LotteryDrawManager created when that chapter was won (the i-th code for the i-th
/// chapter), or the placeholder text 100098 while it is not won yet. Claiming a code opens the
/// popup with its sign.
/// </summary>
public class LotteryDrawController : MonoBehaviour
{
	public delegate void OpenPopupWindowDelegate(string sign);

	public GameObject itemPrefab;
	public UIGrid grid;
	public LotteryDrawPopWinControl popWin;
	public GameObject btnReturn;

	void Start()
	{
		DataManager.initData();
		UIEventListener.Get(btnReturn).onClick = OnReturnClick;

		List<string> keys = LotteryDrawManager.GetRecord();
		for (int i = 0; i < GameConfig.listChapterLotteryDraw.Count; i++)
		{
			GameObject go = (GameObject)Instantiate(itemPrefab);
			go.transform.parent = grid.transform;
			go.transform.localScale = Vector3.one;
			string key = i < keys.Count ? keys[i] : TextManager.GetText(100098);
			go.GetComponent<LotteryDrawItem>().SetData(GameConfig.listChapterLotteryDraw[i], i + 1, key, OpenPopupWindow);
		}
		grid.Reposition();
	}

	private void OpenPopupWindow(string sign)
	{
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.OpenWindow, 1);
		popWin.gameObject.SetActive(true);
		popWin.SetData(sign);
	}

	private void OnReturnClick(GameObject obj)
	{
		GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
		Globe.loadName = "Chapter";
		Application.LoadLevel("Loading");
	}
}
