/*
 * Shows a general's body image on a sprite. The first call sets the image at once; each later call
 * fades the sprite out, swaps the image, then fades it back in.
 */
using UnityEngine;
public class GenBigHead : MonoBehaviour {
	public UISprite bigHead;
    public bool isDefault = true;
	public void SetGeneral(int generalID)
    {
        GeneralsAssetModel data = GeneralManager.GetGeneralAssset(generalID);
        UserGeneralData ugd = GeneralManager.GetGenDataByGeneralID(generalID);
        if (isDefault)
        {
            bigHead.spriteName = data.bodyImg;
            if (ugd.canUse || ugd.lockByAchie)
            {
            }
            isDefault = false;
            return;
        }

        // Fades to alpha 0 over 0.2 seconds; the image is swapped only in the finish callback, so
        // the change is never visible at full alpha.
        TweenAlpha ta = TweenAlpha.Begin(bigHead.gameObject, 0.2f, 0f);
        EventDelegate.Set(ta.onFinished, delegate
        {
            bigHead.spriteName = data.bodyImg;
            if (ugd.canUse || ugd.lockByAchie)
            {
            }
            TweenAlpha.Begin(bigHead.gameObject, 0.2f, 1f);
        });
    }
}
