/*
 * Fires a single straight bullet along +x at a fixed interval, with its size growing by level.
 * init works out the level and rates, from GameConfig entry 3 when show is set or from attr
 * otherwise, and maps the level to scale1. Update spawns one bullet whenever bulletrate seconds
 * have passed since lastTime. Each bullet's x and y are scaled by scale1 and, in critical play, by
 * criticalScale as well.
 */
using UnityEngine;

public class XiahoudunShoot : PlayerShoot
{
    private GameObject bullet1;
    private float lastTime = 0;
    public Transform shootPosition;
    private float scale1;


    private float bulletrate;
    private float bulletspeed;
    private Vector3 tmpScale;
    private Vector3 offsetVec;
    public override void init()
    {
        if (ready)
            return;
        base.init();
        int level;
        if (show)
        {
            GeneralsModel model = GameConfig.dicGeneralsConf[3];
            bulletrate = model.bulletrate;
            bulletspeed = model.bulletspeed;
            level = 10;
        }
        else
        {
            // Level is skillID1 modulo 100, e.g. "1309" gives 9 and so a scale of 1.2.
            int maxID = int.Parse(attr.skillID1);
            level = maxID % 100;
            bulletrate = attr.bulletrate;
            bulletspeed = attr.bulletspeed;
        }

        if (criticalMaxLevel)
        {
            level = 10;
            bulletrate *= criticalRate;
            bulletspeed *= criticalSpeed;
        }
        // The direction is fixed at +x for every shot.
        offsetVec = new Vector3(1, 0);
        bullet1 = (GameObject)Resources.Load("Bullet/Prefab/xiahoudun/xiahoudun");
        float scal1 = 0.8f;
        float scal2 = 1f;
        float scal3 = 1.2f;
        float scal4 = 1.5f;
        // Levels 1–3 give 0.8, 4–6 give 1.0, 7–9 give 1.2 and 10 gives 1.5; any other level leaves
        // scale1 unchanged, which is 0 on a fresh component.
        switch (level)
        {
            case 1:
            case 2:
            case 3:
                scale1 = scal1;
                break;
            case 4:
            case 5:
            case 6:
                scale1 = scal2;
                break;
            case 7:
            case 8:
            case 9:
                scale1 = scal3;
                break;
            case 10:
                scale1 = scal4;
                break;
            default:
                break;
        }
        lastTime = Time.time;
    }

    void Update()
    {
        if (!(ready || show))
            return;
        if(!show)
        {
            // In play, firing pauses while GameController.state is 0, during dialogue, and while a
            // skill is being cast unless attr.canShoot is set.
            if (GameController.state == 0)
                return;
            if (StoryControl.dialoguing)
                return;
            if (attr.isCastingSkill && !attr.canShoot) return;
            if (Time.time - lastTime >= bulletrate)
            {
                GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.XiahoudunMainBullet, 0);
                position = shootPosition.position;
                position.z = bullet1.transform.position.z;
                Transform tmp = PathologicalGames.PoolManager.Pools["Container"].Spawn(bullet1.transform,position, bullet1.transform.rotation);
                // Scale is rebuilt from the prefab on each shot, so a reused pooled bullet is not
                // scaled twice; e.g. prefab scale 1, level 10 and criticalScale 2 give 1 × 1.5 × 2
                // = 3.
                tmpScale = bullet1.transform.localScale;
                tmpScale.x *= scale1;
                tmpScale.y *= scale1;
                if (criticalMaxLevel)
                {
                    tmpScale.x *= criticalScale;
                    tmpScale.y *= criticalScale;
                }
                tmp.localScale = tmpScale;
                Bullet b = tmp.GetComponent<Bullet>();
                b.init(attr.atkValue, attr.coefficient3, attr.atkMin, bulletspeed, attr.attack, attr.defendbreak, offsetVec);
                b.playerAttr = attr;
                lastTime = Time.time;
            }
        }
        else
        {
            // The show branch skips the gates, sound and critical scaling. It scales the fresh
            // instance, whose scale starts equal to the prefab's.
            if (Time.time - lastTime >= bulletrate)
            {
                position = shootPosition.position;
                position.z = bullet1.transform.position.z;
                GameObject tmp = (GameObject)GameObject.Instantiate(bullet1, position, bullet1.transform.rotation);
                tmpScale = tmp.transform.localScale;
                tmpScale.x *= scale1;
                tmpScale.y *= scale1;
                tmp.transform.localScale = tmpScale;
                Bullet b = tmp.GetComponent<Bullet>();
                b.init(0, 0, 0, bulletspeed, 0, 0, offsetVec);
                lastTime = Time.time;
            }
        }
    }
}
