/*
 * Splitting projectile: after flying for breakTime seconds it spawns breakAmount copies of the
 * bullet prefab, spread evenly around a circle, and destroys itself. The first bullet starts
 * through init. Each child starts when its parent calls initBoss0, optionally with speed and
 * damage taken from the after-break skill.
 */
using UnityEngine;

public class BreakBullet : Bullet
{

    public GameObject bullet;
    public int breakCount;
    public int breakAmount;
    public float breakTime;
    public string afterSkillid;
    public float afterbreakspeed;

    private float curTime;
    private Transform myTransform;
    private GameObject go;
    private Vector3 dir;
    private float angle;
    private int times;

    void Awake()
    {
        myTransform = transform;
    }

    // Use this for initialization
    void Start()
    {
        curTime = 0;
        dir = new Vector3();
        // Angular step between children. With breakAmount 4 it is π/2, giving directions at 0°,
        // 90°, 180° and 270°.
        angle = 2 * Mathf.PI / breakAmount;
    }

    public override void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir)
    {
        base.init(pAtkValue, pCoefficient3, pAtkMin, pspeed, patk, pDB, pDir);
        // Passing 1 makes the first bullet's times 2.
        initBoss0(pAtkValue, pCoefficient3, pAtkMin, 1, pDir, pspeed, patk, 0);
    }

    public void initBoss0(float pAtkValue, float pCoefficient3, float pAtkMin, int pTimes, Vector3 pDir, float pSpeed, float pAtk, float euler)
    {
        atkValue = pAtkValue;
        coefficient3 = pCoefficient3;
        atkMin = pAtkMin;
        speed = pSpeed;
        atk = pAtk;
        // Decremented on every initialization, so a configured breakCount of 0 becomes -1 and
        // never splits, while 1 becomes 0 and splits once.
        breakCount--;
        times = pTimes;
        // Children receive the parent's times, so each generation holds one more than its parent.
        times++;

        rigidbody.velocity = pDir * speed;
        // euler is the spawn angle in radians, converted here to degrees for the Z rotation.
        myTransform.eulerAngles = new Vector3(0, 0, euler * Mathf.Rad2Deg);
    }

    // Update is called once per frame
    void Update()
    {
        if (breakCount >= 0)
        {
            curTime = curTime + Time.deltaTime;
            if (curTime >= breakTime)
            {
                for (int i = 0; i < breakAmount; i++)
                {
                    float euler1 = angle * i;
                    go = (GameObject)Instantiate(bullet, myTransform.position, bullet.transform.rotation);
                    dir.z = 0;
                    dir.x = Mathf.Cos(euler1);
                    dir.y = Mathf.Sin(euler1);
                    if (afterbreakspeed != 0)
                    {
                        // This overwrites the parent's own speed, which every child then receives.
                        speed = afterbreakspeed;
                    }
                    // With an after-break skill, children get damage values recomputed from that
                    // skill's coefficients and this bullet's atk.
                    if (afterSkillid != string.Empty)
                    {
                        SkillModel skillModel = GameConfig.dicSkill[afterSkillid];
                        float atkValue1 = Formula.CalAtkValue(atk, skillModel.Coefficient1,
                                skillModel.Coefficient2);
                        float atkMin1 = Formula.CalAtkMin(atk, skillModel.Coefficient1,
                                skillModel.Coefficient2, skillModel.Coefficient3);
                        float coefficient3_2 = skillModel.Coefficient3;

                        go.GetComponent<BreakBullet>().initBoss0(atkValue1, coefficient3_2, atkMin1, times, dir, speed, atk, euler1);
                    }
                    else
                    {
                        go.GetComponent<BreakBullet>().initBoss0(atkValue, coefficient3, atkMin, times, dir, speed, atk, euler1);
                    }

                }

                curTime = 0;
                // The parent is removed once its children exist, so each instance splits at most
                // once.
                Destroy(this.gameObject);
            }
        }
    }
}
