/*
 * Unlocks battle UI for critical hits and for the general change as the player's furthest cleared
 * chapter reaches each threshold. Each feature is hidden below its threshold and shown above it.
 * Exactly at the threshold, and only in the matching chapter, a delayed message is also posted.
 */
using UnityEngine;
using System.Collections;

public class BattleUnlockControl : MonoBehaviour
{
    public GameObject[] criticalUI;
    public GameObject criticalBG;
    public GameObject changeUI;
    
    // Use this for initialization
    void Start()
    {
    }

    public void init()
    {
        // 暴击
        if (UserData.maxPassChapterID < LockFunctionEnum.Critical)
        {
            for (int i = criticalUI.Length - 1; i >= 0; i--)
            {
                criticalUI[i].SetActive(false);
            }
            criticalBG.SetActive(true);
        }
        else if (UserData.maxPassChapterID == LockFunctionEnum.Critical && Globe.CurChooseChapter == 5)
        {
            StartCoroutine(ShowInfo(100037));
            for (int i = criticalUI.Length - 1; i >= 0; i--)
            {
                criticalUI[i].SetActive(true);
            }
            criticalBG.SetActive(false);
            
        }
        else
        {
            for (int i = criticalUI.Length - 1; i >= 0; i--)
            {
                criticalUI[i].SetActive(true);
            }
            criticalBG.SetActive(false);
        }
        
        // 变身
        if (UserData.maxPassChapterID < LockFunctionEnum.GeneralChange)
        {
            changeUI.SetActive(false);
        }
        else if (UserData.maxPassChapterID == LockFunctionEnum.GeneralChange && Globe.CurChooseChapter == 4)
        {
            StartCoroutine(ShowInfo(100038));
            changeUI.SetActive(true);
        }
        else
        {
            changeUI.SetActive(true);
        }
        
    }
    
    /// <summary>
    /// Turns on the critical widgets and the change UI without touching criticalBG.
    /// </summary>
    public void showAll()
    {
        for (int i = criticalUI.Length - 1; i >= 0; i--)
        {
            criticalUI[i].SetActive(true);
        }
        
        changeUI.SetActive(true);
    }
    
    IEnumerator ShowInfo(int textCode)
    {
        yield return new WaitForSeconds(3f);
        // The sound type is set before Add so this message plays with the normal info sound.
        InformationManager.SetSoundType(SoundLayerIndexEnum.InfoNormal, 1);
        InformationManager.Add(InformationEnum.Other,
                       new string[]{TextManager.GetText(textCode, new string[0])});
    }
}
