/*
 * Fires bullets from a set of spawn points as one boss skill, giving each point its own direction.
 * Do rebuilds the direction list: an evenly spaced or random fan between startAngle and endAngle
 * when scatter is set, or each point's forward vector when fixedAngle is set. Ready then waits
 * readyTime and either fires every point at once or one point every duration seconds, in order or
 * in shuffled order. Each point runs ShotAmountWait, which spawns amount bullets with the damage
 * figures cached by Awake or upAttack. A manager pause or a defend break ends the loops, and
 * Finish reports back to the manager.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BossMultiPositionBullets : BossSkill
{
    /// <summary>
    /// Spawn points; their count also sizes the direction list, so dirs[index] belongs to
    /// shootPosition[index].
    /// </summary>
    public Transform[] shootPosition;
    public GameObject bullet;
    public BossAttribute attr;
    public float speed;
    public float duration;
    public int amount = 1;
    public float amountDuration = 0.05f;
    public bool fixedAngle;
    public bool scatter;
    public bool reCalScatter;
    /// <summary>
    /// When set, re-scatter turns the fan by a step per bullet in the salvo rather than by game
    /// time.
    /// </summary>
    public bool noApplyTimeToOffsetAngle;
    public float reoffsetAngle;
    public float startAngle;
    public float endAngle;
    public bool positionRandom;
    public bool angleRandom;
    public float readyTime;
    private float startRad;
    private float endRad;
    public string skillID;
    /// <summary>
    /// Filled only in scatter or fixedAngle mode, with one entry per spawn point.
    /// </summary>
    private List<Vector3> dirs;
    private float atkValue;
    private float atkMin;
    private float coefficient3;
    private Transform myTransform;

    private void Awake()
    {
        // The skill's config entry supplies the coefficients that Formula turns into damage; these
        // stay cached until upAttack recomputes them.
        SkillModel model = GameConfig.dicSkill[skillID];
        atkValue = Formula.CalAtkValue(attr.attack, model.Coefficient1, model.Coefficient2);
        atkMin = Formula.CalAtkMin(attr.attack, model.Coefficient1, model.Coefficient2, model.Coefficient3);
        coefficient3 = model.Coefficient3;
        myTransform = gameObject.transform;
    }

    public override void upAttack(float percent)
    {
        SkillModel model = GameConfig.dicSkill[skillID];
        // Recomputed from the base values every time, so calls don't compound: calling with 1.2
        // twice gives 1.2 times the base, not 1.44.
        atkValue = Formula.CalAtkValue(attr.attack, model.Coefficient1, model.Coefficient2) * percent;
        atkMin = Formula.CalAtkMin(attr.attack, model.Coefficient1, model.Coefficient2, model.Coefficient3) * percent;
    }

    /// <summary>
    /// Direction override for plain mode (neither scatter nor fixedAngle); zero means each bullet
    /// uses its spawn point's forward.
    /// </summary>
    public Vector3 vecDir = Vector3.zero;

    #region methods
    public override void Do(BossSkillManager m, bool NeedToNext)
    {
        base.Do(m, NeedToNext);
        // A new list per cast, so directions from an earlier cast are never reused.
        dirs = new List<Vector3>();
        // Scatter wins over fixedAngle; offset 0 gives the fan exactly as configured.
        if (scatter) CalScatter(0f);
        else if (fixedAngle)
            for (int i = shootPosition.Length, j = 0; j < i; j++)
            {
                Vector3 dir = shootPosition[j].forward;
                dirs.Add(dir);
            }
        StartCoroutine(Ready());
    }
    #endregion

    #region coroutine
    private IEnumerator Ready()
    {
        yield return new WaitForSeconds(readyTime);
        // A positive duration staggers the points; zero or less fires them all together.
        if (duration > 0)
            StartCoroutine(shoot());
        else
            shootImmediately();
    }
    #endregion

    private void CalScatter(float offsetAngle)
    {
        dirs.Clear();
        // Angles are measured from the object's own z rotation, so the fan turns with it:
        // startAngle 30, offset 0 and z 90 give 120 degrees.
        startRad = Mathf.Deg2Rad * (startAngle + offsetAngle + myTransform.localEulerAngles.z);
        endRad = Mathf.Deg2Rad * (endAngle + offsetAngle + myTransform.localEulerAngles.z);
        float rad = 0;
        if (angleRandom)
        {
            for (int i = shootPosition.Length, j = 0; j < i; j++)
            {
                Vector3 dir = new Vector3();
                // Each point draws its own angle, so two points can end up close together.
                rad = UnityEngine.Random.Range(startRad, endRad);
                dir.x = Mathf.Cos(rad);
                dir.y = Mathf.Sin(rad);
                dirs.Add(dir);
            }
        }
        else
        {
            for (int i = shootPosition.Length, j = 0; j < i; j++)
            {
                Vector3 dir = new Vector3();
                // Evenly spaced fan: with 5 positions from 0 to 90 degrees the angles are 0, 22.5,
                // 45, 67.5, 90. A single position takes the start angle.
                rad = (i > 1 ? (endRad - startRad) * j / (i - 1) : 0) + startRad;
                dir.x = Mathf.Cos(rad);
                dir.y = Mathf.Sin(rad);
                dirs.Add(dir);
            }
        }
    }

    private void shootImmediately()
    {
        int index = 0;
        foreach (Transform t in shootPosition)
        {
            // Every point's salvo starts in the same frame; each coroutine spaces its own bullets.
            StartCoroutine(ShotAmountWait(t, index));

            index++;
        }
        // Finish runs as soon as the salvos start, not after their last bullet, so the manager's
        // spacing wait begins at once.
        Finish();
    }

    private IEnumerator shoot()
    {
        int index = 0;
        //原位置随机========================================================
        if (positionRandom)
        {
            // Pool of unused indices; removing each pick makes every point fire exactly once in
            // random order, e.g. 2, 0, 1 for three points.
            List<int> rList = new List<int>();
            for (int i = 0; i < shootPosition.Length; i++)
                rList.Add(i);

            for (int i = 0; i < shootPosition.Length; i++)
            {
                int rand = UnityEngine.Random.Range(0, rList.Count);
                index = rList[rand];
                // The slot index, not the firing order, is passed, so a point keeps its own fan
                // direction.
                StartCoroutine(ShotAmountWait(shootPosition[index], index));
                rList.RemoveAt(rand);
                // The wait also follows the last point, so Finish comes duration seconds after the
                // final point fires.
                yield return new WaitForSeconds(duration);
                if (manager.pause)
                    break;
                if (attr.defendBreak)
                {
                    DefendBreak();
                    break;
                }
            }
        }
        else // 原位置顺序
        {
            foreach (Transform t in shootPosition)
            {
                StartCoroutine(ShotAmountWait(t, index));

                index++;
                yield return new WaitForSeconds(duration);
                if (manager.pause)
                    break;
                if (attr.defendBreak)
                {
                    DefendBreak();
                    break;
                }
            }
        }

        // After a defend break the manager is already waiting, so the ToNext reached through
        // Finish does nothing.
        Finish();
    }

    #region coroutine
    private IEnumerator ShotAmountWait(Transform t, int index)
    {
        for (int i = 0; i < amount; i++)
        {
            // Read per bullet, so a moving spawn point spreads its salvo along its path.
            Vector3 position = t.position;
            // Depth comes from the bullet prefab so every bullet shares its layer.
            position.z = bullet.transform.position.z;
            GameObject obj =
            (GameObject)Instantiate(bullet, position, bullet.transform.rotation);

            if (!scatter && !fixedAngle)
            {
                if (vecDir == Vector3.zero)
                    obj.GetComponent<Bullet>().init(atkValue, coefficient3, atkMin, speed, attr.attack, 0, t.forward);
                else
                    obj.GetComponent<Bullet>().init(atkValue, coefficient3, atkMin, speed, attr.attack, 0, vecDir);
            }
            else
            {
                // Rebuilds the whole list before each bullet; with noApplyTimeToOffsetAngle and
                // reoffsetAngle 10 the bullets turn by 0, 10, 20 degrees, otherwise by
                // reoffsetAngle times Time.time. The list is shared, so one point's rebuild
                // changes the others' directions too.
                if (reCalScatter)
                {
                    if (noApplyTimeToOffsetAngle)
                        CalScatter(reoffsetAngle * i);
                    else
                        CalScatter(reoffsetAngle * Time.time);
                }
                obj.GetComponent<Bullet>().init(atkValue, coefficient3, atkMin, speed, attr.attack, 0, dirs[index]);
            }

            // Pause and defend break are checked only after each wait.
            yield return new WaitForSeconds(amountDuration);
            if (manager.pause)
                break;
            if (attr.defendBreak)
            {
                DefendBreak();
                break;
            }
        }
    }
    #endregion
    void OnDisable()
    {
        // Ends any running salvo when the manager deactivates this skill's object.
        StopAllCoroutines();
    }
}
