/*
 * Lists the player's magic types in use, one per item slot, and offers close and change buttons.
 * The change button stores the current scene in Globe.lastScene and loads the Magic scene through
 * Loading.
 */
using UnityEngine;
using System.Collections.Generic;

public class MagicPromptPanel : MonoBehaviour
{
    public GameObject btnClose;
    public GameObject btnChange;


    public List<MagicPromptItem> listItem;

    void Start()
    {
        int index = 0;
        // Slots are filled in dictionary key order, so listItem needs at least as many entries as
        // there are magic types in use.
        foreach (int type in UserData.dicUseMagicByType.Keys)
        {
            MagicPromptItem item = listItem[index];
            item.SetMagicType(type);
            index++;
        }


        UIEventListener.Get(btnClose).onClick = OnCloseClick;
        UIEventListener.Get(btnChange).onClick = OnChangeClick;
    }

    void OnCloseClick(GameObject obj)
    {
        GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
        PopupWindowEffect windowEffect = gameObject.GetComponent<PopupWindowEffect>();
        windowEffect.Close();
    }

    void OnChangeClick(GameObject obj)
    {
        GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
        PopupWindowEffect windowEffect = gameObject.GetComponent<PopupWindowEffect>();
        windowEffect.Close();
        Globe.lastScene = Application.loadedLevelName;
        Globe.loadName = "Magic";
        Application.LoadLevel("Loading");
    }
}
