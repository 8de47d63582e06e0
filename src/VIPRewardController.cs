/*
 * Runs a reward screen: Start wires the claim and return buttons and plays the intro effect. A
 * claim grants 50000 money and 2 skill uses when UserData.RMB is positive and VIPRewardManager
 * reports no reward taken; otherwise it shows a message instead. Every exit, whether from a
 * button, a claim or an Escape key polled in Update, goes through DoReturnEvent. Its coroutine
 * plays the outro effect and then loads the Loading scene with Globe.loadName set to Menu.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// VIP领取界面脚本
/// </summary>
public class VIPRewardController : MonoBehaviour {

    public GameObject btnGetReward;
    public GameObject btnReturn;

    public VIPRewardEffect uieffect;

    /// <summary>
    /// Set on the first claim click and never reset, so later claim clicks return at once.
    /// </summary>
    public bool hasClicked;

    // Use this for initialization
    void Start() {
        hasClicked = false;
        UIEventListener.Get(btnGetReward).onClick = OnGetRewardClick;
        UIEventListener.Get(btnReturn).onClick = OnReturnClick;
        uieffect.PlayIn();
    }

	void OnGetRewardClick(GameObject obj)
	{
        if (hasClicked) return;
        hasClicked = true;
        GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
        // Positive RMB counts as VIP; zero or a negative value gets the top-up prompt.
        if (UserData.RMB > 0)
        {
            if (VIPRewardManager.CheckHasGotReward())
            {
                InformationManager.Add(InformationEnum.Other, new string[] { "[1aa800]今天[-]已经领取，[1aa800]明天[-]继续" });
            }
            else
            {
                UserManager.SaveMoney(50000);
                UserManager.SaveSkillAmount(2);
                VIPRewardManager.GetVIPReward();
                InformationManager.Add(InformationEnum.Other, new string[] { "领取到[1aa800]50000[-]铜钱和[1aa800]2[-]次绝技使用次数" });
            }
        }
        else
        {
            InformationManager.Add(InformationEnum.Other, new string[] { "充值[1aa800]1[-]元即可成为[1aa800]VIP[-]，领取丰厚奖励。" });
        }
        // A nonzero type makes back wait one second before the outro starts.
        DoReturnEvent(1);
	}

    void Update()
    {
        // Escape is checked only on every fifth frame, such as frames 5, 10 and 15.
        if (Time.frameCount % 5 == 0)
        {
            EscChecker();
        }
    }

	void OnReturnClick(GameObject obj)
	{
        GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
        DoReturnEvent();
	}

    void EscChecker()
    {
        if (!Input.GetKey(KeyCode.Escape)) return;
        DoReturnEvent();
        // Disabling the component stops Update, so a held Escape key starts no further exit
        // coroutines.
        enabled = false;
    }

    void DoReturnEvent(int type = 0)
    {
        StartCoroutine(back(type));
    }

    IEnumerator back(int type)
    {
        if (type != 0)
        {
            yield return new WaitForSeconds(1.0f);
        }
        // Passed to PlayOut as its callback, which names Menu and loads the Loading scene.
        UIEffect.Callback back = delegate()
        {
            Globe.loadName = "Menu";
            Application.LoadLevel("Loading");
        };
        uieffect.PlayOut(back);
    }
}
