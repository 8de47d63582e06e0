/*
 * Breaks parts off the boss at HP thresholds. Each time the base class reports a crossing, the
 * boss phase advances and one destroyPart object is destroyed, with a 3x-scaled explosion spawned
 * at its bomePos. Every skill's attack and the boss's atkReduceByDef are then scaled by the next
 * upAtkPercent and upDefPercent entries. Parts are taken in array order, or drawn at random
 * without repeats when randomDestroy is set.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using System.Collections.Generic;
public class BossDestroyPartTrigger : BossHpTrigger {
    public GameObject[] destroyPart;
    public GameObject bome;
    public Transform[] bomePos;
    public bool randomDestroy;
    public BossSkill[] skills;
    public float[] upAtkPercent;
    public float[] upDefPercent;

	// Use this for initialization
    private int curIndex;
    private Vector3 hurtPos;
    private int percentIndex;
	void Start () {
        // Each threshold fires once.
        amount = new int[hpReach.Length];
        for (int i = amount.Length - 1; i >= 0; i--)
        {
            amount[i] = 1;
        }
        isTriggering = false;
        curIndex = 0;
        percentIndex = 0;
        if (randomDestroy)
        {
            listDestroyIndex = new List<int>();
            for (int i = 0; i < destroyPart.Length; i++)
            {
                listDestroyIndex.Add(i);
            }
        }
	}

    private List<int> listDestroyIndex;

    protected override void TriggerHPReach(float hurtPoint)
    {
        bossAttr.phase++;
        if (randomDestroy)
        {
            //random choose one
            int rand = Random.Range(0, listDestroyIndex.Count);
            // Once every part is used the list is empty, Random.Range(0, 0) returns 0, and
            // curIndex becomes destroyPart.Length, so no part is destroyed.
            curIndex = rand < listDestroyIndex.Count ? listDestroyIndex[rand] : destroyPart.Length;
            if (curIndex < destroyPart.Length) listDestroyIndex.RemoveAt(rand);
        }
        if (curIndex < destroyPart.Length)
        {
            // bomePos is indexed in step with destroyPart: entry i is the explosion point for part
            // i.
            hurtPos = bomePos[curIndex].position;
            hurtPos.z = bome.transform.position.z;
            Transform clone = PoolManager.Pools["Container"].Spawn(bome.transform, hurtPos, bome.transform.rotation);
            clone.localScale = new Vector3(3f, 3f, 1f);
            Destroy(destroyPart[curIndex]);
            if (!randomDestroy)
            {
                curIndex++;
            }
        }
        // Clearing isTriggering at once makes each crossing a one-shot event, so the next hit may
        // fire another threshold.
        isTriggering = false;
        if (skills.Length > 0)
        {
            for (int i = skills.Length - 1; i >= 0; i--)
            {
                if (skills[i] != null)
                {
                    // percentIndex advances once per crossing, so both percent arrays need an
                    // entry per threshold. Multiplying atkReduceByDef by 0.8 cuts later
                    // non-defend-break hit damage to 80%.
                    skills[i].upAttack(upAtkPercent[percentIndex]);
                }
            }
            bossAttr.atkReduceByDef *= upDefPercent[percentIndex];
            percentIndex++;
        }
    }
    private IEnumerator Dispose(GameObject go)
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(go);
    }
	
}
