/*
 * Each HP threshold destroys the next boss part with a pooled explosion and makes the boss
 * invincible; for the step into phase 2 or 3 it also slides the boss left to a fixed x. When
 * Update sees the target reached, it snaps to that x, clears invincibility, raises the phase,
 * calls Fight and moves on to the next part.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;

public class GanningDestroyPartTrigger : BossHpTrigger 
{
    public GameObject[] destroyPart;
    public GameObject bome;
    public Transform[] bomePos;
    /// <summary>
    /// 当前应该受到伤害的零件
    /// </summary>
    private int curIndex;
    private Vector3 hurtPos;
    /// <summary>
    /// 本体的Transform 
    /// </summary>
    private Transform myTransform;
    /// <summary>
    /// 移动的速度
    /// </summary>
    public float moveSpeed;
    /// <summary>
    /// 是否正在移动
    /// </summary>
    private bool moving;
    /// <summary>
    /// 移动的目标X坐标
    /// </summary>
    private float xPosDes;

    #region mono
    private void Start()
    {
        amount = new int[hpReach.Length];
        for (int i = amount.Length - 1; i >= 0; i--)
            amount[i] = 1;

        isTriggering = false;
        curIndex = 0;
        myTransform = this.transform;
        moving = false;
    }
    #endregion

    protected override void TriggerHPReach(float hurtPoint)
    {
        // Thresholds past the last part do nothing but clear the trigger flag.
        if (curIndex < destroyPart.Length)
        {
            bossAttr.Invincible = true;
            hurtPos = bomePos[curIndex].position;
            hurtPos.z = bome.transform.position.z;

            // Spawned from the "Container" pool and scaled 3 times in x and y.
            Transform expoT = PoolManager.Pools["Container"].Spawn(bome.transform, hurtPos, bome.transform.rotation);
            expoT.localScale = new Vector3(3, 3, 1);

            Destroy(destroyPart[curIndex]);

            bossAttr.RemoveFun();

            MoveToNextPhase();


        }
        isTriggering = false;
    }

    private void MoveToNextPhase()
    {
        // Phase 1 moves toward x 8.72 and phase 2 toward x 0.7; any other phase leaves moving
        // false.
        if (bossAttr.phase + 1 == 2)
        {
            moving = true;
            xPosDes = 8.72f;
        }
        else if (bossAttr.phase + 1 == 3)
        {
            moving = true;
            xPosDes = 0.7f;
        }
    }

    private void Update()
    {
        if (moving)
        {
            // Moves along the local x axis at moveSpeed units per second, while the stop test uses
            // world x.
            myTransform.Translate(-moveSpeed * Time.deltaTime, 0f, 0f);
            if (myTransform.position.x <= xPosDes)
            {
                bossAttr.Invincible = false;
                bossAttr.phase++;
                Vector3 pos = myTransform.position;
                // Snapping removes the overshoot of the last frame's step.
                pos.x = xPosDes;
                myTransform.position = pos;
                moving = false;
                bossAttr.Fight();   //警告后战斗
                // The part index advances only when a move completes.
                curIndex++;
            }
        }
    }

    #region coroutine
    private IEnumerator Dispose(GameObject go)
    {
        yield return new WaitForSeconds(0.8f);
        Destroy(go);
    }
    #endregion
}
