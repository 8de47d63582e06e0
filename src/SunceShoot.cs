/*
 * Fires a symmetric fan of straight bullets from one point at a fixed interval. init works out a
 * level and the fire interval and speed. These come from GameConfig entry 6 when show is set, or
 * from attr otherwise. It then precomputes one unit direction and one z rotation per bullet.
 * Update emits a volley whenever bulletrate seconds have passed since lastTime: pooled bullets
 * carrying attr's attack values in play, or new instances with zeros in place of those values when
 * show is set.
 */
using UnityEngine;

public class SunceShoot : PlayerShoot
{
    private GameObject bullet1;
    private float rad;
    private float lastTime = 0;

    private Vector3[] offsetVec;
    private float offsetRad;
    public Transform shootPosition;

    private Vector3[] angles;
    private float angle;

    private float bulletrate;
    private float bulletspeed;
    public override void init()
    {
        if (ready)
            return;
        base.init();
        int level;
        if (show)
        {
            GeneralsModel model = GameConfig.dicGeneralsConf[6];
            bulletrate = model.bulletrate;
            bulletspeed = model.bulletspeed;
            level = 10;
        }
        else
        {
            // The level is skillID1 modulo 100, e.g. "1207" gives 7; a non-numeric string makes
            // int.Parse throw.
            int maxID = int.Parse(attr.skillID1);
            level = maxID % 100;
            bulletrate = attr.bulletrate;
            bulletspeed = attr.bulletspeed;
        }

        // Critical forces the level to 10 and scales both rates, e.g. bulletrate 0.2 with
        // criticalRate 0.5 gives 0.1 seconds between volleys.
        if(criticalMaxLevel)
        {
            level = 10;
            bulletrate *= criticalRate;
            bulletspeed *= criticalSpeed;
        }
        bullet1 = (GameObject)Resources.Load("Bullet/Prefab/sunce/sunce");
        // Only levels 1 to 10 assign offsetVec; any other level leaves it null for the Length
        // reads below.
        switch (level)
        {
            case 1:
                offsetVec = new Vector3[2];
                angle = 10;
                break;
            case 2:
            case 3:
                offsetVec = new Vector3[3];
                angle = 20;
                break;
            case 4:
            case 5:
            case 6:
                offsetVec = new Vector3[4];
                angle = 30;
                break;
            case 7:
            case 8:
            case 9:
                offsetVec = new Vector3[5];
                angle = 40;
                break;
            case 10:
                offsetVec = new Vector3[6];
                angle = 50;
                break;
        }
        rad = Mathf.Deg2Rad * angle;
        // Example: level 4 gives 4 bullets over 30°, a step of 30/3 = 10°, and after halving
        // starts at +15°, so the headings are 15°, 5°, −5°, −15°. Length−1 is never zero because
        // every case makes at least two bullets.
        float angleOffset = angle / (offsetVec.Length - 1);
        offsetRad = rad / (offsetVec.Length - 1);
        angle /= 2;
        rad /= 2;
        int lengthTmp = offsetVec.Length;
        angles = new Vector3[lengthTmp];
        for (int i = 0; i < lengthTmp; i++)
        {
            // Each direction is the unit vector of the current angle, and the z rotation uses the
            // same angle in degrees, so the bullet's rotation matches its heading.
            offsetVec[i].x = Mathf.Cos(rad);
            offsetVec[i].y = Mathf.Sin(rad);
            rad -= offsetRad;
            angles[i] = new Vector3(0, 0, angle);
            angle -= angleOffset;
        }
        lastTime = Time.time;
    }

    void Update()
    {
        if (!(ready||show))
            return;
        if(!show)
        {
            if (GameController.state == 0)
                return;
            if (StoryControl.dialoguing)
                return;
            if (attr.isCastingSkill && !attr.canShoot) return;
            // lastTime resets once per volley, so the interval is measured between volleys, not
            // between bullets.
            if (Time.time - lastTime >= bulletrate)
            {
                GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.SunceMainBullet, 0);
                // All bullets share this start point, with z taken from the prefab; they separate
                // only by direction.
                position = shootPosition.position;
                position.z = bullet1.transform.position.z;
                for (int i = 0, length = offsetVec.Length; i < length; ++i)
                {
                    Transform tmp = PathologicalGames.PoolManager.Pools["Container"].Spawn(bullet1.transform,position, bullet1.transform.rotation);
                    tmp.eulerAngles = angles[i];
                    if (criticalMaxLevel)
                    {
                        // Scale is rebuilt from the prefab rather than from the spawned instance,
                        // so a reused pooled bullet is not scaled twice.
                        criticalVec3Scale = bullet1.transform.localScale;
                        criticalVec3Scale.x *= criticalScale;
                        criticalVec3Scale.y *= criticalScale;
                        tmp.localScale = criticalVec3Scale;
                    }
                    Bullet b = tmp.GetComponent<Bullet>();
                    b.init(attr.atkValue, attr.coefficient3, attr.atkMin, bulletspeed, attr.attack, attr.defendbreak, offsetVec[i]);
                    b.playerAttr = attr;
                }
                lastTime = Time.time;
            }
        }
        else
        {
            // The show branch skips the game-state, dialogue and skill gates, plays no sound,
            // applies no critical scale and does not use the pool.
            if (Time.time - lastTime >= bulletrate)
            {
                position = shootPosition.position;
                position.z = bullet1.transform.position.z;
                for (int i = 0, length = offsetVec.Length; i < length; ++i)
                {
                    GameObject tmp = (GameObject)GameObject.Instantiate(bullet1, position, bullet1.transform.rotation);
                    tmp.transform.eulerAngles = angles[i];
                    Bullet b = tmp.GetComponent<Bullet>();
                    b.init(0, 0, 0, bulletspeed, 0, 0, offsetVec[i]);
                }
                lastTime = Time.time;
            }
        }
    }
}
