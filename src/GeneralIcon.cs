/*
 * Shows one general's icon in a centring scroll list. Every frame it scales itself by its world
 * distance from the object centred by GenIconContent, growing smaller the farther away it is.
 * SetData fills the head sprite and lock state from the general's data. The other methods toggle
 * the background, the chosen marker and a shine effect.
 */
using UnityEngine;

public class GeneralIcon : MonoBehaviour
{
    public int index;
    public int generalID;
    public UISprite bg;
    public UISprite head;
    public UISprite lockSprite;
    public UISprite spriteChoosed;
    public bool canUse = false;//can use is true
    public bool isChoosed = false;
    public UserGeneralData genData;
    public ShineEffect iconEffect;

    UICenterOnChild centerOnChild;
    private void Awake()
    {
        // Both markers start hidden; SetData turns the lock on and SetChoosed turns the chosen
        // marker on.
        spriteChoosed.enabled = false;
        lockSprite.enabled = false;
    }
    void Start()
    {
        // Requires an object named GenIconContent that has a UICenterOnChild; Update reads it
        // every frame.
        centerOnChild = GameObject.Find("GenIconContent").GetComponent<UICenterOnChild>();
    }
    void Update()
    {
        // Nothing is scaled until an icon has been centred.
        GameObject center = centerOnChild.centeredObject;
        if (center == null) return;
        float distance = Vector3.Distance(center.transform.position, this.transform.position);
        // A zero-duration tween sets the scale at once. Scale is 1 within 0.2 units, then steps
        // through 0.9, 0.8, 0.7 and 0.6 down to 0.5 at 2 units; at 1.0 units, for example, it is
        // 0.7. Beyond 2 units the last scale is kept.
        if (distance <= 0.2f)
        {
            TweenScale.Begin(this.gameObject, 0, new Vector3(1, 1, 1));
        }
        else if (distance <= 0.4f)
        {
            TweenScale.Begin(this.gameObject, 0, new Vector3(0.9f, 0.9f, 1));
        }
        else if (distance <= 0.8f)
        {
            TweenScale.Begin(this.gameObject, 0, new Vector3(0.8f, 0.8f, 1));
        }
        else if (distance <= 1.2f)
        {
            TweenScale.Begin(this.gameObject, 0, new Vector3(0.7f, 0.7f, 1));
        }
        else if (distance <= 1.6f)
        {
            TweenScale.Begin(this.gameObject, 0, new Vector3(0.6f, 0.6f, 1));
        }
        else if (distance <= 2f)
        {
            TweenScale.Begin(this.gameObject, 0, new Vector3(0.5f, 0.5f, 1));
        }
    }

    public void SetData(UserGeneralData argData)
    {
        this.genData = argData;
        this.generalID = argData.ID;

        GeneralsAssetModel model = GeneralManager.GetGeneralAssset(argData.ID);

        if (genData.canUse || genData.lockByAchie)
        {
            head.spriteName = model.iconImg;
        }
        else
        {
            head.spriteName = model.iconImg;
        }

        // The debug flag makes every icon usable, which hides its lock sprite.
        if (Globe.General_Lock_Debug)
        {
            canUse = true;
        }
        else
        {
            canUse = genData == null ? false : genData.canUse;
        }

        lockSprite.enabled = !canUse;
    }

    public void SetClickStatus(bool isClick)
    {
        if (isClick)
        {
            bg.spriteName = "xrjm-wj-red";
        }
        else
        {
            bg.spriteName = "xrjm-wj-black";
        }
    }

    public void SetChoosed()
    {
        isChoosed = true;
        spriteChoosed.enabled = true;
    }
    
    public void ResetChoosed()
    {
        isChoosed = false;
        spriteChoosed.enabled = false;
    }

    public void PlayShine(UIEffect.Callback callback)
    {
        iconEffect.DoTweenAlpha(callback);
    }
}
