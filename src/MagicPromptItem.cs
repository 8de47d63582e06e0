/*
 * Shows one magic's icon, coloured name and description in a prompt slot, and switches from the
 * default view to the info view once a type is set.
 */
using UnityEngine;

public class MagicPromptItem : MonoBehaviour
{
    public GameObject defaltObj;
    public GameObject infoObj;
    public UISprite spriteIcon;
    public UILabel txtMagic;
    public UILabel txtDesc;

    void Awake()
    {
        spriteIcon.spriteName = string.Empty;
    }

    public void SetMagicType(int type)
    {
        defaltObj.SetActive(false);
        infoObj.SetActive(true);

        MagicModel model = MagicManager.GetMagicModelByType(type);

        spriteIcon.spriteName = model.icon;
        txtMagic.text = model.name;
        // Quality is shifted by one before the colour lookup, e.g. quality 2 uses colour 3.
        txtMagic.color = ColorTools.GetEquipColor(model.quality + 1);
        txtDesc.text = model.description;

    }
}
