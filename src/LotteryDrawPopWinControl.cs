/*
 * Shows a sign in a label and opens the lottery page with that sign in its query when the button
 * is clicked.
 */
using UnityEngine;

/// <summary>
/// 用一描述：抽奖提示窗口控制脚本
/// </summary>
public class LotteryDrawPopWinControl : MonoBehaviour
{
    /// <summary>
    /// Not serialized; it is set only through SetData.
    /// </summary>
    [System.NonSerialized]
    public string sign;

    public UILabel lblSign;

    public GameObject btnGotoPage;

    // Use this for initialization
    void Awake ()
    {
        UIEventListener.Get(btnGotoPage).onClick = OnBtnGotoPageClick;
    }


    public void SetData(string strSign)
    {
        sign = strSign;
        lblSign.text = sign;
    }

    private void OnBtnGotoPageClick(GameObject clickObj)
    {
        Application.OpenURL("http://lottery.example/cj/?sign=" + sign);
    }
}
