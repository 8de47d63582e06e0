/*
 * Fires a symmetric spread of paired bullets from one shoot point. Each pair has an upper bullet
 * from the first prefab and a lower one from the second. Higher pairs start further apart and fly
 * at steeper angles. init picks the number of pairs from the skill level and fills parallel arrays
 * of start offsets, direction vectors and sprite angles. Update walks those arrays each time
 * bulletrate has elapsed: in play bullets come from the "Container" pool with attack stats, and in
 * preview mode (show) they are instantiated with zero damage values.
 */
using UnityEngine;
using PathologicalGames;

public class ZhenjiShoot : PlayerShoot
{

    /// <summary>
    /// Only index 0 is read.
    /// </summary>
    public Transform[] shootPosition; //struct point
    private GameObject bullet1; //prefab of bullet
    /// <summary>
    /// Used for odd indices, the lower bullet of each pair; bullet1 takes the even ones.
    /// </summary>
    private GameObject bullet2; //prefab of bullet
    private float rad;
    private float lastTime; //the last time of time-date ,for calculate time between last bullet and current bullet
    /// <summary>
    /// An even index is the upper bullet of a pair and an odd index the lower; pair k starts at
    /// plus or minus 0.2·(k+1) in y.
    /// </summary>
    private Vector3[] offsetVec;
    private Vector3[] offsetSpeed;
    private float zPos;
    /// <summary>
    /// One angle in degrees per pair, looked up by bullet index / 2.
    /// </summary>
    private float[] angle;
    /// <summary>
    /// Scratch rotation reused across spawns; only its z is chosen here.
    /// </summary>
    private Vector3 tmpAngle;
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
        int amount = 0;
        // Preview uses general config entry 5 at level 10. Play takes the level from the last two
        // digits of skillID1.
        if (show)
        {
            GeneralsModel g = GameConfig.dicGeneralsConf[5];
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
        // Max critical level forces level 10 and scales rate and speed, after either source above.
        if (this.criticalMaxLevel)
        {
            amount = 10;
            this.bulletrate *= this.criticalRate;
            this.bulletspeed *= this.criticalSpeed;
        }
        this.bullet1 = (GameObject)Resources.Load("Bullet/Prefab/zhenji/zhenji");
        this.bullet2 = (GameObject)Resources.Load("Bullet/Prefab/zhenji/zhenji2");
        this.zPos = this.bullet1.transform.position.z;
        // Levels 1–3 give one pair, 4–6 two, 7–9 three and 10 four. Any other value leaves
        // offsetVec unassigned, so the level must lie in 1 to 10.
        switch (amount)
        {
            case 1:
            case 2:
            case 3:
                this.offsetVec = new Vector3[2];
                break;
            case 4:
            case 5:
            case 6:
                this.offsetVec = new Vector3[4];
                break;
            case 7:
            case 8:
            case 9:
                this.offsetVec = new Vector3[6];
                break;
            case 10:
                this.offsetVec = new Vector3[8];
                break;
        }
        this.offsetSpeed = new Vector3[offsetVec.Length];
        float offsetY = 0.2f;

        // Half the bullet count: one angle per pair.
        this.angle = new float[this.offsetVec.Length / 2];
        // The nested checks use the same thresholds as the switch, so each block fills exactly the
        // pair the arrays have room for.
        if (amount >= 1)
        {
            this.offsetVec[0] = new Vector3(0f, offsetY, 0f);
            this.offsetVec[1] = new Vector3(0f, -offsetY, 0f);
            // Pair 0 flies at ±40°, direction about (0.766, ±0.643); each later pair adds 5°, up
            // to ±55° for pair 3.
            this.angle[0] = 40f;
            this.rad = angle[0] * Mathf.Deg2Rad;
            float cos = Mathf.Cos(this.rad);
            float sin = Mathf.Sin(this.rad);
            this.offsetSpeed[0] = new Vector3(cos, sin, 0);
            this.offsetSpeed[1] = new Vector3(cos, -sin, 0);
            if (amount >= 4)
            {
                this.offsetVec[2] = new Vector3(0f, offsetY * 2f, 0f);
                this.offsetVec[3] = new Vector3(0f, -offsetY * 2f, 0f);
                this.angle[1] = 45f;
                this.rad = angle[1] * Mathf.Deg2Rad;
                cos = Mathf.Cos(this.rad);
                sin = Mathf.Sin(this.rad);
                this.offsetSpeed[2] = new Vector3(cos, sin, 0);
                this.offsetSpeed[3] = new Vector3(cos, -sin, 0);
                if (amount >= 7)
                {
                    this.offsetVec[4] = new Vector3(0f, offsetY * 3f, 0f);
                    this.offsetVec[5] = new Vector3(0f, -offsetY * 3f, 0f);
                    this.angle[2] = 50f;
                    this.rad = angle[2] * Mathf.Deg2Rad;
                    cos = Mathf.Cos(this.rad);
                    sin = Mathf.Sin(this.rad);
                    this.offsetSpeed[4] = new Vector3(cos, sin, 0);
                    this.offsetSpeed[5] = new Vector3(cos, -sin, 0);
                    if (amount >= 10)
                    {
                        this.offsetVec[6] = new Vector3(0f, offsetY * 4f, 0f);
                        this.offsetVec[7] = new Vector3(0f, -offsetY * 4f, 0f);
                        this.angle[3] = 55f;
                        this.rad = angle[3] * Mathf.Deg2Rad;
                        cos = Mathf.Cos(this.rad);
                        sin = Mathf.Sin(this.rad);
                        this.offsetSpeed[6] = new Vector3(cos, sin, 0);
                        this.offsetSpeed[7] = new Vector3(cos, -sin, 0);
                    }
                }
            }
        }
        this.tmpAngle = new Vector3();
        // The first volley waits one full bulletrate after init.
        this.lastTime = Time.time;
    }

    void Update()
    {
        if (!(ready || show))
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

            // lastTime is reset after firing rather than advanced, so frame delay past the
            // interval is not made up.
            if (Time.time - this.lastTime >= this.bulletrate)
            {
                GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ZhenjiMainBullet,0);
                Transform go;
                int len = this.offsetVec.Length;
                Bullet b;
                for (int i = 0; i < len; i++)
                {
                    this.position = this.shootPosition[0].position + this.offsetVec[i];
                    // Each bullet is pushed 0.01·i in z past the prefab's depth, so sprites in one
                    // volley sit at distinct depths.
                    this.position.z = this.zPos + i * 0.01f;
                    // i / 2 is integer division, so bullets 4 and 5 both use angle[2] = 50,
                    // positive for the upper and negated for the lower.
                    if (i % 2 == 0)
                    {
                        go = PoolManager.Pools["Container"].Spawn(bullet1.transform, this.position, this.bullet1.transform.rotation);
                        // x and y of the rotation come from the spawned instance; only z is
                        // replaced.
                        this.tmpAngle = go.eulerAngles;
                        // The sprite angle follows the flight direction, as in the preview below.
                        this.tmpAngle.z = this.angle[i / 2];
                    }
                    else
                    {
                        go = PoolManager.Pools["Container"].Spawn(bullet2.transform, this.position, this.bullet2.transform.rotation);
                        this.tmpAngle = go.eulerAngles;
                        this.tmpAngle.z = -this.angle[i / 2];
                    }
                    go.eulerAngles = this.tmpAngle;
                    // Scale is written only at max critical level, and it is taken from bullet1's
                    // prefab scale for both prefabs. Otherwise the spawned instance keeps whatever
                    // scale it has.
                    if (this.criticalMaxLevel)
                    {
                        this.criticalVec3Scale = this.bullet1.transform.localScale;
                        this.criticalVec3Scale.x *= this.criticalScale;
                        this.criticalVec3Scale.y *= this.criticalScale;
                        go.localScale = this.criticalVec3Scale;
                    }
                    b = go.GetComponent<Bullet>();
                    // offsetSpeed[i] sets the flight direction matching the sprite tilt.
                    b.init(attr.atkValue, attr.coefficient3, attr.atkMin, bulletspeed, attr.attack, attr.defendbreak, offsetSpeed[i]);
                    b.playerAttr = this.attr;
                }
                lastTime = Time.time;
            }
        }
        else
        {
            // Preview skips the game-state checks, the pool, the sound and the critical scale.
            if (Time.time - this.lastTime >= this.bulletrate)
            {
                GameObject go;
                int len = this.offsetVec.Length;
                Bullet b;
                for (int i = 0; i < len; i++)
                {
                    this.position = this.shootPosition[0].position + this.offsetVec[i];
                    this.position.z = this.zPos + i * 0.01f;
                    if (i % 2 == 0)
                    {
                        go = (GameObject)Instantiate(bullet1, this.position, this.bullet1.transform.rotation);
                        this.tmpAngle = go.transform.eulerAngles;
                        this.tmpAngle.z = this.angle[i / 2];
                    }
                    else
                    {
                        go = (GameObject)Instantiate(bullet2, this.position, this.bullet2.transform.rotation);
                        this.tmpAngle = go.transform.eulerAngles;
                        this.tmpAngle.z = -this.angle[i / 2];
                    }
                    go.transform.eulerAngles = this.tmpAngle;
                    b = go.GetComponent<Bullet>();
                    // Zero attack values and no playerAttr, so preview bullets carry no attack
                    // stats.
                    b.init(0, 0, 0, bulletspeed, 0, 0, offsetSpeed[i]);
                }
                this.lastTime = Time.time;
            }
        }
    }
}
