/*
 * Runs a boss's skill sequence. Each SkillSpace groups skills cast together with their animation,
 * black screen, audio and phase gate; ProcessSkill enables the current group and calls Do on each
 * skill, letting only the first report back. That skill's Finish calls ToNext, which waits
 * spaceTime, picks the next index in order or at random among randomIndex, and calls ProcessSkill
 * again. Game-state 0, Pause/Continue and a defend break interrupt the loop; a defend break stops
 * every coroutine of this component, and Update resumes one second after attr.defendBreak clears.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class SkillSpace
{
    public BossSkill[] skills;
    public float spaceTime;
    public string paraName;
    public string anim2DName;
    /// <summary>
    /// Lowest attr.phase at which this group may be cast.
    /// </summary>
    public int biggerThanPhase;
    public bool blackScreen;
    public bool playAudio;
    public int soundIndex;
    /// <summary>
    /// Groups with this set are skipped by ProcessSkill.
    /// </summary>
    public bool pause;
}

public class BossSkillManager : MonoBehaviour
{
    public SkillSpace[] skill;
    public float readyTime;
    public Animator anim;
    public Animator[] animOther;
    public SpriteMultiAnimation anim2d;
    public List<int> randomIndex;
    public BossAttribute attr;
    private int curIndex;
    /// <summary>
    /// True during a defend break; blocks ToNext and repeated DefendBreak calls until Update sees
    /// the break end.
    /// </summary>
    private bool wait;
    public bool pause;
    /// <summary>
    /// Set when ProcessSkill met game state 0; Update restarts the sequence once the state changes.
    /// </summary>
    private bool GameStatePause;

    private SkillBlackScreen blackS;
     
    private void Start()
    {
        if (attr == null)
            attr = GetComponent<BossAttribute>();
        // Skill objects stay inactive until their group is cast.
        foreach (SkillSpace ss in skill)
            foreach (BossSkill bs in ss.skills)
                bs.gameObject.SetActive(false);
        wait = false;
        pause = false;

        // Requires an object tagged GameController that holds a SkillBlackScreen.
        GameObject go = GameObject.FindWithTag("GameController");
        blackS = go.GetComponent<SkillBlackScreen>();
        StartCoroutine(Ready());
    }

    #region coroutine
    private IEnumerator Ready()
    {
        yield return new WaitForSeconds(readyTime);
        // The configured delay applies only to the first cast; later Ready calls, such as
        // phase-gate retries, wait 1 second.
        readyTime = 1f;
        // With more than two random entries the first group is drawn at random; otherwise curIndex
        // keeps its default of 0.
        if (randomIndex.Count > 2)
            FindNextIndex();
        ProcessSkill();
    }

    private void ProcessSkill()
    {
        if (GameController.state == 0)
        {
            GameStatePause = true;
            return;
        }
        if (attr.defendBreak)
        {
            DefendBreak();
            return;
        }
        if (pause)
            return;

        if (curIndex < skill.Length)
        {
            // Recursion moves to the next group at once, with no spacing wait.
            if (skill[curIndex].pause)
            {
                FindNextIndex();
                ProcessSkill();
                return;
            }
            // The same gate is retried after Ready's wait, which may pick another index when
            // randomIndex has more than two entries.
            if (attr.phase < skill[curIndex].biggerThanPhase)// 阶段判定
            {
                StartCoroutine(Ready());
                return;
            }
            if (skill[curIndex].paraName != "") // 播放技能动画
            {
                StartCoroutine(ChangeAnim());
            }
            if (anim2d != null && skill[curIndex].anim2DName != "")
                ChangeAnim2D();
            if (skill[curIndex].blackScreen)
                blackS.Show(false);
            else
                blackS.Hide(false);
            if (skill[curIndex].playAudio)   // 播放技能语音
                GameController.GetMusic().PlayBossAudio(attr.warningID, 1);
            attr.PlayBossSound(skill[curIndex].soundIndex);
            int i = 0;
            // Only the first skill reports back, so the group's length follows that skill.
            foreach (BossSkill bs in skill[curIndex].skills)
            {
                bs.gameObject.SetActive(true);
                if (i == 0)
                    bs.Do(this, true);
                else
                    bs.Do(this, false);
                i++;
            }
        }
    }

    private IEnumerator ChangeAnim()
    {
        if (anim != null)
        {
            // Pulses the parameter true for a single frame.
            anim.SetBool(skill[curIndex].paraName, true);
            yield return null;
            anim.SetBool(skill[curIndex].paraName, false);
        }
    }

    private void ChangeAnim2D(string animName="")
    {
        if (animName == "")
            anim2d.ChangeAnim(skill[curIndex].anim2DName);
        else
            anim2d.ChangeAnim(animName);
    }

    #endregion

    private void Update()
    {
        // While waiting out a break, the first frame with attr.defendBreak cleared resets the
        // break parameters to 0 and schedules the resume.
        if (wait)
        {
            if (!attr.defendBreak)
            {
                wait = false;
                if (anim != null)
                {
                    anim.SetInteger("defendbreak", 0);
                    for (int i = animOther.Length - 1; i >= 0; i--)
                    {
                        if (animOther[i] == null)
                            continue;
                        animOther[i].SetInteger("defendbreak", 0);
                    }
                }
                if (anim2d != null)
                {
                    ChangeAnim2D("idle");
                }
                
                StartCoroutine(AfterDefendbreak());
            }
        }
        else if (attr.defendBreak)
        {
            // Catches breaks raised while no skill was checking.
            DefendBreak();
        }

        if (GameStatePause && GameController.state != 0)
        {
            GameStatePause = false;
            FindNextIndex();
            ProcessSkill();
        }
    }

    #region method
    private IEnumerator AfterDefendbreak()
    {
        yield return new WaitForSeconds(1);
        FindNextIndex();
        ProcessSkill();
    }

    private IEnumerator WaitForSecond()
    {
        yield return new WaitForSeconds(skill[curIndex].spaceTime);
        // A random jump happens only when the current group is listed and the next is listed too
        // or the current one is last. With randomIndex {2,3,4} and 5 groups, index 4 jumps
        // randomly while index 1 steps to 2; the loop redraws until the pick differs from the
        // current group.
        if (randomIndex.Count > 1)
        {
            if (randomIndex.IndexOf(curIndex) >= 0 &&
                (randomIndex.IndexOf(curIndex + 1) >= 0 || curIndex + 1 == skill.Length))
            {
                int oldIndex = curIndex;
                while (curIndex == oldIndex)
                    curIndex = randomIndex[UnityEngine.Random.Range(0, randomIndex.Count)];
            }
            else
            {
                curIndex++;
                if (curIndex >= skill.Length)
                    curIndex = 0;
            }
        }
        else
        {
            curIndex++;
            if (curIndex >= skill.Length)
                curIndex = 0;
        }
        ProcessSkill();
    }

    private void FindNextIndex()
    {
        // Only groups whose phase gate is met can be drawn; when none qualify, group 0 is used.
        if (randomIndex.Count > 2)
        {
            int a = randomIndex.Count;
            List<int> newRandom = new List<int>();
            for (int i = 0; i < a; i++)
                if (attr.phase >= skill[randomIndex[i]].biggerThanPhase)
                    newRandom.Add(randomIndex[i]);
            if (newRandom.Count > 1)
                curIndex = newRandom[UnityEngine.Random.Range(0, newRandom.Count)];
            else if (newRandom.Count == 1)
                curIndex = newRandom[0];
            else
                curIndex = 0;
        }
        else
        {
            curIndex++;
            if (curIndex >= skill.Length)
                curIndex = 0;
        }
    }

    public void Pause()
    {
        // Only blocks the next ProcessSkill; skills already running keep firing.
        pause = true;
    }

    public void Continue()
    {
        pause = false;
        // Resumes with a new index rather than repeating the interrupted group.
        FindNextIndex();
        ProcessSkill();
    }

    public void DefendBreak()
    {
        if (!wait)
        {
            blackS.Hide(false);
            wait = true;
            // Cancels pending spacing, Ready and resume waits; skills stop through their own
            // defendBreak checks.
            StopAllCoroutines();
            if (anim != null)
            {
                StartCoroutine(AnimToDefendBreak());
            }
            if (anim2d != null)
            {
                ChangeAnim2D("defendbreak");
            }
            
        }
    }

    private void OnDestroy()
    {
        if (blackS != null)
        {
            blackS.Hide(false);
        }        
    }

    private void OnDisable()
    {
        // Deactivating the skill objects also runs their OnDisable handlers.
        foreach (SkillSpace ss in skill)
            foreach (BossSkill bs in ss.skills)
                bs.gameObject.SetActive(false);
    }
    #endregion

    #region coroutine
    private IEnumerator AnimToDefendBreak()
    {
        // 1 for one frame, then -1 until Update sets 0; the extra animators pulse one after
        // another, a frame each.
        anim.SetInteger("defendbreak", 1);
        yield return null;
        anim.SetInteger("defendbreak", -1);
        for (int i = animOther.Length - 1; i >= 0; i--)
        {
            if (animOther[i] == null)
                continue;
            animOther[i].SetInteger("defendbreak", 1);
            yield return null;
            animOther[i].SetInteger("defendbreak", -1);
        }

        
    }
    #endregion

    public void ToNext()
    {
        // Ignored during a break; Update restarts the sequence instead.
        if (!wait)
            StartCoroutine(WaitForSecond());
    }
}
