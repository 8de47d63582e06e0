/*
 * Fires a fan of lanes one bullet at a time, drawing the lane at random without repeats until
 * every lane has fired, then starting a new round. init turns the skill level into a lane count,
 * start offsets and a total spread angle. It also divides bulletrate by the lane count, so a full
 * round takes the configured interval, and precomputes one direction per lane from the top of the
 * spread to the bottom. Update spawns a pooled bullet with attack stats in play, or an instance
 * with zero damage values in preview mode (show).
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

public class ZhenjiShoot3 : PlayerShoot
{

    public Transform[] shootPosition; //struct point
    private GameObject bullet1; //prefab of bullet
    private float lastTime; //the last time of time-date ,for calculate time between last bullet and current bullet
    /// <summary>
    /// Lane start offsets in y, top lane first, spaced 2·yOffset = 0.4 apart and centred on
    /// shootPosition[0].
    /// </summary>
    private Vector3[] offsetVec;
    /// <summary>
    /// Unit direction per lane, same index as offsetVec.
    /// </summary>
    private Vector3[] offsetSpeed;
    private float yOffset;
    private float zPos;
    private float bulletrate; //射击频率
    private float bulletspeed; //子弹移动速度
    /// <summary>
    /// Radian step between neighbouring lane directions.
    /// </summary>
    private float offsetRad;
    private Vector3[] angles;
    private float angle;
    private float rad;
    private int index;
    /// <summary>
    /// Lanes not yet fired in the current round.
    /// </summary>
    private List<int> listBulletIndex;
    /// <summary>
    /// Lane count, kept so Update can refill the list.
    /// </summary>
    int len;

    //初始化技能参数
    public override void init()
    {
        if (this.ready)
        {
            return;
        }
        base.init();
        this.yOffset = 0.2f;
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

        this.bullet1 = (GameObject)Resources.Load("Bullet/Prefab/zhenji/zhenji4");
        this.zPos = this.bullet1.transform.position.z;
        // The level picks lane count and total spread: 1 gives 2 lanes over 3°, 2–3 give 3 over
        // 5°, 4–6 give 4 over 7°, 7–9 give 5 over 9°, and 10 gives 6 over 11°. Other levels leave
        // offsetVec unassigned, so the level must lie in 1 to 10.
        switch (amount)
        {
            case 1:
                this.offsetVec = new Vector3[2];
                this.offsetVec[0].y = this.yOffset;
                this.offsetVec[1].y = -this.yOffset;
                this.angle = 3f;
                break;
            case 2:
            case 3:
                this.offsetVec = new Vector3[3];
                this.offsetVec[0].y = this.yOffset * 2f;
                this.offsetVec[1].y = 0f;
                this.offsetVec[2].y = -this.yOffset * 2f;
                this.angle = 5f;
                break;
            case 4:
            case 5:
            case 6:
                this.offsetVec = new Vector3[4];
                this.offsetVec[0].y = this.yOffset * 3f;
                this.offsetVec[1].y = this.yOffset;
                this.offsetVec[2].y = -this.yOffset;
                this.offsetVec[3].y = -this.yOffset * 3f;
                this.angle = 7f;
                break;
            case 7:
            case 8:
            case 9:
                this.offsetVec = new Vector3[5];
                this.offsetVec[0].y = this.yOffset * 4f;
                this.offsetVec[1].y = this.yOffset * 2f;
                this.offsetVec[2].y = 0f;
                this.offsetVec[3].y = -this.yOffset * 2f;
                this.offsetVec[4].y = -this.yOffset * 4f;
                this.angle = 9f;
                break;
            case 10:
                this.offsetVec = new Vector3[6];
                this.offsetVec[0].y = this.yOffset * 5f;
                this.offsetVec[1].y = this.yOffset * 3f;
                this.offsetVec[2].y = this.yOffset;
                this.offsetVec[3].y = -this.yOffset;
                this.offsetVec[4].y = -this.yOffset * 3f;
                this.offsetVec[5].y = -this.yOffset * 5f;
                this.angle = 11f;
                break;
        }

        len = this.offsetVec.Length;
        // One bullet goes out per shot, so the per-shot interval is the round interval divided by
        // the lanes, e.g. 0.6 over 6 lanes gives 0.1.
        this.bulletrate /= len;
        listBulletIndex = new List<int>();
        for (int i = 0; i < len; i++)
        {
            listBulletIndex.Add(i);
        }

        this.offsetSpeed = new Vector3[len];
        // 0.017453292 converts degrees to radians. Every case has at least two lanes, so the
        // divisions by lanes − 1 below are never by zero.
        this.rad = 0.017453292f * this.angle;
        float tmpAngle = this.angle / (this.offsetVec.Length - 1);
        this.offsetRad = this.rad / (this.offsetVec.Length - 1);
        // Directions start at plus half the spread and step down. For example, 6 lanes over 11°
        // give 5.5°, 3.3°, 1.1°, -1.1°, -3.3° and -5.5°, so the top lane tilts most upward.
        this.angle *= 0.5f;
        this.rad *= 0.5f;
        this.angles = new Vector3[len];
        for (int i = 0; i < len; i++)
        {
            this.offsetSpeed[i].x = (Mathf.Cos(this.rad));
            this.offsetSpeed[i].y = (Mathf.Sin(this.rad));
            this.rad -= this.offsetRad;
            angles[i] = new Vector3(0, 0, angle);
            angle -= tmpAngle;
        }

        this.lastTime = Time.time;
        // Each round starts with all lanes in listBulletIndex.
        this.index = 0;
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
                GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.ZhenjiMainBullet,0);
                Transform go;
                Bullet b;
                // Draw a random lane from those left and remove it, so each lane fires once per
                // round in a random order.
                int tmpIndex = Random.Range(0, listBulletIndex.Count);
                this.index = listBulletIndex[tmpIndex];
                listBulletIndex.RemoveAt(tmpIndex);
                this.position = this.shootPosition[0].position + this.offsetVec[this.index];
                // Depth grows 0.01 per lane index, so lanes sit at distinct depths.
                this.position.z = this.zPos + this.index * 0.01f;
                go = PoolManager.Pools["Container"].Spawn(bullet1.transform, this.position, this.bullet1.transform.rotation);
                // Only at max critical level is scale written, from the prefab scale times the
                // critical factor.
                if (this.criticalMaxLevel)
                {
                    this.criticalVec3Scale = this.bullet1.transform.localScale;
                    this.criticalVec3Scale.x *= this.criticalScale;
                    this.criticalVec3Scale.y *= this.criticalScale;
                    go.localScale = this.criticalVec3Scale;
                }
                b = go.GetComponent<Bullet>();
                b.init(attr.atkValue, attr.coefficient3, attr.atkMin, bulletspeed, attr.attack, attr.defendbreak, offsetSpeed[index]);
                b.playerAttr = this.attr;
                // Refill as soon as the last lane is drawn, so the next shot starts a new round.
                if (listBulletIndex.Count == 0)
                {
                    for (int i = 0; i < len; i++)
                    {
                        listBulletIndex.Add(i);
                    }
                }
                this.lastTime = Time.time;
            }
        }
        else
        {
            // Preview uses the same lane draw without the game-state checks, pool, sound or
            // critical scale.
            if (Time.time - this.lastTime >= this.bulletrate)
            {
                GameObject go;
                Bullet b;
                int tmpIndex = Random.Range(0, listBulletIndex.Count);
                this.index = listBulletIndex[tmpIndex];
                listBulletIndex.RemoveAt(tmpIndex);
                this.position = this.shootPosition[0].position + this.offsetVec[this.index];
                this.position.z = this.zPos + this.index * 0.01f;
                go = (GameObject)Instantiate(bullet1, this.position, this.bullet1.transform.rotation);
                b = go.GetComponent<Bullet>();
                // Zero attack values and no playerAttr, so preview bullets carry no attack stats.
                b.init(0, 0, 0, bulletspeed, 0, 0, offsetSpeed[index]);
                if (listBulletIndex.Count == 0)
                {
                    for (int i = 0; i < len; i++)
                    {
                        listBulletIndex.Add(i);
                    }
                }
                this.lastTime = Time.time;
            }
        }
    }

}
