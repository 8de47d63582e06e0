/*
 * Fires a column of homing bullets, each paired with an enemy transform to follow. init works out
 * the level and rates, from GameConfig entry 4 when show is set or from attr otherwise. It lays
 * out vertical offsets and sizes destTransform to one slot per bullet. Before each volley in play,
 * FindDest fills empty or destroyed slots from the GameController's listEnemy and removes null
 * entries from that shared list. Update then hands slot i to bullet i through setParas. When show
 * is set no lookup runs, so the slots passed on are whatever destTransform already holds.
 */
using UnityEngine;

public class XiahouyuanShoot : PlayerShoot
{
    private GameObject bullet1;
    private float rad;
    private float lastTime = 0;

    private Vector3[] offsetVec;
    public Transform shootPosition;
    public Transform[] destTransform;

    private float bulletrate;
    private float bulletspeed;
    private GameController control;

    float yOffset;
    Transform obj;
    CurveFollowBullet bTmp;
    Vector3 offsetSpeed;
    public override void init()
    {
        if (ready)
            return;
        base.init();
        int level;
        if (show)
        {
            GeneralsModel model = GameConfig.dicGeneralsConf[4];
            bulletrate = model.bulletrate;
            bulletspeed = model.bulletspeed;
            level = 10;
        }
        else
        {
            int maxID = int.Parse(attr.skillID1);
            level = maxID % 100;
            // The GameController is looked up only outside show; FindDest needs it and is only
            // called from the non-show branch.
            control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
            bulletrate = attr.bulletrate;
            bulletspeed = attr.bulletspeed;
        }

        if (criticalMaxLevel)
        {
            level = 10;
            bulletrate *= criticalRate;
            bulletspeed *= criticalSpeed;
        }
        // All offsets are vertical multiples of this 0.5 spacing, e.g. level 10 gives ±0.25, ±0.75
        // and ±1.25; levels outside 1 to 10 leave offsetVec null.
        yOffset = 0.5f;
        bullet1 = (GameObject)Resources.Load("Bullet/Prefab/xiahouyuan/xiahouyuan");
        switch (level)
        {
            case 1:
                offsetVec = new Vector3[2];
                offsetVec[0].y = yOffset * 0.5f;
                offsetVec[1].y = -yOffset * 0.5f;
                break;
            case 2:
            case 3:
                offsetVec = new Vector3[3];
                offsetVec[0].y = yOffset;
                offsetVec[1].y = 0;
                offsetVec[2].y = -yOffset;
                break;
            case 4:
            case 5:
            case 6:
                offsetVec = new Vector3[4];
                offsetVec[0].y = yOffset * 1.5f;
                offsetVec[1].y = yOffset * 0.5f;
                offsetVec[2].y = -yOffset * 0.5f;
                offsetVec[3].y = -yOffset * 1.5f;
                break;
            case 7:
            case 8:
            case 9:
                offsetVec = new Vector3[5];
                offsetVec[0].y = yOffset * 2f;
                offsetVec[1].y = yOffset;
                offsetVec[2].y = -yOffset;
                offsetVec[3].y = -yOffset * 2f;
                offsetVec[4].y = 0f;
                break;
            case 10:
                offsetVec = new Vector3[6];
                offsetVec[0].y = yOffset * 1.5f;
                offsetVec[1].y = yOffset * 0.5f;
                offsetVec[2].y = -yOffset * 0.5f;
                offsetVec[3].y = -yOffset * 1.5f;
                offsetVec[4].y = yOffset * 2.5f;
                offsetVec[5].y = -yOffset * 2.5f;
                break;
        }
        // An inspector-filled array is kept as it is, so it must have at least offsetVec.Length
        // entries or destTransform[i] in Update goes out of range.
        if (destTransform == null || destTransform.Length == 0)
            destTransform = new Transform[offsetVec.Length];
        offsetSpeed = new Vector3(1, 0);
        lastTime = Time.time;
    }

    /// <summary>
    /// Walks the slots from last to first. An empty slot i takes enemy i when i is below the enemy
    /// count, otherwise the last enemy. With six slots and three enemies, slots 5, 4 and 3 all take
    /// enemy 2, and slots 2, 1 and 0 take enemies 2, 1 and 0. Slots that still hold a live
    /// transform keep it.
    /// </summary>
    void FindDest()
    {

        int length = control.listEnemy.Count;
        if (length == 0)
            return;
        for (int i = destTransform.Length - 1; i >= 0; --i)
        {
            // Unity's overloaded equality makes a destroyed transform compare equal to null, so
            // such a slot is refilled here too.
            while (destTransform[i] == null)
            {
                // Removing entries can empty the list mid-loop; the remaining slots then stay null
                // for this volley.
                if (length == 0)
                    return;
                if (i >= length)
                {
                    // A null enemy entry is removed from the shared list and the count refreshed;
                    // the while loop then retries the same slot with the new last enemy.
                    destTransform[i] = control.listEnemy[length - 1] == null ? null : control.listEnemy[length - 1].transform;
                    if (destTransform[i] == null)
                    {
                        control.listEnemy.RemoveAt(length - 1);
                        length = control.listEnemy.Count;
                    }
                }
                else
                {
                    destTransform[i] = control.listEnemy[i] == null ? null : control.listEnemy[i].transform;
                    if (destTransform[i] == null)
                    {
                        // Removing index i shifts the list, so the retry reads the next enemy at
                        // i, or the last one if i is now past the end.
                        control.listEnemy.RemoveAt(i);
                        length = control.listEnemy.Count;
                    }
                }
            }
        }
    }

    void Update()
    {
        if (!(ready || show))
            return;
        if (!show)
        {
            if (GameController.state == 0)
                return;
            if (StoryControl.dialoguing)
                return;
            if (attr.isCastingSkill && !attr.canShoot) return;
            if (Time.time - lastTime >= bulletrate)
            {
                // Targets are refreshed before spawning, so each bullet gets the current enemy for
                // its slot.
                FindDest();
                for (int i = 0, length = offsetVec.Length; i < length; ++i)
                {
                    position = shootPosition.position + offsetVec[i];
                    position.z = bullet1.transform.position.z;
                    obj = PathologicalGames.PoolManager.Pools["Container"].Spawn(bullet1.transform,position, bullet1.transform.rotation);
                    if (criticalMaxLevel)
                    {
                        criticalVec3Scale = bullet1.transform.localScale;
                        criticalVec3Scale.x *= criticalScale;
                        criticalVec3Scale.y *= criticalScale;
                        obj.localScale = criticalVec3Scale;
                    }
                    bTmp = obj.GetComponent<CurveFollowBullet>();
                    bTmp.init(attr.atkValue, attr.coefficient3, attr.atkMin, bulletspeed, attr.attack, attr.defendbreak, offsetSpeed);
                    // Bullet i follows slot i; the slot may still be null if no enemy was
                    // available.
                    bTmp.setParas(destTransform[i]);
                    bTmp.playerAttr = attr;
                }
                lastTime = Time.time;
            }
        }
        else
        {
            if (Time.time - lastTime >= bulletrate)
            {
                for (int i = 0, length = offsetVec.Length; i < length; ++i)
                {
                    position = shootPosition.position + offsetVec[i];
                    position.z = bullet1.transform.position.z;
                    // The show branch creates new objects, passes zeros in place of attr's values
                    // and does not refresh the slots it hands on.
                    obj = (Transform)GameObject.Instantiate(bullet1.transform, position, bullet1.transform.rotation);
                    bTmp = obj.GetComponent<CurveFollowBullet>();
                    bTmp.init(0, 0, 0, bulletspeed, 0, 0, offsetSpeed);
                    bTmp.setParas(destTransform[i]);
                    bTmp.playerAttr = attr;
                }
                lastTime = Time.time;
            }
        }
    }
}
