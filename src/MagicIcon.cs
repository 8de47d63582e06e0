/*
 * Displays one magic entry as an icon whose name, status mark, progress label and tint follow the
 * entry's status. SetData fills it, Start sets a hidden, black-tinted default only when no data
 * arrived first, and SetClick toggles the selection halo.
 */
using UnityEngine;

public class MagicIcon : MonoBehaviour
{
    public GameObject haloObj;
    public GameObject nameObj;
    public UILabel txtName;
    public UISprite icon;
    public UISprite stausObj;
    public UILabel labelProgress;

    public UserMaigcData mData;

    // Use this for initialization
    void Start()
    {
        // Everything starts hidden and the icon is tinted black, unless SetData has already run
        // before Start.
        haloObj.SetActive(false);
        // Returning here keeps what an earlier SetData call showed; only the halo is reset.
        if (mData != null) return;
        stausObj.gameObject.SetActive(false);
        nameObj.SetActive(false);
        labelProgress.gameObject.SetActive(false);
        icon.color = new Color(0, 0, 0);
    }

    public void SetData(UserMaigcData umd)
    {
        mData = umd;

        txtName.text = umd.model.name;
        icon.spriteName = umd.model.icon;

        // Status 1 shows the name, the "gou" mark and a full-colour icon, with the progress label
        // hidden.
        if (umd.status == 1) //已获得
        {
            nameObj.SetActive(true);
            stausObj.gameObject.SetActive(true);
            stausObj.spriteName = "gou";
            labelProgress.gameObject.SetActive(false);
            icon.color = new Color(1, 1, 1);
        }
        else if (umd.status == 0) //专属任务
        {
            nameObj.SetActive(false);
            labelProgress.text = umd.amount + "/" + umd.model.amount;
            labelProgress.gameObject.SetActive(false);
            icon.color = new Color(1, 1, 1);
            stausObj.gameObject.SetActive(false);
        }
        else
        {
            nameObj.SetActive(false);
            labelProgress.text = umd.amount + "/" + umd.model.amount;
            labelProgress.gameObject.SetActive(true);
            icon.color = new Color(0, 0, 0);

            // For any status other than 0 or 1 the icon stays black and progress is shown; the
            // "gantanhao" mark appears once the target is reached, e.g. 5/5 or 6/5, but not 4/5.
            if (umd.amount >= umd.model.amount)
            {
                stausObj.gameObject.SetActive(true);
                stausObj.spriteName = "gantanhao";
            }
            else
            {
                stausObj.gameObject.SetActive(false);
            }
        }
    }

    public void SetClick(bool isClick)
    {
        haloObj.SetActive(isClick);
    }
}
