/*
 * Tracks defend-mode survival time and score and shows both on the HUD. The AddTime coroutine
 * ticks holdTime once a second after GameController.ready and raises the difficulty coefficient.
 * AddScore spawns a floating score label, doubles points during a ScoreToDouble window and reports
 * score milestones. Stop ends the timer and copies time, score and coefficient into UserData.
 */
using System;
using UnityEngine;
using System.Collections;


public class DefendDataControl : MonoBehaviour
{
    [System.NonSerialized]
    public int holdTime;
    [System.NonSerialized]
    public int score;
    public UILabel lblTime;
    public UILabel lblScore;

    Transform transTime;

    Vector3 beginScale;
    Vector3 endScale;

    /// <summary>
    /// Inspector-set tuning values; of these, this class changes only the boss ones, in
    /// ChangeBossAttribute.
    /// </summary>
    public float dengGuaiHp;
    public float biaoGuaiTimes;
    public float guiDengTimes;
    public float qianGuiTimes;

    public int addRate;
    public float dengGuaiAddTimes;

    [System.NonSerialized]
    public float biaoGuaiHP;
    [System.NonSerialized]
    public float guiDengHP;
    [System.NonSerialized]
    public float qianGuiHP;

    public float bossHP;
    public float bossAttack;
    public float bossDefend;
    public float bossMaxDB;
    public float bossRecoverDB;
    public float bossTimeDB;
    public float bossEffectDB;

    public float bossHPTimes;
    public float bossAttackTimes;
    public float bossDefendTimes;
    public float bossMaxDBTimes;
    public float bossRecoverDBTimes;
    public float bossTimeDBTimes;
    public float bossEffectDBTimes;

    [System.NonSerialized]
    public float coefficient;
    int scoreTimes;
    int coefficientCount;
    bool doubleScore;
    float doubleTime;
    float doubleHoldTime;

    [System.NonSerialized]
    public bool bossing = false;

    [System.NonSerialized]
    public Transform nguiRoot;


    void Start()
    {
        holdTime = 0;
        score = 0;
        doubleTime = 0f;
        doubleScore = false;
        doubleHoldTime = 15f;

        beginScale = new Vector3(3, 3, 1);
        endScale = new Vector3(1, 1, 1);

        transTime = lblTime.transform;

        lblScore.text = "0";
        lblTime.text = Formula.IntToMinus_Second(holdTime);


        coefficient = 0.95f;

        StartCoroutine(AddTime());

    }


    IEnumerator AddTime()
    {
        while (!GameController.ready)
        {
            yield return new WaitForSeconds(1f);
        }

        while (true)
        {
            yield return new WaitForSeconds(1f);
            holdTime++;
            lblTime.text = Formula.IntToMinus_Second(holdTime);

            if (holdTime > 60)
            {
                // Integer division makes the coefficient step every 30 s after the first minute:
                // holdTime 61 gives 1.0, 90 gives 1.05 and 150 gives 1.15. Before that it stays at
                // the initial 0.95.
                coefficient = 1 + (0.05f * Mathf.FloorToInt((holdTime - 60) / 30));
            }

        }
    }

    public void ChangeBossAttribute()
    {
        // Each factor is applied to the fourth power and compounds on every call: a factor of 1.1
        // multiplies the value by about 1.464.
        bossHP = bossHP * Mathf.Pow(bossHPTimes, 4);
        bossAttack = bossAttack * Mathf.Pow(bossAttackTimes, 4);
        bossDefend = bossDefend * Mathf.Pow(bossDefendTimes, 4);
        bossMaxDB = bossMaxDB * Mathf.Pow(bossMaxDBTimes, 4);
        bossRecoverDB = bossRecoverDB * Mathf.Pow(bossRecoverDBTimes, 4);
        bossTimeDB = bossTimeDB * Mathf.Pow(bossTimeDBTimes, 4);
        bossEffectDB = bossEffectDB * Mathf.Pow(bossEffectDBTimes, 4);

    }


    public void ShowInfo(string generalName, int viceGeneralID)
    {

        // Only exact multiples count, checked from largest to smallest, so 200000 reports just the
        // hundred-thousand message. A total that jumps past a multiple reports nothing.
        if (score % 100000 == 0)
        {
            InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 1);
            InformationManager.AddComment(InformationEnum.ScoreHundredThousand, viceGeneralID);
            InformationManager.Add(InformationEnum.ScoreHundredThousand, generalName, score.ToString());
        }
        else if (score % 10000 == 0)
        {
            InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 1);
            InformationManager.AddComment(InformationEnum.ScoreTenThousand, viceGeneralID);
            InformationManager.Add(InformationEnum.ScoreTenThousand, generalName, score.ToString());
        }
        else if (score % 1000 == 0)
        {
            InformationManager.SetSoundType(SoundLayerIndexEnum.Info, 1);
            InformationManager.AddComment(InformationEnum.ScoreThousand, viceGeneralID);
            InformationManager.Add(InformationEnum.ScoreThousand, generalName, score.ToString());
        }

    }


    public void AddTime(int nTime)
    {
        holdTime += nTime;
        lblTime.text = Formula.IntToMinus_Second(holdTime);
        // Pulses the time label from triple size back to normal over 0.2 s so the added time
        // stands out.
        transTime.localScale = beginScale;
        TweenScale.Begin(transTime.gameObject, 0.2f, endScale);
    }




    public void AddScore(int nScore, string generalName, int viceGeneralID, Vector3 pos)
    {
        // nguiRoot is non-serialized, so it must be assigned before the first call for the label
        // to sit under the UI root.
        GameObject go = (GameObject)Instantiate(Resources.Load("BattleUI/Defend/lblScore"));
        go.transform.parent = nguiRoot;
        go.transform.position = pos;
        go.transform.localScale = new Vector3(1, 1, 1);
        UILabel label = go.GetComponent<UILabel>();

        if (doubleScore)
        {
            // Expiry is checked lazily here: the 15 s window counts from the last ScoreToDouble,
            // and the first score after it closes the window.
            if (Time.time - doubleTime > doubleHoldTime)
            {
                doubleScore = false;
            }
            else
            {
                // Doubled points show in gold on the floating label.
                nScore *= 2;
                label.color = new Color(1f, 0.81f, 0.3f);
            }
        }

        label.text = "+" + nScore.ToString();
        score += nScore;
        lblScore.text = score.ToString();

        ShowInfo(generalName, viceGeneralID);
    }



    public void ScoreToDouble()
    {
        doubleScore = true;
        doubleTime = Time.time;
    }




    public void Stop()
    {
        // Stopping the coroutine freezes holdTime before it is saved.
        StopAllCoroutines();
        UserData.DefendTime = holdTime;
        UserData.DefendScore = score;
        UserData.DefendCoefficient = coefficient;
    }
}
