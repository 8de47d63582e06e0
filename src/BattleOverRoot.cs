/*
 * Sets up the battle-over screen. With debug on, it first fills user and globe state with a fixed
 * hero pair, chapter, battle ID and reward tallies, so the screen can run on its own.
 */
using UnityEngine;

public class BattleOverRoot : MonoBehaviour {
	
	public bool debug;
	
	public GameObject rewardObj;
	public GameObject equipObj;
	
	void Start () {
		if (debug) {
			DataManager.initData();
			UserData.curGeneralsID = 0;
			UserData.CurViceGeneralID = 1;
			Globe.CurrentGroup = 0;
			Globe.CurChooseChapter = 1;
			Globe.CurChapterLevel = 3;
			Globe.CurBattleID = "chapter_01";
			
			UserData.dicResultCommon.Add(1, 20000);
			UserData.dicResultGeneral.Add(1000, 3);
			UserData.dicResultGeneral.Add(4, 30);
			UserData.dicResultGeneral.Add(5, 100);
			UserData.dicResultGeneral.Add(15, 50);
			
			UserData.dicResultViceGeneral.Add(1000, 3);
			UserData.dicResultViceGeneral.Add(6, 20);
			UserData.dicResultViceGeneral.Add(7, 80);
			UserData.dicResultViceGeneral.Add(16, 40);
		}
		
		// Runs whether or not debug is set, so the screen always opens on the reward panel.
		rewardObj.SetActive(true);
		equipObj.SetActive(false);
	}
}
