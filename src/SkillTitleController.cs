/*
 * Drives the skill tabs for one general. SetGeneral fills each bar from SkillManager and selects
 * one, and clicking a bar selects it. Selecting highlights the bar, sends its skill data and type
 * to the description panel, and asks SkillPlayer to play that type. The selected bar is kept
 * through refills until Clean forgets it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillTitleController : MonoBehaviour {

    public List<SkillTitleBar> barList;
    public SkillDescrption skillDescrption;
    public SkillPlayer skillPlayer;
    /// <summary>
    /// The selected bar is kept across SetGeneral calls, so a refresh stays on the same tab.
    /// </summary>
    SkillTitleBar clickBar;
    int general;
    // Use this for initialization
	void Awake () {
        foreach (SkillTitleBar bar in barList)
        {
            UIEventListener.Get(bar.gameObject).onClick = ClickEvent;
        }
	}

    public void SetGeneral(int generalID)
    {
        general = generalID;
        SetBarData();
    }

    private void SetBarData()
    {
        // Every bar is reset, including the selected one, so SetClickData must apply the highlight
        // again.
        CleanList();

        List<UserSkillData> skillList = SkillManager.GetCurrentGeneralSkill(general);
        // With no skills, the bars stay cleared and nothing is selected.
        if (skillList == null || skillList.Count == 0) return;
        for (int i = 0; i < barList.Count; i++)
        {
            UserSkillData data = skillList[i];
            SkillTitleBar bar = barList[i];
            bar.SetData(data);
        }

        // After a refresh, such as an upgrade, the same bar is selected again; otherwise the first
        // bar is selected.
        if (clickBar != null)
        {
            SetClickData(clickBar);
        }
        else
        {
            SetClickData(barList[0]);
        }
    }

    public void ClickEvent(GameObject clickObj)
    {
        SkillTitleBar bar = clickObj.GetComponent<SkillTitleBar>();
        // The old bar is unhighlighted before the new one is highlighted.
        if (clickBar != null) clickBar.SetClicked(false);
        LevelMusicManager musicManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
        musicManager.PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
        SetClickData(bar);
    }

    private void SetClickData(SkillTitleBar bar)
    {
        clickBar = bar;
        clickBar.SetClicked(true);
        skillDescrption.RefreshSkillData(clickBar.skillData, bar.type);
        skillPlayer.PlaySkill(clickBar.type);
    }

    void CleanList()
    {
        foreach (SkillTitleBar bar in barList)
        {
            bar.Clean();
        }
    }

    /// <summary>
    /// Only forgets the selection; the bars keep their look until the next SetBarData.
    /// </summary>
    public void Clean()
    {
        clickBar = null;
    }
}
