/*
 * Fires one to four StopAndFollowBullet bullets per interval. Each leaves the shoot point in a
 * random direction within ±60° and is handed a target drawn at random from the GameController's
 * enemy list. init turns the skill level into the bullet count and sizes the target array. Update
 * calls FindDest to refresh targets right before each volley. Only the in-play path fires; the
 * preview branch of Update is empty.
 */
using UnityEngine;
using PathologicalGames;

public class ZhenjiShoot2 : PlayerShoot
{

    public Transform[] shootPosition; //struct point
    private GameObject bullet1; //prefab of bullet
    private float rad;
    private float lastTime; //the last time of time-date ,for calculate time between last bullet and current bullet
    private float angle;
    private Vector3 tmpAngle;
    private float bulletrate; //射击频率
    private float bulletspeed; //子弹移动速度
    private float cos;
    private float sin;
    /// <summary>
    /// Bullets per volley (1–4), separate from the local amount in init that holds the skill level.
    /// </summary>
    private int amount;
    /// <summary>
    /// Target per bullet by index. Update reads entries 0 to amount − 1, so an array assigned from
    /// outside must be at least that long.
    /// </summary>
    public Transform[] destTransform;
    /// <summary>
    /// Reused for every bullet. As a Vector3 struct it is passed to init by value, so later changes
    /// do not reach bullets already set up.
    /// </summary>
    private Vector3 offsetSpeed;
    /// <summary>
    /// Set only outside preview mode, which is the only mode that fires and calls FindDest.
    /// </summary>
    private GameController control;
    private float posZ;

    //初始化技能参数
    public override void init()
    {
        if (this.ready)
        {
            return;
        }
        base.init();
        int amount = 0;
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
            control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
            amount = id % 100;
            this.bulletrate = attr.bulletrate;
            this.bulletspeed = attr.bulletspeed;
        }
        if (this.criticalMaxLevel)
        {
            amount = 10;
            this.bulletrate *= this.criticalRate;
            this.bulletspeed *= this.criticalSpeed;
        }
        this.bullet1 = (GameObject)Resources.Load("Bullet/Prefab/zhenji/zhenji3");
        this.posZ = this.bullet1.transform.position.z;
        // Levels 1–3 give 1 bullet, 4–6 give 2, 7–9 give 3 and 10 gives 4. Any other level leaves
        // this.amount at 0, so nothing is fired.
        switch (amount)
        {
            case 1:
            case 2:
            case 3:
                this.amount = 1;
                break;
            case 4:
            case 5:
            case 6:
                this.amount = 2;
                break;
            case 7:
            case 8:
            case 9:
                this.amount = 3;
                break;
            case 10:
                this.amount = 4;
                break;
        }
        // An empty or missing array is sized to the bullet count; one already assigned is kept as
        // is.
        if (this.destTransform == null || this.destTransform.Length == 0)
        {
            this.destTransform = new Transform[this.amount];
        }

        this.offsetSpeed = new Vector3();

        this.lastTime = Time.time;
    }

    void FindDest()
    {
        // With no enemies the targets from the previous call are left unchanged.
        int len = control.listEnemy.Count;
        if (len == 0)
        {
            return;
        }

        // Slots are refilled from last to first. Each is cleared and given a random enemy; entries
        // that compare null are removed from control.listEnemy itself, shrinking the shared list,
        // and the draw repeats. Several slots may get the same enemy.
        for (int i = this.destTransform.Length - 1; i >= 0; i--)
        {
            this.destTransform[i] = null;
            while (this.destTransform[i] == null)
            {
                if (len == 0)
                {
                    break;
                }
                int k = Random.Range(0, len);
                this.destTransform[i] = control.listEnemy[k] == null ? null : control.listEnemy[k].transform;
                if (this.destTransform[i] == null)
                {
                    control.listEnemy.RemoveAt(k);
                    len = control.listEnemy.Count;
                }
            }
            // If the list empties, this slot stays null and the lower slots keep the targets from
            // the previous call.
            if (len == 0)
            {
                break;
            }
        }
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

            if (Time.time - this.lastTime >= this.bulletrate)
            {
                // Targets are refreshed once per volley, before any bullet is spawned.
                FindDest();
                Transform go;
                StopAndFollowBullet b;
                for (int i = 0; i < amount; i++)
                {
                    this.position = this.shootPosition[0].position;
                    this.position.z = posZ;
                    go = PoolManager.Pools["Container"].Spawn(this.bullet1.transform, this.position, this.bullet1.transform.rotation);
                    if (this.criticalMaxLevel)
                    {
                        this.criticalVec3Scale = this.bullet1.transform.localScale;
                        this.criticalVec3Scale.x *= this.criticalScale;
                        this.criticalVec3Scale.y *= this.criticalScale;
                        go.localScale = this.criticalVec3Scale;
                    }  
                    b = go.GetComponent<StopAndFollowBullet>();
                    // Random.Range with ints excludes the upper bound, so angles are whole degrees
                    // from -60 to 60.
                    angle = Random.Range(-60, 61);
                    rad = angle * Mathf.Deg2Rad;
                    cos = Mathf.Cos(this.rad);
                    sin = Mathf.Sin(this.rad);
                    offsetSpeed.x = cos;
                    offsetSpeed.y = sin;
                    b.init(attr.atkValue, attr.coefficient3, attr.atkMin, bulletspeed, attr.attack, attr.defendbreak, offsetSpeed);
                    // destTransform[i] may be null when no enemy could be found.
                    b.setParas(destTransform[i]);
                    b.playerAttr = this.attr;
                }
                this.lastTime = Time.time;
            }
        }
        else
        {
            
        }
    }

}
