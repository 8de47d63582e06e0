/*
 * Handles HP thresholds for a boss: each threshold enables the skill manager, raises the boss
 * phase and passes it to the center animator, and removes the next destroyable part with a pooled
 * explosion at its paired position. reset disables the center collider and the skill manager; the
 * collider comes back once the phase reaches 3.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;

public class BossYuanshaoTrigger : BossHpTrigger 
{
    public Animator[] destroyPart;
    public GameObject bome;
    public Transform[] bomePos;
    public Animator centerAnim;
    public BoxCollider centerCollider;
    public BossSkillManager skillM;
    private int curIndex;
    private Vector3 hurtPos;
    
    #region mono
    private void Start()
    {
        // One entry per threshold, each set to 1.
        amount = new int[hpReach.Length];
        for (int i = amount.Length - 1; i >= 0; i--)
            amount[i] = 1;

        isTriggering = false;
        curIndex = 0;
    }
    #endregion

    public override void reset()
    {
        centerCollider.enabled = false;
        skillM.enabled = false;
    }

    protected override void TriggerHPReach(float hurtPoint)
    {
        skillM.enabled = true;

        bossAttr.phase++;
        centerAnim.SetInteger("phase", bossAttr.phase);


        // Parts go in array order; thresholds past the part count still raise the phase.
        if (curIndex < destroyPart.Length)
        {
            destroyPart[curIndex].StopPlayback();
            hurtPos = bomePos[curIndex].position;
            hurtPos.z = bome.transform.position.z;

            // Spawned from the "Container" pool and scaled 3 times in x and y.
            Transform expoT = PoolManager.Pools["Container"].Spawn(bome.transform, hurtPos, bome.transform.rotation);
            expoT.localScale = new Vector3(3, 3, 1);

            Destroy(destroyPart[curIndex].gameObject);
        }
        curIndex++;

        
        // Clearing the flag lets the next threshold fire.
        isTriggering = false;
        if(bossAttr.phase == 3)
            centerCollider.enabled = true;

    }


    #region coroutine
    private IEnumerator Dispose(GameObject go)
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(go);
    }
    #endregion
}
