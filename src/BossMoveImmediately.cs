/*
 * A boss skill that teleports go to position, or to a random point in rectRandom when random is
 * set. Without forever this happens once per Do. With forever, a single coroutine started on the
 * first Do repeats the move every interval seconds. Finish is called right away in both cases.
 */
using UnityEngine;
using System.Collections;

public class BossMoveImmediately : BossSkill {
    public Vector3 position;
    public GameObject go;
    public bool random;
    public Rect rectRandom;
    public bool forever;
    public float interval;
    private bool doing = false;

    public override void Do(BossSkillManager m, bool NeedToNext)
    {
        base.Do(m, NeedToNext);
        if (forever)
        {
            // doing is never cleared, so later Do calls do not start a second loop.
            if (!doing)
            {
                doing = true;
                StartCoroutine(DoAgain());
            }
        }
        else
        {
            move();
        }
        Finish();
    }

    void move()
    {
        if (random)
        {
            // For example, a rect with x -5, y 0, width 10 and height 4 gives x in [-5, 5] and y
            // in [0, 4], with z fixed at 0.
            position.x = Random.Range(0, rectRandom.width) + rectRandom.x;
            position.y = Random.Range(0, rectRandom.height) + rectRandom.y;
            position.z = 0;
        }
        go.transform.position = position;
    }

    IEnumerator DoAgain()
    {
        while (true)
        {
            move();
            yield return new WaitForSeconds(interval);
        }
    }
}
