/*
 * Shows UserData.KillCount. Show refreshes it and pulses the label from triple size back to normal
 * over 0.2 s.
 */
using UnityEngine;


public class KillAmountControl : MonoBehaviour
{
    public UILabel lbl;

    Transform myTransform;
    Vector3 beginScale;
    Vector3 endScale;

    void Start()
    {
        lbl.text = UserData.KillCount.ToString();
        myTransform = transform;

        beginScale = new Vector3(3, 3, 1);
        endScale = new Vector3(1, 1, 1);
    }



    public void Show()
    {
        lbl.text = UserData.KillCount.ToString();

        // Before Start runs myTransform is null, so an early Show only updates the text.
        if (myTransform != null)
        {
            myTransform.localScale = beginScale;
            TweenScale.Begin(this.gameObject, 0.2f, endScale);
        }
    }
}
