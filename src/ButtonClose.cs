/*
 * On click, acts on the first configured target: it hides an assigned window, or else loads a
 * scene through the Loading scene, or else runs a popup's animated close.
 */
using UnityEngine;

public class ButtonClose : MonoBehaviour
{
    public GameObject closeWindow;
    public string prevSecen;

    public PopupWindowEffect popWin;

	void OnClick()
    {
        if (closeWindow != null)
        {
            closeWindow.SetActive(false);
        }
        else if (prevSecen != string.Empty)
        {
            Globe.loadName = prevSecen;
            Application.LoadLevel("Loading");
        }
        else if(popWin != null)
        {
            popWin.Close();
        }
    }
}
