/*
 * Shows a confirmation popup for a charge. Show stores the price and charge type, fills the
 * labels, hides an optional hideGO and opens the popup. Confirm plays a click sound and passes the
 * stored values to the ChargeController, while cancel only closes, and both buttons bring hideGO
 * back.
 */
using UnityEngine;

public class Paypopconfirm : MonoBehaviour
{
    public UILabel lblPrice;
    public UILabel lblTitle;
    public GameObject btnConfirm;
    public GameObject btnCancel;

    int curPrice;
    ChargeType curChargeType;
    ChargeController chargeControl;

    public GameObject hideGO = null;

    void Start()
    {
        UIEventListener.Get(btnConfirm).onClick = OnBtnClick;
        UIEventListener.Get(btnCancel).onClick = OnBtnCancelClick;

        // Needs an object tagged Charge in the scene.
        chargeControl = GameObject.FindGameObjectWithTag("Charge").GetComponent<ChargeController>();
    }

    public void Show(int price, string title, ChargeType chargeType)
    {
        curPrice = price;
        curChargeType = chargeType;

        // Price is divided by 100 with integer division, e.g. 1500 shows "15元".
        lblPrice.text = (price) /100 + "元";

        lblTitle.text = title;

        if (hideGO != null)
        {
            hideGO.SetActive(false);
        }

        gameObject.SetActive(true);
    }



    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void OnBtnCancelClick(GameObject btn)
    {
        gameObject.SetActive(false);
        if (hideGO != null)
        {
            hideGO.SetActive(true);
        }
    }

    void OnBtnClick(GameObject btn)
    {
        LevelMusicManager audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
        audioManager.PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);

        chargeControl.DoCharge(curPrice, curChargeType);
        gameObject.SetActive(false);
        if (hideGO != null)
        {
            hideGO.SetActive(true);
        }
    }
}
