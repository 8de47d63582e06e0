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



    /// <summary>
    /// Shrinks width and height to 60% in steps of a fifth of the target, every 0.02 s, then snaps
    /// to the exact target. Height is based on attr.height, not the current inset. The z shift
    /// pairs with ScaleBig's.
    /// </summary>
    public IEnumerator ScaleSmall()
    {
        texture.transform.Translate(0, 0, -1);

        Rect rect = texture.pixelInset;

        float widthDiv2 = rect.width * 0.6f;
        float heightDiv2 = attr.height * 0.6f;
        float deltaW = widthDiv2 * 0.2f;
        float deltaH = heightDiv2 * 0.2f;
        while (rect.width > widthDiv2)
        {
            rect.width -= deltaW;
            rect.height -= deltaH;
            texture.pixelInset = rect;
            yield return new WaitForSeconds(0.02f);
        }
        rect.width = widthDiv2;
        rect.height = heightDiv2;
        texture.pixelInset = rect;

        Vector3 tmp = myTransform.localPosition;
        if (tmp.x != 0) tmp.x = tmp.x * 0.6f;
        if (tmp.y != 0) tmp.y = tmp.y * 0.6f;
        myTransform.localPosition = tmp;
    }




    public IEnumerator ScaleBig()
    {
        texture.transform.Translate(0, 0, 1);

        Rect rect = texture.pixelInset;

        float width2 = rect.width / 0.6f;
        float height2 = attr.height;
        float deltaW = rect.width * 0.2f;
        // height2 equals attr.height, so deltaH is zero. Height stays put during the loop and only
        // snaps to full at the end.
        float deltaH = (attr.height - height2) * 0.2f;
        while (rect.width < width2)
        {
            rect.width += deltaW;
            rect.height += deltaH;
            texture.pixelInset = rect;
            yield return new WaitForSeconds(0.02f);
        }
        rect.width = width2;
        rect.height = height2;
        texture.pixelInset = rect;

        Vector3 tmp = myTransform.localPosition;
        // Divides by 0.6 to undo ScaleSmall's position change. Calls must alternate to keep the
        // layout.
        if (tmp.x != 0) tmp.x = tmp.x / 0.6f;
        if (tmp.y != 0) tmp.y = tmp.y / 0.6f;
        myTransform.localPosition = tmp;
    }




    /// <summary>
    /// The instant version of ScaleSmall, with the same 60% factor and z shift.
    /// </summary>
    public void ToSmall()
    {
        texture.transform.Translate(0, 0, -1);

        Rect rect = texture.pixelInset;

        rect.width *= 0.6f;
        rect.height = attr.height * 0.6f;
        texture.pixelInset = rect;

        Vector3 tmp = myTransform.localPosition;
        if (tmp.x != 0) tmp.x = tmp.x * 0.6f;
        if (tmp.y != 0) tmp.y = tmp.y * 0.6f;
        myTransform.localPosition = tmp;
    }




    public void ToBig()
    {
        texture.transform.Translate(0, 0, 1);

        Rect rect = texture.pixelInset;

        rect.width /= 0.6f;
        rect.height = attr.height;
        texture.pixelInset = rect;

        Vector3 tmp = myTransform.localPosition;
        if (tmp.x != 0) tmp.x = tmp.x / 0.6f;
        if (tmp.y != 0) tmp.y = tmp.y / 0.6f;
        myTransform.localPosition = tmp;
    }


    #endregion
}
