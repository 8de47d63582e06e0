/*
 * Shows UserData.Money in a label, polling once a second and rewriting the text only on change. It
 * stays registered with MoneyNotifyManager for its lifetime, and btnJia activates moneyMall.
 */
using UnityEngine;

public class SpriteMoney : MonoBehaviour
{
    public UILabel lblMoney;
    public GameObject btnJia;
    public GameObject moneyMall;

    long money = 0;
    // Use this for initialization
    void Start()
    {
        if (btnJia != null)
            UIEventListener.Get(btnJia).onClick = OnClickEvent;
        money = UserData.Money;
        MoneyNotifyManager.AddSpriteMoney(this);
        lblMoney.text = money.ToString();
        // Invoked by name, so renaming doRefresh stops the polling.
        InvokeRepeating("doRefresh", 0, 1);
    }

    public void doRefresh()
    {
        if (UserData.Money == money)
            return;
        money = UserData.Money;
        lblMoney.text = UserData.Money.ToString();
    }

    void OnDestroy()
    {
        MoneyNotifyManager.RemoveSpriteMoney(this);
    }

    void OnClickEvent(GameObject obj)
    {
        if (moneyMall != null)
        {
            moneyMall.SetActive(true);
        }
    }
}
