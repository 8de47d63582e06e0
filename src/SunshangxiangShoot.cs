/*
 * Fires a volley of parallel bullets laid out in a fixed formation around the first muzzle point,
 * all heading along +x. init works out the level and rates, from GameConfig entry 8 when show is
 * set or from attr otherwise. It also fills offsetVec with per-bullet start offsets in world
 * units. Update adds each offset to shootPosition[0] whenever bulletrate seconds have passed since
 * lastTime. In play it spawns pooled bullets carrying attr's attack values; when show is set it
 * instantiates bullets with zeros in their place. Only the first element of shootPosition is read.
 */
using UnityEngine;

public class SunshangxiangShoot : PlayerShoot
{
    private GameObject bullet1;
    private float lastTime = 0;

    private Vector3[] offsetVec;
    public Transform[] shootPosition;
    private Vector3 offsetSpeed;
    private float yOffset;
    private float xOffset;
    private float zPos;


    private float bulletrate;
    private float bulletspeed;
    public override void init()
    {
        if (ready)
            return;
        base.init();
        // Formation spacing in world units; every offset below is a multiple of these 0.5 steps.
        yOffset = 0.5f;
        xOffset = 0.5f;
        int level;
        if (show)
        {
            GeneralsModel model = GameConfig.dicGeneralsConf[8];
            bulletrate = model.bulletrate;
            bulletspeed = model.bulletspeed;
            level = 10;
        }
        else
        {
            // Level is skillID1 modulo 100, e.g. "1305" gives 5; critical below then forces it to
            // 10.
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
        bullet1 = (GameObject)Resources.Load("Bullet/Prefab/sunshangxiang/sunshangxiang");
        // The prefab's z is cached once and stamped on every spawn position, so bullets keep the
        // prefab's depth.
        zPos = bullet1.transform.position.z;
        // Bullet count runs 2, 3, 4, 5, 6, 7 across the level bands; only levels 1 to 10 assign
        // offsetVec, and any other level leaves it null.
        switch (level)
        {
            case 1:

                offsetVec = new Vector3[2];
                // Two bullets straddle the centre line at y ±0.25.
                offsetVec[0].y = yOffset * 0.5f;
                offsetVec[1].y = -yOffset * 0.5f;
                break;
            case 2:
            case 3:
                
                // Three rows at y 0.5, 0 and −0.5, with the middle one pushed 0.5 ahead.
                offsetVec = new Vector3[3];
                offsetVec[0].y = yOffset;
                offsetVec[1].y = 0;
                offsetVec[1].x = xOffset;
                offsetVec[2].y = -yOffset;
                break;
            case 4:
            case 5:
                
                // Four rows at y ±0.75 and ±0.25; the outer pair sits 0.5 ahead of the inner pair.
                offsetVec = new Vector3[4];
                offsetVec[0].y = yOffset * 1.5f;
                offsetVec[0].x = xOffset;
                offsetVec[1].y = yOffset * 0.5f;
                offsetVec[1].x = 0f;
                offsetVec[2].y = -yOffset * 0.5f;
                offsetVec[2].x = 0f;
                offsetVec[3].y = -yOffset * 1.5f;
                offsetVec[3].x = xOffset;
                break;
            case 6:
            case 7:
                
                offsetVec = new Vector3[5];
                offsetVec[0].y = yOffset * 2f;
                offsetVec[0].x = xOffset;
                offsetVec[1].y = yOffset;
                offsetVec[1].x = 0f;
                offsetVec[2].y = -yOffset;
                offsetVec[2].x = 0f;
                offsetVec[3].y = -yOffset * 2f;
                offsetVec[3].x = xOffset;
                offsetVec[4].y = 0;
                offsetVec[4].x = xOffset * 2f;
                break;
            case 8:
            case 9:
                
                // Inner four at y ±0.75 (x −0.5) and ±0.25 (x 0), with an outer pair at ±1.25
                // pushed to x 0.5.
                offsetVec = new Vector3[6];
                offsetVec[0].y = yOffset * 1.5f;
                offsetVec[0].x = -xOffset;
                offsetVec[1].y = yOffset * 0.5f;
                offsetVec[1].x = 0f;
                offsetVec[2].y = -yOffset * 0.5f;
                offsetVec[2].x = 0f;
                offsetVec[3].y = -yOffset * 1.5f;
                offsetVec[3].x = -xOffset;
                offsetVec[4].y = yOffset * 2.5f;
                offsetVec[4].x = xOffset;
                offsetVec[5].y = -yOffset * 2.5f;
                offsetVec[5].x = xOffset;
                break;
            case 10:
                
                // Seven bullets: y ±1 at x −0.5, ±0.5 at x 0, the centre at x 1.0, and an outer
                // pair at ±1.5 at x 0.5.
                offsetVec = new Vector3[7];
                offsetVec[0].y = yOffset * 2f;
                offsetVec[0].x = -xOffset;
                offsetVec[1].y = yOffset;
                offsetVec[1].x = 0f;
                offsetVec[2].y = -yOffset;
                offsetVec[2].x = 0f;
                offsetVec[3].y = -yOffset * 2f;
                offsetVec[3].x = -xOffset;
                offsetVec[4].y = 0;
                offsetVec[4].x = xOffset * 2f;
                offsetVec[5].y = yOffset * 3f;
                offsetVec[5].x = xOffset;
                offsetVec[6].y = -yOffset * 3f;
                offsetVec[6].x = xOffset;
                break;
        }
        // Every bullet gets the same +x direction and the same speed, so all spacing comes from
        // the start offsets.
        offsetSpeed = new Vector3(1, 0, 0);
        lastTime = Time.time;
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
            // The interval spans whole volleys; lastTime resets only after the loop.
            if (Time.time - lastTime >= bulletrate)
            {
                GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.SunshangxiangMainBullet, 0);
                for (int i = 0, length = offsetVec.Length; i < length; ++i)
                {
                    position = shootPosition[0].position + offsetVec[i];
                    position.z = zPos;
                    Transform tmp = PathologicalGames.PoolManager.Pools["Container"].Spawn(bullet1.transform, position, bullet1.transform.rotation);
                    if (criticalMaxLevel)
                    {
                        // Critical scale is rebuilt from the prefab on each spawn, so a reused
                        // pooled bullet is not enlarged again.
                        criticalVec3Scale = bullet1.transform.localScale;
                        criticalVec3Scale.x *= criticalScale;
                        criticalVec3Scale.y *= criticalScale;
                        tmp.localScale = criticalVec3Scale;
                    }
                    Bullet b = tmp.GetComponent<Bullet>();
                    b.init(attr.atkValue, attr.coefficient3, attr.atkMin, bulletspeed, attr.attack, attr.defendbreak, offsetSpeed);
                    b.playerAttr = attr;
                }
                lastTime = Time.time;
            }
        }
        else
        {
            // The show branch skips the game-state, dialogue and skill gates, plays no sound, and
            // creates new objects instead of using the pool.
            if (Time.time - lastTime >= bulletrate)
            {
                for (int i = 0, length = offsetVec.Length; i < length; ++i)
                {
                    position = shootPosition[0].position + offsetVec[i];
                    position.z = zPos;
                    GameObject tmp = (GameObject)GameObject.Instantiate(bullet1, position, bullet1.transform.rotation);
                    Bullet b = tmp.GetComponent<Bullet>();
                    b.init(0, 0, 0, bulletspeed, 0, 0, offsetSpeed);
                }
                lastTime = Time.time;
            }
        }
    }
}
