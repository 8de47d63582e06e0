/*
 * Creates one persistent laser object in init instead of firing timed volleys, and ties that
 * object's active state to this component. init works out the level, moves shootPosition forward
 * and picks a scale. It then instantiates the laser prefab and configures it with attr's values,
 * or zeros when show is set. Finally it attaches the laser to shootPosition and parents it under
 * myTransform. OnEnable and OnDisable mirror this component's enabled state onto that object.
 */
using UnityEngine;

public class ZhangjiaoShoot : PlayerShoot
{
    private GameObject bullet1;
    private float scale;
    private Vector3 shootVec;
    public Transform shootPosition;
    private GameObject go;
    public override void init()
    {
        if (ready)
            return;
        base.init();
        int level;
        if (show)
        {
            level = 10;
        }
        else
        {
            // Level is skillID1 modulo 100; critical below overrides it to 10.
            int maxID = int.Parse(attr.skillID1);
            level = maxID % 100;
        }

        if (criticalMaxLevel)
        {
            level = 10;
        }
        
        bullet1 = (GameObject)Resources.Load("Bullet/Prefab/zhangjiao/zhangjiao");
        float scale1 = 1.39f;
        float scale2 = 2f;
        float scale3 = 4f;
        float scale4 = 6f;
        shootVec = shootPosition.localPosition;

        // Levels 1–3, 4–6, 7–9 and 10 give scales 1.39, 2, 4 and 6 and local x 1.2, 1.4, 2.2 and
        // 3; any other level keeps the previous scale, which is 0 on a fresh component, and the
        // original x.
        switch (level)
        {
            case 1:
            case 2:
            case 3:
                scale = scale1;
                shootVec.x = 1.2f;
                break;
            case 4:
            case 5:
            case 6:
                scale = scale2;
                shootVec.x = 1.4f;
                break;
            case 7:
            case 8:
            case 9:
                scale = scale3;
                shootVec.x = 2.2f;
                break;
            case 10:
                scale = scale4;
                shootVec.x = 3;
                break;
            default:
                break;
        }
        if (criticalMaxLevel)
        {
            scale *= criticalScale;
        }
        // Writing the local position back moves the shootPosition transform itself, so anything
        // else reading it sees the new x.
        shootPosition.localPosition = shootVec;

        // The laser is created once per init; go stays null until then, so OnEnable or OnDisable
        // before init does nothing.
        go = (GameObject)GameObject.Instantiate(bullet1);
        LaserLineThroughBullet tmp = go.GetComponent<LaserLineThroughBullet>();
        if (!show)
        {
            if (criticalMaxLevel)
                tmp.init(attr.atkValue, attr.coefficient3, attr.atkMin, attr.bulletspeed * criticalSpeed, attr.attack, attr.defendbreak, Vector3.zero);
            else
                tmp.init(attr.atkValue, attr.coefficient3, attr.atkMin, attr.bulletspeed, attr.attack, attr.defendbreak, Vector3.zero);
            tmp.show = false;
        }
        else
        {
            tmp.init(0, 0, 0, 0, 0, 0, Vector3.zero);
            tmp.show = true;
        }
        tmp.Attach(shootPosition, scale);
        tmp.playerAttr = attr;
        go.transform.parent = myTransform;
    }
    void OnDisable()
    {
        if (go != null)
            go.SetActive(false);
    }
    void OnEnable()
    {
        if (go != null)
            go.SetActive(true);
    }
}
