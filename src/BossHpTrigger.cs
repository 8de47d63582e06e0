/*
 * Base class for HP-threshold behaviours. Trigger compares the boss's HP with each hpReach
 * fraction of max HP. For the first reached threshold with uses left in amount, it plays the
 * warning audio and calls TriggerHPReach. While isTriggering is set, hits go to Triggering
 * instead, and TriggerCheck runs after every call. Subclasses must fill amount to match hpReach
 * before the first hit.
 */
using UnityEngine;

public class BossHpTrigger : MonoBehaviour {
    public BossAttribute bossAttr;
    public float[] hpReach;
    protected int[] amount;
    protected bool isTriggering;
    public virtual void reset()
    {

    }

    public void Trigger(float hurtPoint)
    {
        if (!isTriggering)
        {
            int len = hpReach.Length;
            for (int i = 0; i < len; i++)
            {
                // For example, hpReach 0.5 with maxHP 2000 fires once hp is at or below 1000.
                // Thresholds are scanned in order, and at most one fires per hit.
                if (amount[i] > 0 && hpReach[i] * bossAttr.maxHP >= bossAttr.hp)
                {
                    amount[i]--;
                    isTriggering = true;
                    GameController.GetMusic().PlayBossAudio(bossAttr.warningID, 1);
                    TriggerHPReach(hurtPoint);
                    break;
                }
            }
        }
        else
        {
            Triggering(hurtPoint);
        }
        TriggerCheck();
    }

    protected virtual void TriggerHPReach(float hurtPoint)
    {

    }
    protected virtual void Triggering(float hurtPoint)
    {

    }
    protected virtual void TriggerCheck()
    {

    }

    
	
}
