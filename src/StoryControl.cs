/*
 * Plays the boss-encounter dialogue over a battle. Code outside this class sets the static
 * dialoguing flag and bossID, and Update then starts the dialogue. The bars fade in, and each line
 * is typed out one character per 0.02 s tick, with the boss and player panels taking turns. A
 * click completes or advances a line. After the last line, or a skip, the bars fade out and the
 * statics reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryControl : MonoBehaviour {
	
	/// <summary>
	/// WakanControl reads this and pauses energy gain while it is true. It stays true until the
	/// fade-out has finished.
	/// </summary>
	public static bool dialoguing = false;
	
	/// <summary>
	/// -1 means no boss. Start and the end of the fade-out reset it, so an old ID does not start
	/// the dialogue again.
	/// </summary>
	public static int bossID = -1;
	
	public GameController control;
	
	public UISprite topBG;
	public UISprite bottomBG;
	public UISprite topBGDi;
	public UISprite bottomBGDi;
	
	public UILabel bossName;
	public UILabel bossDialogue;
	public UILabel playerName;
	public UILabel playerDialogue;
	
	public GameObject bossPanel;
	public GameObject playerPanel;
	public GameObject clickPanel;
	
	public GameObject clickSkip;
	
	// -1：无 0：渐入 1：进行中（不可点击） 2：进行中（可点击） 3：渐出
	private int status;
	
	private string[] dialogues;
	private float deltaAlpha;
	private int deltaWord;
	
	// 当前为对白数组中第几句
	private int index;
	
	// 当前这一步的话：是对白数组中index位置的话
	private string strDialogue;
	// 当前这一步的话截取到第几个字
	private int curWordLen;
	// 当前这一步的话一共多少个字
	private int maxWordLen;
	
	private float wordTime;
	
	private bool priority;
	
	void Start() {
		
		topBG.alpha = 0.0f;
		bottomBG.alpha = 0.0f;
		topBGDi.alpha = 0.0f;
		bottomBGDi.alpha = 0.0f;
		
		// Alpha rises or falls by 2 per second, so each fade takes about half a second.
		deltaAlpha = 2.0f;
		deltaWord = 1;
		
		status = -1;
		
		bossID = -1;
		
		UIEventListener.Get(clickPanel).onClick = Click;
		UIEventListener.Get(clickSkip).onClick = ClickSkip;
	}
	
	void Update() {
		// During the fade-in, when the top bar reaches full alpha, all four bars are clamped to 1,
		// the click targets appear and the first line begins.
		if (status == 0) {
			float delta = deltaAlpha * Time.deltaTime; 
			topBG.alpha += delta;
			bottomBG.alpha += delta;
			topBGDi.alpha += delta;
			bottomBGDi.alpha += delta;
			if (topBG.alpha >= 1.0f) {
				topBG.alpha = 1.0f;
				bottomBG.alpha = 1.0f;
				topBGDi.alpha = 1.0f;
				bottomBGDi.alpha = 1.0f;
				
				clickPanel.SetActive(true);
				clickSkip.SetActive(true);
				
				wordTime = Time.time;
				
				ShowNext();
			}
		}
		else if (status == 1) {
			// Adds deltaWord characters per tick longer than 0.02 s; with the default of 1, a
			// 30-character line takes about 0.6 s. Clamping to maxWordLen keeps the Substring cut
			// inside the string.
			if (Time.time - wordTime > 0.02f) {
				curWordLen += deltaWord;
				if (curWordLen > maxWordLen) {
					curWordLen = maxWordLen;
					
					status = 2;
				}
				
				// Even indices belong to whoever speaks first (the boss when priority is true,
				// otherwise the player); odd indices go to the other side.
				if ((index % 2) == 0) {
					if (priority)
				        bossDialogue.text = "[ffffff]" + strDialogue.Substring(0, curWordLen) + "[-]";
					else
				        playerDialogue.text = "[ffffff]" + strDialogue.Substring(0, curWordLen) + "[-]";
				}
				else {
					if (priority)
				        playerDialogue.text = "[ffffff]" + strDialogue.Substring(0, curWordLen) + "[-]";
					else
				        bossDialogue.text = "[ffffff]" + strDialogue.Substring(0, curWordLen) + "[-]";
				}
				
				wordTime = Time.time;
			}
		}
		else if (status == 3) {
			float delta = deltaAlpha * Time.deltaTime; 
			topBG.alpha -= delta;
			bottomBG.alpha -= delta;
			topBGDi.alpha -= delta;
			bottomBGDi.alpha -= delta;
			if (topBG.alpha <= 0.0f) {
				topBG.alpha = 0.0f;
				bottomBG.alpha = 0.0f;
				topBGDi.alpha = 0.0f;
				bottomBGDi.alpha = 0.0f;
				
				dialoguing = false;
				status = -1;
				bossID = -1;
			}
		}
		else if (status == -1 && dialoguing && bossID != -1) {
			StartDialogue();
		}
	}
	
	public void StartDialogue() {
		
		// The script is looked up in this order: an entry for the current hero's id, then the -1
		// entry for any hero, then the common lines with the boss speaking first.
		BossModel curBoss = GameConfig.dicBoss[bossID];
		bossName.text = "[ff3235]" + curBoss.name + "[-]";	
			
		playerName.text = "[4ae519]" + control.curPlayerAttr.strName + "[-]";
		
		if (GameConfig.dicStory.ContainsKey(bossID)) {
			Dictionary<int, StoryModel> dic = GameConfig.dicStory[bossID];
			if (dic.ContainsKey(control.curPlayerAttr.id)) {
				dialogues = dic[control.curPlayerAttr.id].dialogues;
				priority = dic[control.curPlayerAttr.id].priority;
			}
			else if (dic.ContainsKey(-1)) {
				dialogues = dic[-1].dialogues;
				priority = dic[-1].priority;
			}
			else {
				dialogues = GameConfig.dialoguesCommon;
				priority = true;
			}
		}
		else {
			dialogues = GameConfig.dialoguesCommon;
			priority = true;
		}
		
		playerDialogue.text = string.Empty;
		bossDialogue.text = string.Empty;
		
		index = -1;
		
		status = 0;
	}
	
	private void ShowNext() {
		
		index++;
		// Running past the last line, or having an empty script, goes straight to the fade-out.
		if (dialogues.Length <= index) {
			Finish();
			return;			
		}
		
		if ((index % 2) == 0) {
			if (priority) {
				bossPanel.SetActive(true);
				playerPanel.SetActive(false);
			}
			else {
				playerPanel.SetActive(true);
				bossPanel.SetActive(false);
			}
		}
		else {
			if (priority) {
				bossPanel.SetActive(false);
				playerPanel.SetActive(true);
			}
			else {
				playerPanel.SetActive(false);
				bossPanel.SetActive(true);
			}
		}
		
		strDialogue = dialogues[index];
		maxWordLen = strDialogue.Length;
		curWordLen = 0;
		
		status = 1;
	}
	
	/// <summary>
	/// A click while a line is typing shows the whole line at once; a click on a finished line
	/// moves to the next one.
	/// </summary>
	private void Click(GameObject obj) {
		if (status == 1) {
			if ((index % 2) == 0) {
				if (priority)
			        bossDialogue.text = "[ffffff]" + strDialogue + "[-]";
				else
			        playerDialogue.text = "[ffffff]" + strDialogue + "[-]";
			}
			else {
				if (priority)
			        playerDialogue.text = "[ffffff]" + strDialogue + "[-]";
				else
			        bossDialogue.text = "[ffffff]" + strDialogue + "[-]";
			}
			
			status = 2;
		}
		else if (status == 2) {
			ShowNext();
		}
	}
	
	private void ClickSkip(GameObject obj) {
		Finish();
	}
	
	/// <summary>
	/// Hiding the panels and click targets first means no input arrives while the bars fade out.
	/// </summary>
	private void Finish() {
		status = 3;
	
		bossPanel.SetActive(false);
		playerPanel.SetActive(false);
		
		clickPanel.SetActive(false);
		clickSkip.SetActive(false);
	}
}
