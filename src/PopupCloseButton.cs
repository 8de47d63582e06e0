/*
 * On click, deactivates parentObj at once, without any close animation.
 */
using UnityEngine;

public class PopupCloseButton : MonoBehaviour
{
    public GameObject parentObj;

    void OnClick()
    {
        parentObj.SetActive(false);
    }
}
