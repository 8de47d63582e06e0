/*
 * Displays one skill's type label, icon, name and one active marker per level. SetData clears
 * everything first. For levels above 3 it runs a chain: Shine starts ShineChild on the marker at
 * shineIndex, which waits shineDuration, advances the index and calls Shine again. The chain wraps
 * to 0 at the end of the list or at the first inactive marker. For lower levels, each active
 * marker loops its own shine instead. ClearAll ends the chain by clearing isShine and stopping
 * coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GenSkillItem : MonoBehaviour {

    public UISprite icon;
    public UILabel txtName;
    public List<GameObject> levelProgress;
    public int skillType;//0 is no skill;1 is Main;2 is Assist;3 is Byway;4 is special from general
    public UILabel txtType;

    int shineIndex = 0;
    bool isShine = false;

    public float shineDuration = 0.2f;

	void Start () {
        switch (skillType)
        {
            case 1:
                txtType.text = TextManager.GetText(100012);
                break;
            case 2:
                txtType.text = TextManager.GetText(100013);
                break;
            case 3:
                txtType.text = TextManager.GetText(100014);
                break;
            case 4:
                txtType.text = TextManager.GetText(100015);
                break;
        }
        ClearAll();
	}

    public void SetData(UserSkillData usd)
    {
        ClearAll();
        if (usd == null)
        {
            return;
        }

        icon.spriteName = "zbjm-jn" + usd.Type + "-" + usd.GeneralID;
        this.txtName.text = usd.name;

        // Level must not exceed levelProgress.Count; for example, Level 2 activates markers 0 and
        // 1.
        for (int i = 0; i < usd.Level; i++)
        {
            GameObject levelPic = levelProgress[i];
            levelPic.SetActive(true);
        }

        if (usd.Level > 3)
        {
            shineIndex = 0;
            isShine = true;
            this.Shine();
        }
        else
        {
            SkillLevelSprite selectPic = null;
            foreach (var item in levelProgress)
            {
                if (item.activeSelf)
                {
                    selectPic = item.GetComponent<SkillLevelSprite>();
                    StartCoroutine(selectPic.PlayLoopShine());
                }
            }
        }
    }

    void ClearAll()
    {
        isShine = false;
        txtName.text = string.Empty;
        icon.spriteName = "zbjm-unknow";
        foreach (var item in this.levelProgress)
        {
            SkillLevelSprite sls = item.GetComponent<SkillLevelSprite>();
            sls.Reset();
            item.SetActive(false);
        }
        // This also halts the markers' loop shines, because they were started on this component.
        StopAllCoroutines();
    }

    void Shine()
    {
        if (!isShine)
        {
            return;
        }
        if (shineIndex >= this.levelProgress.Count)
        {
            shineIndex = 0;
        }
        GameObject goPic = this.levelProgress[shineIndex];
        if (goPic.activeSelf)
        {
            this.StartCoroutine("ShineChild", goPic);
        }
        else
        {
            // Restarts at the first inactive marker, so with Level 5 the shine cycles through
            // markers 0 to 4.
            shineIndex = 0;
            this.Shine();
        }
    }

    IEnumerator ShineChild(GameObject go)
    {
        SkillLevelSprite sls = go.GetComponent<SkillLevelSprite>();
        StartCoroutine(sls.DoShine(shineDuration));
        if (isShine)
        {
            yield return new WaitForSeconds(shineDuration);
            shineIndex++;
            this.Shine();
        }
    }
}
