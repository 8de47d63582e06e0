/*
 * Builds a fixed fan of straight bullets plus, from level 3 up, up/down pairs of tilted side
 * bullets, and fires the whole set each time bulletrate seconds have passed. init must run first.
 * It reads rate, speed and level (from general config entry 0 in preview mode, otherwise from
 * attr), then precomputes offsets, scales and directions in parallel arrays. Update only reads
 * those arrays. In play it spawns pooled bullets carrying attack stats; in preview mode (show) it
 * instantiates copies with zero damage values. Straight and side bullets share one prefab, one
 * timer and one speed.
 */
using UnityEngine;
using PathologicalGames;

public class ZhaoyunShoot : PlayerShoot
{

    /// <summary>
    /// Index 0 anchors the straight fan, index 1 the upper side bullets and index 2 the lower ones.
    /// Three points are needed once the level gives side bullets (3 or above); below that only
    /// index 0 is read.
    /// </summary>
    public Transform[] shootPosition; //struct point
    private GameObject bullet1; //prefab of bullet
    private float rad;
    /// <summary>
    /// Set at the end of init and after each volley; a volley starts once Time.time is bulletrate
    /// or more past it.
    /// </summary>
    private float lastTime; //the last time of time-date ,for calculate time between last bullet and current bullet
    /// <summary>
    /// One entry per straight bullet; only y is filled in, and it is added to shootPosition[0].
    /// </summary>
    private Vector3[] offsetVec;//头上的
    /// <summary>
    /// Upper side offsets, added to shootPosition[1]. It is null when the level gives no side
    /// bullets, and both init and Update use that null as the switch for the whole side-bullet
    /// path.
    /// </summary>
    private Vector3[] offsetRad; //两侧的
    /// <summary>
    /// Mirror of offsetRad with y negated, added to shootPosition[2].
    /// </summary>
    private Vector3[] offsetRadDown;
    /// <summary>
    /// Direction handed to each Bullet.init. Straight entries come first; side level i then has its
    /// upward vector at offsetVec.Length + 2i and its downward one right after. With 5 straight
    /// bullets and 2 side levels the length is 9, and side level 1 uses slots 7 and 8.
    /// </summary>
    private Vector3[] offsetSpeed;
    private float yOffset;
    /// <summary>
    /// The prefab's own z, forced onto every spawn so bullets share one depth whatever the shoot
    /// points' z.
    /// </summary>
    private float zPos;
    /// <summary>
    /// Width and height factor per straight bullet, same index as offsetVec.
    /// </summary>
    private float[] scale;
    /// <summary>
    /// Euler rotations of plus and minus angle about z for the upper and lower side sprites,
    /// matching the tilt of their direction vectors.
    /// </summary>
    private Vector3 angleUp;
    private Vector3 angleDown;
    private float angle;
    private float bulletrate; //射击频率
    private float bulletspeed; //子弹移动速度

    //初始化技能参数
    public override void init()
    {
        // Returns at once when ready is already set, so the arrays are built only while it is
        // false.
        if (this.ready)
        {
            return;
        }
        base.init();
        this.yOffset = 0.5f;
        int amount = 0;
        // In preview mode the level is fixed at 10 and rate and speed come from general config
        // entry 0. In play the last two digits of skillID1 give the level, e.g. 1207 % 100 = 7.
        if (show)
        {
            GeneralsModel g = GameConfig.dicGeneralsConf[0];
            this.bulletrate = g.bulletrate;
            this.bulletspeed = g.bulletspeed;
            amount = 10;
        }
        else
        {
            int id = int.Parse(attr.skillID1);
            amount = id % 100;
            this.bulletrate = attr.bulletrate;
            this.bulletspeed = attr.bulletspeed;
        }
        // Max critical level is checked after either source above: it overrides the level to 10
        // and multiplies rate and speed by the inherited critical factors.
        if (this.criticalMaxLevel)
        {
            amount = 10;
            this.bulletrate *= this.criticalRate;
            this.bulletspeed *= this.criticalSpeed;
        }
        this.bullet1 = (GameObject)Resources.Load("Bullet/Prefab/zhaoyun/zhaoyun");
        // The loaded prefab itself is read for its z, scale and rotation here and in Update.
        this.zPos = this.bullet1.transform.position.z;
        this.angle = 15f;
        // The 15° tilt is converted once; cos and sin give the side bullets' unit direction, about
        // (0.966, ±0.259).
        this.rad = this.angle * Mathf.Deg2Rad;
        float cos = Mathf.Cos(this.rad);
        float sin = Mathf.Sin(this.rad);
        // The level sets how many straight bullets (offsetVec) and side levels (offsetRad) there
        // are. Only 1 to 10 are handled: any other value leaves offsetVec unassigned, so the level
        // must lie in that range.
        switch (amount)
        {
            case 1:
                this.offsetVec = new Vector3[2];
                break;
            case 2:
                this.offsetVec = new Vector3[3];
                break;
            case 3:
            case 4: //射击5次
                this.offsetVec = new Vector3[3];
                this.offsetRad = new Vector3[1];
                break;
            case 5:
            case 6:
                this.offsetVec = new Vector3[4];
                this.offsetRad = new Vector3[1];
                break;
            case 7:
            case 8:
                this.offsetVec = new Vector3[4];
                this.offsetRad = new Vector3[2];
                break;
            case 9:
            case 10:
                this.offsetVec = new Vector3[5];
                this.offsetRad = new Vector3[2];
                break;
        }
        // Each side level fires an up/down pair, so it takes two direction slots after the
        // straight ones.
        if (this.offsetRad != null)
        {
            this.offsetSpeed = new Vector3[offsetVec.Length + offsetRad.Length * 2];
        }
        else
        {
            this.offsetSpeed = new Vector3[offsetVec.Length];
        }
        int offsetLen = this.offsetVec.Length;
        this.scale = new float[offsetLen];
        // middle is the middle index of the fan. With 5 bullets middle = 2, startY = 1, so y
        // offsets are 1, 0.5, 0, -0.5, -1 before shootPosition[0]'s local y is subtracted.
        float middle = (offsetLen - 1) * 0.5f;
        float startY = middle * this.yOffset;
        for (int i = 0; i < offsetLen; i++)
        {
            this.offsetVec[i].y = startY - i * this.yOffset - this.shootPosition[0].localPosition.y;
            // Straight bullets fly along +x.
            this.offsetSpeed[i] = new Vector3(1, 0, 0);
            // The cast truncates the distance from the middle, so for 4 bullets (middle 1.5) the
            // scales are 0.9, 1, 1, 0.9, and for 5 they are 0.8, 0.9, 1, 0.9, 0.8.
            this.scale[i] = 1f - ((int)Mathf.Abs(i - middle) * 0.1f);
        }
        if (this.offsetRad != null)
        {
            offsetLen = this.offsetRad.Length;
            this.offsetRadDown = new Vector3[offsetLen];
            for (int i = 0; i < offsetLen; i++)
            {
                // Side level 0 sits on its shoot point; each further level moves 0.4 back in x and
                // 0.4 outward in y. For example, level 1 is (-0.4, 0.4) above and (-0.4, -0.4)
                // below.
                this.offsetRad[i].x = -i * 0.4f;
                this.offsetRad[i].y = i * 0.4f;
                this.offsetRadDown[i].x = -i * 0.4f;
                this.offsetRadDown[i].y = -i * 0.4f;
                // Upward and downward directions for this level, at the two slots reserved for it.
                this.offsetSpeed[offsetVec.Length + i * 2] = new Vector3(cos, sin, 0);
                this.offsetSpeed[offsetVec.Length + i * 2 + 1] = new Vector3(cos, -sin, 0);
            }
            this.angleUp = new Vector3(0, 0, angle);
            this.angleDown = new Vector3(0, 0, -angle);
        }
        // Starting the timer here makes the first volley wait one full bulletrate after init.
        this.lastTime = Time.time;
    }

    void Update()
    {
        // Nothing fires until the component is ready, unless it is a preview.
        if (!(ready || show) )
        {
            return;
        }

        if (!show)
        {
            //以下设置可发射的条件
            //如果游戏状态为显示游戏结束或暂停状态时，或则对话状态时，不能发射
            if (GameController.state == 0)
            {
                return;
            }
            if (StoryControl.dialoguing)
            {
                return;
            }
            //除了部分角色的第二个技能外，释放技能时，如果不可发射，不能发射
            if (this.attr.isCastingSkill && !this.attr.canShoot)
            {
                return;
            }

            // lastTime is reset to the current time after firing, not advanced by bulletrate, so
            // any frame delay past each interval is not made up.
            if (Time.time - this.lastTime >= this.bulletrate)
            {
                // One sound per volley, not per bullet.
                GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ZhaoyunMainBullet, 0);
                Transform go;
                int len = this.offsetVec.Length;
                Bullet b;
                Vector3 bulletScale;
                for (int i = 0; i < len; i++)
                {
                    this.position = this.shootPosition[0].position + this.offsetVec[i];
                    this.position.z = this.zPos;
                    go = PoolManager.Pools["Container"].Spawn(this.bullet1.transform, this.position, this.bullet1.transform.rotation);
                    // Scale is rebuilt from the prefab's localScale on every spawn. The value set
                    // therefore does not depend on what a reused pooled instance last had, and
                    // only x and y change.
                    bulletScale = this.bullet1.transform.localScale;
                    bulletScale.x *= this.scale[i];
                    bulletScale.y *= this.scale[i];
                    if (this.criticalMaxLevel)
                    {
                        bulletScale.x *= this.criticalScale;
                        bulletScale.y *= this.criticalScale;
                    }
                    go.localScale = bulletScale;
                    b = go.GetComponent<Bullet>();
                    // offsetSpeed[i] gives the flight direction. The other arguments carry attack
                    // stats from attr and the speed, which may carry the critical boost.
                    b.init(attr.atkValue, attr.coefficient3, attr.atkMin, bulletspeed, attr.attack, attr.defendbreak, offsetSpeed[i]);
                    b.playerAttr = this.attr;
                }
                // The side path runs only for levels that allocated offsetRad.
                if (this.offsetRad != null)
                {
                    len = this.offsetRad.Length;
                    for (int i = 0; i < len; i++)
                    {
                        // Upper bullet of the pair: 0.8 size, rotated by angleUp, with the
                        // direction from the first of the level's two slots.
                        this.position = this.shootPosition[1].position + this.offsetRad[i];
                        this.position.z = this.zPos;
                        go = PoolManager.Pools["Container"].Spawn(this.bullet1.transform, this.position, this.bullet1.transform.rotation);
                        bulletScale = this.bullet1.transform.localScale;
                        bulletScale.x *= 0.8f;
                        bulletScale.y *= 0.8f;
                        if (this.criticalMaxLevel)
                        {
                            bulletScale.x *= this.criticalScale;
                            bulletScale.y *= this.criticalScale;
                        }
                        go.localScale = bulletScale;
                        go.eulerAngles = this.angleUp;
                        b = go.GetComponent<Bullet>();
                        b.init(attr.atkValue, attr.coefficient3, attr.atkMin, bulletspeed, attr.attack, attr.defendbreak, offsetSpeed[offsetVec.Length + i * 2]);
                        b.playerAttr = this.attr;
                        // The lower bullet mirrors the upper one from shootPosition[2], using
                        // angleDown and the second slot.
                        this.position = this.shootPosition[2].position + this.offsetRadDown[i];
                        this.position.z = this.zPos;
                        go = PoolManager.Pools["Container"].Spawn(this.bullet1.transform, this.position, this.bullet1.transform.rotation);
                        bulletScale = this.bullet1.transform.localScale;
                        bulletScale.x *= 0.8f;
                        bulletScale.y *= 0.8f;
                        if (this.criticalMaxLevel)
                        {
                            bulletScale.x *= this.criticalScale;
                            bulletScale.y *= this.criticalScale;
                        }
                        go.localScale = bulletScale;
                        go.eulerAngles = this.angleDown;
                        b = go.GetComponent<Bullet>();
                        b.init(attr.atkValue, attr.coefficient3, attr.atkMin, bulletspeed, attr.attack, attr.defendbreak, offsetSpeed[offsetVec.Length + i * 2 + 1]);
                        b.playerAttr = this.attr;
                    }
                }
                this.lastTime = Time.time;
            }
        }
        else
        {
            // Preview firing skips the game-state, dialogue and casting checks and makes fresh
            // instances instead of using the pool.
            if (Time.time - this.lastTime >= this.bulletrate)
            {
                GameObject go;
                int len = this.offsetVec.Length;
                Bullet b;
                Vector3 bulletScale;
                for (int i = 0; i < len; i++)
                {
                    this.position = this.shootPosition[0].position + this.offsetVec[i];
                    this.position.z = this.zPos;
                    go = (GameObject)Instantiate(bullet1, this.position, this.bullet1.transform.rotation);
                    // The scale base here is the new instance's own scale, a copy of the prefab's,
                    // and no critical factor is applied.
                    bulletScale = go.transform.localScale;
                    bulletScale.x *= this.scale[i];
                    bulletScale.y *= this.scale[i];
                    go.transform.localScale = bulletScale;
                    b = go.GetComponent<Bullet>();
                    // Zero attack values and no playerAttr are set, so preview bullets carry no
                    // attack stats.
                    b.init(0, 0, 0, bulletspeed, 0, 0, offsetSpeed[i]);
                }
                if (this.offsetRad != null)
                {
                    len = this.offsetRad.Length;
                    for (int i = 0; i < len; i++)
                    {
                        this.position = this.shootPosition[1].position + this.offsetRad[i];
                        this.position.z = this.zPos;
                        go = (GameObject)Instantiate(bullet1, this.position, this.bullet1.transform.rotation);
                        bulletScale = go.transform.localScale;
                        bulletScale.x *= 0.8f;
                        bulletScale.y *= 0.8f;
                        go.transform.localScale = bulletScale;
                        go.transform.eulerAngles = this.angleUp;
                        b = go.GetComponent<Bullet>();
                        b.init(0, 0, 0, bulletspeed, 0, 0, offsetSpeed[offsetVec.Length + i * 2]);
                        this.position = this.shootPosition[2].position + this.offsetRadDown[i];
                        this.position.z = this.zPos;
                        go = (GameObject)Instantiate(bullet1, this.position, this.bullet1.transform.rotation);
                        bulletScale = go.transform.localScale;
                        bulletScale.x *= 0.8f;
                        bulletScale.y *= 0.8f;
                        go.transform.localScale = bulletScale;
                        go.transform.eulerAngles = this.angleDown;
                        b = go.GetComponent<Bullet>();
                        b.init(0, 0, 0, bulletspeed, 0, 0, offsetSpeed[offsetVec.Length + i * 2 + 1]);
                    }
                }
                this.lastTime = Time.time;
            }
        }
    }

}
