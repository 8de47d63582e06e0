/*
 * Switches a GUITexture between full and 60% size, either animated (ScaleSmall and ScaleBig, run
 * as coroutines) or instantly (ToSmall and ToBig). Width scales from the current inset, height is
 * set from GUIAttribute.height, and local position is scaled by the same factor. Shrinking shifts
 * z by -1 and growing by +1, so calls must alternate to keep size, position and depth consistent.
 */
using UnityEngine;
using System.Collections;

public class GuiScaleControl : MonoBehaviour
{
    public GUITexture texture;

    GUIAttribute attr;

    Transform myTransform;

    #region interface

    void Start()
    {
        myTransform = transform;

        attr = texture.GetComponent<GUIAttribute>();
    }



    public IEnumerator ScaleSmall()
    {
        texture.transform.Translate(0, 0, -1);

        Rect rect = texture.pixelInset;

        // Width shrinks by 12% of its start per 0.02 s step and is then snapped: 100 goes to 88,
        // 76, 64 and 52, and ends at 60. Height steps down from the current inset and is snapped
        // to 60% of attr.height.
        float smallWidth = rect.width * 0.6f;
        float smallHeight = attr.height * 0.6f;
        float deltaW = smallWidth * 0.2f;
        float deltaH = smallHeight * 0.2f;
        while (rect.width > smallWidth)
        {
            rect.width -= deltaW;
            rect.height -= deltaH;
            texture.pixelInset = rect;
            yield return new WaitForSeconds(0.02f);
        }
        rect.width = smallWidth;
        rect.height = smallHeight;
        texture.pixelInset = rect;

        Vector3 position = myTransform.localPosition;
        if (position.x != 0) position.x = position.x * 0.6f;
        if (position.y != 0) position.y = position.y * 0.6f;
        myTransform.localPosition = position;
    }




    public IEnumerator ScaleBig()
    {
        texture.transform.Translate(0, 0, 1);

        Rect rect = texture.pixelInset;

        // Grows in steps of 20% of the small width: 60 goes to 72, 84, 96 and 108, then snaps to
        // 100.
        float bigWidth = rect.width / 0.6f;
        float bigHeight = attr.height;
        float deltaW = rect.width * 0.2f;
        // bigHeight equals attr.height, so deltaH is zero. Height stays put during the loop and only
        // snaps to full at the end.
        float deltaH = (attr.height - bigHeight) * 0.2f;
        while (rect.width < bigWidth)
        {
            rect.width += deltaW;
            rect.height += deltaH;
            texture.pixelInset = rect;
            yield return new WaitForSeconds(0.02f);
        }
        rect.width = bigWidth;
        rect.height = bigHeight;
        texture.pixelInset = rect;

        // Zero coordinates are skipped, and dividing undoes the 0.6 shrink factor up to float
        // rounding.
        Vector3 position = myTransform.localPosition;
        if (position.x != 0) position.x = position.x / 0.6f;
        if (position.y != 0) position.y = position.y / 0.6f;
        myTransform.localPosition = position;
    }




    public void ToSmall()
    {
        texture.transform.Translate(0, 0, -1);

        Rect rect = texture.pixelInset;

        // Calling this twice compounds width to 36%, while height is reset from attr.height each
        // time.
        rect.width *= 0.6f;
        rect.height = attr.height * 0.6f;
        texture.pixelInset = rect;

        Vector3 position = myTransform.localPosition;
        if (position.x != 0) position.x = position.x * 0.6f;
        if (position.y != 0) position.y = position.y * 0.6f;
        myTransform.localPosition = position;
    }




    public void ToBig()
    {
        texture.transform.Translate(0, 0, 1);

        Rect rect = texture.pixelInset;

        rect.width /= 0.6f;
        rect.height = attr.height;
        texture.pixelInset = rect;

        Vector3 position = myTransform.localPosition;
        if (position.x != 0) position.x = position.x / 0.6f;
        if (position.y != 0) position.y = position.y / 0.6f;
        myTransform.localPosition = position;
    }


    #endregion
}
