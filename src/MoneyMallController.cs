/*
 * Drives an in-game currency shop panel. Awake fills fixed price and cost labels, and Start wires
 * each button to a handler and finds the ChargeController on the object tagged "Charge". Each buy
 * handler passes a fixed amount and ChargeType.Money to DoCharge. The one-time first-purchase
 * button follows static UserData flags, which CheckUniqueCharge re-reads every tenth frame. While
 * the panel is enabled, the skill camera is hidden.
 */
using UnityEngine;

public class MoneyMallController : MonoBehaviour
{
    public UILabel txtPrice1, txtPrice5, txtPrice10, txtPrice30;
    public UILabel txtCost1, txtCost2, txtCost3, txtCost4;
    public UISprite btnFirstBuy;
    public GameObject btnBuy1, btnBuy5, btnBuy10, btnBuy30;
    public PopupWindowEffect popWin;
    public Camera skillCamera;


    private ChargeController chargeController;
    public UILabel btnText;
    public GameObject btnQianggou;
    public GameObject adWindow;
    private void Awake()
    {
        txtPrice1.text = "50000    铜钱";
        txtPrice5.text = "275000   铜钱";
        txtPrice10.text = "600000   铜钱";
        txtPrice30.text = "1500000 铜钱";

        txtCost1.text = "       1元";
        txtCost2.text = "       5元";
        txtCost3.text = "      10元";
        txtCost4.text = "      20元";

    }

    // Use this for initialization
    void Start()
    {
        // The four buy handlers differ only in the amount they pass to DoCharge.
        UIEventListener.Get(btnFirstBuy.gameObject).onClick = OnFirstBuyClick;
        UIEventListener.Get(btnBuy1).onClick = OnBtn1Click;
        UIEventListener.Get(btnBuy5).onClick = OnBtn5Click;
        UIEventListener.Get(btnBuy10).onClick = OnBtn10Click;
        UIEventListener.Get(btnBuy30).onClick = OnBtn30Click;
        UIEventListener.Get(btnQianggou).onClick = OnQianggouClick;

        // This runs before chargeController is assigned, which works because CheckUniqueCharge
        // touches only UserData and the first-buy widgets.
        CheckUniqueCharge();
        chargeController = GameObject.FindGameObjectWithTag("Charge").GetComponent<ChargeController>();
    }

    void Update()
    {
        // This polls rather than listening for events, refreshing on frames 10, 20, 30 and so on.
        // A change to UserData.RMB or uniqueRechargeDone therefore shows within ten frames.
        if (Time.frameCount % 10 == 0)
        {
            CheckUniqueCharge();
        }
    }
    void OnEnable()
    {
        if (skillCamera != null)
        {
            skillCamera.gameObject.SetActive(false);
        }
    }
    void OnDisable()
    {
        if (skillCamera != null)
        {
            skillCamera.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The first-buy button is tinted black with its collider off once claimed, or while RMB is
    /// zero or less. Only an unclaimed reward with RMB above zero is white and clickable.
    /// </summary>
    private void CheckUniqueCharge()
    {
        if (UserData.uniqueRechargeDone == 1)
        {
            btnText.text = TextManager.GetText(100094);
            btnFirstBuy.color = new Color(0.0f, 0.0f, 0.0f);
            btnFirstBuy.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            if (UserData.RMB > 0)
            {
                btnFirstBuy.color = new Color(1.0f, 1.0f, 1.0f);
                btnFirstBuy.gameObject.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                btnFirstBuy.color = new Color(0.0f, 0.0f, 0.0f);
                btnFirstBuy.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }



    void OnFirstBuyClick(GameObject obj)
    {
        // This guards against a second claim if a click lands before the next poll disables the
        // collider.
        if (UserData.uniqueRechargeDone == 1)
        { return; }

        // The flag is set before the 500000 is saved, so the grant happens once.
        UserData.uniqueRechargeDone = 1;
        UserManager.SaveMoney(500000);
        InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 0);
        InformationManager.AddImediatly(InformationEnum.GetMoney, "500000");
    }

    void OnBtn1Click(GameObject obj)
    {
        // Each amount passed to DoCharge (100, 500, 1000, 2000) is 100 times the figure on its
        // cost label.
        chargeController.DoCharge(100, ChargeType.Money);
    }
    void OnBtn5Click(GameObject obj)
    {
        chargeController.DoCharge(500, ChargeType.Money);
    }
    void OnBtn10Click(GameObject obj)
    {
        chargeController.DoCharge(1000, ChargeType.Money);
    }
    void OnBtn30Click(GameObject obj)
    {
        chargeController.DoCharge(2000, ChargeType.Money);
    }
    void Test(int price)
    {
        chargeController.DoTestCharge(price, ChargeType.Money);
        // This refreshes the first-buy button at once instead of waiting for the next poll.
        CheckUniqueCharge();
    }
    void EscChecker()
    {
        if (popWin != null)
        {
            popWin.Close();
        }
    }

    void OnQianggouClick(GameObject obj)
    {
        // If adWindow is unassigned, the click does nothing.
        if (adWindow != null)
        {
            adWindow.SetActive(true);
        }
    }

}
