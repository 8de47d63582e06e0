/*
 * A boss skill that fires pre-placed Bullet objects by activating and resetting them. Awake
 * derives attack, minimum and Coefficient3 from the skillID entry and the boss attack, and
 * upAttack recomputes them scaled by a percent. Do waits readyTime, then fires in one of four
 * ways: one random inactive bullet, all at once, one every duration seconds, or on the waitTime
 * schedule. shakeIndex lists which shot numbers shake the camera, and the timed modes stop early
 * on a defend break.
 */
using UnityEngine;
using System.Collections;

public class BossMultiActiveBullets : BossSkill {
    public Bullet[] bullet;
    public float[] waitTime;
    public BossAttribute attr;
    public float duration;
    public float showTime;
    public string skillID;
    public System.Collections.Generic.List<int> shakeIndex;
    private int curIndex = 0;
    private CameraShake cs;
    public float readyTime;
    public bool randomChooseOne;
	// Use this for initialization
	void Awake () {
        // skillID must be a key of dicSkill, or the lookup throws.
        SkillModel m = GameConfig.dicSkill[skillID];
        float atk = Formula.CalAtkValue(attr.attack, m.Coefficient1, m.Coefficient2);
        float min = Formula.CalAtkMin(attr.attack, m.Coefficient1, m.Coefficient2, m.Coefficient3);
        cs = GameObject.FindWithTag("Shake").GetComponent<CameraShake>();
        foreach (Bullet b in bullet)
        {
            b.init(atk, m.Coefficient3, min, showTime, attr.attack);
        }
	}

    public override void upAttack(float percent)
    {
        SkillModel m = GameConfig.dicSkill[skillID];
        // percent scales the base formula values, not the current ones, so calls do not compound:
        // 1.2 followed by 1.5 leaves bullets at 1.5 times base.
        float atk = Formula.CalAtkValue(attr.attack, m.Coefficient1, m.Coefficient2) * percent;
        float min = Formula.CalAtkMin(attr.attack, m.Coefficient1, m.Coefficient2, m.Coefficient3) * percent;
        foreach (Bullet b in bullet)
        {
            b.init(atk, m.Coefficient3, min, showTime, attr.attack);
        }
    }

    public override void Do(BossSkillManager m, bool NeedToNext)
    {
        base.Do(m, NeedToNext);
        // curIndex counts shots within one Do; shakeIndex entries refer to this count.
        curIndex = 0;
        StartCoroutine(Ready());
    }

    IEnumerator Ready()
    {
        yield return new WaitForSeconds(readyTime);
        if (randomChooseOne)
        {
            //不同的bullet有一样的随机可能
            System.Collections.Generic.List<int> listIndex = new System.Collections.Generic.List<int>();
            for (int i = 0; i < bullet.Length; i++)
            {
                listIndex.Add(i);
            }
            for (int i = 0; i < bullet.Length; i++)
            {
                // Each active bullet drawn is removed from the candidates, so the first inactive
                // one drawn fires. If all bullets are active, the last pass empties the list and a
                // random bullet is reset and reused anyway.
                int rand = Random.Range(0, listIndex.Count);
                int index = listIndex[rand];
                Bullet b = bullet[index];
                if (b.gameObject.activeSelf)
                {
                    listIndex.RemoveAt(rand);
                    if (listIndex.Count == 0)
                    {
                        b = bullet[Random.Range(0, bullet.Length)];
                        b.gameObject.SetActive(true);
                        b.reset();
                        // curIndex stays 0 in this mode, so only a shakeIndex entry of 0 causes a
                        // shake.
                        if (shakeIndex.IndexOf(curIndex) >= 0)
                        {
                            cs.Shake(0.1f, 0.5f, 50f);
                        }
                        Finish();
                    }
                }
                else
                {
                    b.gameObject.SetActive(true);
                    b.reset();
                    if (shakeIndex.IndexOf(curIndex) >= 0)
                    {
                        cs.Shake(0.1f, 0.5f, 50f);
                    }
                    Finish();
                    break;
                }
            }
        }
        else
        {
            //normal
            if (duration > 0)
            {
                // duration takes precedence over a waitTime list. With neither set, every bullet
                // fires in the same frame.
                StartCoroutine(shoot());
            }
            else if (waitTime != null && waitTime.Length > 0)
            {
                StartCoroutine(shootByTimeList());
            }
            else
            {
                shootImmediately();
            }
        }
        
    }

    void shootImmediately()
    {
        foreach (Bullet b in bullet)
        {
            b.gameObject.SetActive(true);
            b.reset();//need world transform,reposition it
            if (shakeIndex.IndexOf(curIndex) >= 0)
            {
                cs.Shake(0.1f, 0.5f, 50f);
            }
            curIndex++;
        }
        Finish();
    }

    IEnumerator shootByTimeList()
    {
        // waitTime holds times measured from waitTime[0], not gaps. For {0, 0.5, 0.5, 2}, bullet 0
        // fires at once, bullets 1 and 2 fire together at 0.5 seconds and bullet 3 at 2 seconds.
        // bullet needs at least as many entries as waitTime.
        float curTime = waitTime[0];
        int len = waitTime.Length;
        for (int i = 0; i < len; i++)
        {
            if (waitTime[i] > curTime)
            {
                yield return new WaitForSeconds(waitTime[i] - curTime);
                curTime = waitTime[i];
            }
            Bullet b = bullet[i];
            // Only these four boss images play the extra layer sound with each shot.
            if (attr.bossImage == "zhangjiaoxiao" || attr.bossImage == "yaodao" || attr.bossImage == "liubei" || attr.bossImage == "ganning")
            {
                GameController.GetMusic().PlayLayerSound(-1, 2);
            }
            b.gameObject.SetActive(true);
            b.reset();//need world transform,reposition it
            if (shakeIndex.IndexOf(curIndex) >= 0)
            {
                cs.Shake(0.1f, 0.5f, 50f);
            }
            curIndex++;
            if (attr.defendBreak) //破防跳过
            {
                // After DefendBreak, the loop exits but Finish still runs.
                DefendBreak();
                break;
            }
        }
        Finish();
    }

    IEnumerator shoot()
    {
        foreach (Bullet b in bullet)
        {
            b.gameObject.SetActive(true);
            b.reset();//need world transform,reposition it
            if (shakeIndex.IndexOf(curIndex) >= 0)
            {
                cs.Shake(0.1f, 0.5f, 50f);
            }
            curIndex++;
            // The wait follows each shot, so the defend-break check happens duration seconds after
            // it, and the last shot is also followed by a wait before Finish.
            yield return new WaitForSeconds(duration);
            if (attr.defendBreak) //破防跳过
            {
                DefendBreak();
                break;
            }
        }
        Finish();
    }

    void OnDisable()
    {
        // Disabling cancels a pending schedule, and a cancelled run does not reach Finish.
        StopAllCoroutines();
    }
}
