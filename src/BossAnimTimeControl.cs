/*
 * Runs a repeating boss attack loop. After 3 seconds, and then every interval seconds, it acts
 * unless a story dialogue is running, a defend break is in effect or bossAttr.phase is above
 * lessThanPhase. When it acts, it plays the boss sound twice 0.8 seconds apart and pulses the
 * animName flag for one frame. It also raises the BossTriggerNoHurt attack flag for recoverTime
 * seconds and calls Do on each configured skill with the shared manager.
 */
using UnityEngine;
using System.Collections;

public class BossAnimTimeControl : MonoBehaviour {
    public float interval;
    public string animName;
    public Animator anim;
    public BossAttribute bossAttr;
    public BossTriggerNoHurt trigger;
    public float recoverTime;
    public BossSkill[] skill;
    public BossSkillManager manager;
    public int lessThanPhase;
    public int soundIndex;
	// Use this for initialization
	void Start () {
        // Start and OnEnable both restart the loop. Stopping first keeps two Do loops from running
        // when both are called on the first activation.
        StopAllCoroutines();
        StartCoroutine(Do());
	}

    void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(Do());
    }

    private IEnumerator Do()
    {
        yield return new WaitForSeconds(3f);
        while (true)
        {
            yield return new WaitForSeconds(interval);
            //story
            if (StoryControl.dialoguing)
            {
                // A skipped tick still waits a full interval before checking again.
                continue;
            }
            if (!bossAttr.defendBreak && bossAttr.phase <= lessThanPhase)
            {
                bossAttr.PlayBossSound(soundIndex);
                StartCoroutine(nextSound());
                anim.SetBool(animName, true);
                if (trigger != null)
                {
                    trigger.attack = true;
                    StartCoroutine(RecoverState());
                }
                if (skill != null && skill.Length > 0)
                {
                    for (int i = skill.Length - 1; i >= 0; i--)
                    {
                        // Skills run in reverse array order.
                        skill[i].Do(manager, false);
                    }
                }
                yield return null;
                anim.SetBool(animName, false);
            }
        }
    }

    private IEnumerator nextSound()
    {
        yield return new WaitForSeconds(0.8f);
        bossAttr.PlayBossSound(soundIndex);
    }

    private IEnumerator RecoverState()
    {
        yield return new WaitForSeconds(recoverTime);
        if (trigger != null)
        {
            trigger.attack = false;
        }
    }
}
