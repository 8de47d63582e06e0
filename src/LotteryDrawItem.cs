using UnityEngine;


/// <summary>
/// 用一描述：奖券条目
/// </summary>
public class LotteryDrawItem : MonoBehaviour
{
    /// <summary>
    /// 用一描述：条目编号
    /// </summary>
    public UILabel lblNo;

    /// <summary>
    /// 用一描述：条目描述
    /// </summary>
    public UILabel lblDesc;

    /// <summary>
    /// 用一描述：激活码
    /// </summary>
    public UILabel lblJHM;

    /// <summary>
    /// 用一描述：领取奖励按钮
    /// </summary>
    public GameObject btnGetReward;

    /// <summary>
    /// 用一描述：未达成状态的按钮
    /// </summary>
    public GameObject btnUnDone;

    public GameObject notice;

    private AchievementModel model;

    private string sign;

    private LotteryDrawController.OpenPopupWindowDelegate funCallback;

	// Use this for initialization
	void Start ()
    {
        UIEventListener.Get(btnGetReward).onClick = OnBtnGetRewardClick;
	}
	
	/// <summary>
    /// 用一描述：设置条目数据
    /// </summary>
	public void SetData(ChapterModel chapter, int index, string key, LotteryDrawController.OpenPopupWindowDelegate fun)
    {
        funCallback = fun;
        sign = key;
        // The index is appended to the localised label text as given.
        lblNo.text = TextManager.GetText(100096) + index + " ：";
        // At most the first 10 characters are shown, also of the placeholder text that
        // RefreshStatus compares against.
        lblJHM.text = key.Substring(0, Mathf.Min(10, key.Length)) + "...";
        lblDesc.text = TextManager.GetText(100097, chapter.ID.ToString(), chapter.name);

        RefreshStatus(key);
    }

    /// <summary>
    /// Both buttons are hidden first so that a reused item never shows both.
    /// </summary>
    private void RefreshStatus(string key)
    {
        btnGetReward.SetActive(false);
        btnUnDone.SetActive(false);

        var tipKey = TextManager.GetText(100098);

        // A key equal to the localised placeholder text marks an entry that is not reached yet.
        // Its code cannot be claimed or copied.
        if (key == tipKey)
        {
            btnUnDone.SetActive(true);
            notice.SetActive(false);
        }
        else
        {
            btnGetReward.SetActive(true);
            // The code label only becomes clickable for real keys. It passes the full sign, not
            // the truncated text, to the popup callback.
            UIEventListener.Get(lblJHM.gameObject).onClick = OnBtnJHMClick;
            notice.SetActive(true);
        }
    }

    /// <summary>
    /// 用一描述：按钮点击响应
    /// </summary>
    /// <param name="clickObj"></param>
    private void OnBtnJHMClick(GameObject clickObj)
    {
        funCallback(sign);
    }

	/// <summary>
	/// 用一描述：按钮点击响应
	/// </summary>
	/// <param name="clickObj"></param>
	private void OnBtnGetRewardClick(GameObject clickObj)
	{
        // The sign is URL-escaped, as Base64 may hold '+', '/' and '='.
        Application.OpenURL("http://lottery.example/cj/?sign=" + System.Uri.EscapeDataString(sign));
    }
}
