/*
 * Fills a general's explanation panel with a body sprite, four skill icon sprites whose names are
 * built from the general id, and description labels whose text ids come from a lazily built
 * per-general table.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplainWindow : MonoBehaviour {

    public UISprite genHead;
    public List<UISprite> listSkillIcon;
    public List<UILabel> listDesc;

    private Dictionary<int, int[]> dicGenExplain;

    public void SetGeneral(int generalID)
    {
        GeneralsAssetModel model = GeneralManager.GetGeneralAssset(generalID);
        genHead.spriteName = model.bodyImg;
        genHead.MakePixelPerfect();
        // MakePixelPerfect sets the sprite to its native size, and the scale then doubles it.
        genHead.transform.localScale = new Vector3(2f, 2f, 1f);

        listSkillIcon[0].spriteName = "zbjm-jn1-" + generalID;
        listSkillIcon[1].spriteName = "zbjm-jn2-" + generalID;
        listSkillIcon[2].spriteName = "zbjm-jn3-" + generalID;
        listSkillIcon[3].spriteName = "zbjm-jn4-" + generalID;

        // All labels are hidden first, and only as many as the general's id list holds are shown
        // again. General 8 has five ids and the other entries have four, so unused labels stay
        // hidden.
        foreach (UILabel desc in listDesc)
        {
            desc.gameObject.SetActive(false);
        }

        int[] descList = GetGenExplainID(generalID);
        for (int i = 0; i < descList.Length; i++)
        {
            listDesc[i].text = TextManager.GetText(descList[i]);
            listDesc[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The table is built on the first call and reused afterwards; only ids 0, 1, 3, 5, 6, 8 and 9
    /// have entries.
    /// </summary>
    private int[] GetGenExplainID(int generalID)
    {

        if (dicGenExplain == null)
        {
            dicGenExplain = new Dictionary<int, int[]>();
            dicGenExplain.Add(0,new int[] {100201,100202,100203,100204 });
            dicGenExplain.Add(1, new int[] { 100206,100207,100208,100205 });
            dicGenExplain.Add(5, new int[] { 100209, 100210, 100211, 100226 });
            dicGenExplain.Add(3, new int[] { 100212, 100213, 100214, 100227 });            
            dicGenExplain.Add(8, new int[] { 100215, 100216, 100217, 100218, 100228 });
            dicGenExplain.Add(6, new int[] { 100219, 100220, 100221, 100229 });
            dicGenExplain.Add(9, new int[] { 100222, 100223, 100224, 100225 });
        }
        return dicGenExplain[generalID];

    }
	
}
