/*
 * Fires an enemy's bullets from each shoot point while it is on screen and the game is not paused.
 * With duration 0, Update fires all points together every bulletrate seconds; with a positive
 * duration, shootDuration fires them one after another, duration apart. Each point fires a
 * ShotAmountWait burst of amount bullets, aimed along the point's current forward, or along its
 * dirs entry when scatter or fixedAngle is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyShoot : MonoBehaviour {
    public GameObject bullet;

    public MonsterAttr attr;

    public Transform[] shootPosition;

    public float bulletrate;

    private float curTime;

    private Transform myTransform;

    public int amount = 1;

    public float amountDuration = 0.05f;

    public bool fixedAngle = false;     //固定角度

    public bool scatter = false;        //是否是扇形的

    public bool reCalScatter = false;       //是否会重新计算扇形射击点

    public float reoffsetAngle = 0f;

    public float startAngle = 0f;       //扇形射击起始角度

    public float endAngle = 0f;

    private float startRad;

    private float endRad;

    private List<Vector3> dirs;

    /// <summary>
    /// 间隔时间连发
    /// </summary>
    public float duration;

	// Use this for initialization
	void Start () {
        // The inspector value is replaced by attr's; starting curTime at bulletrate makes Update
        // fire on the first on-screen frame.
        bulletrate = attr.bulletrate;
        curTime = bulletrate;
        myTransform = transform;

        dirs = new List<Vector3>();
        
        // scatter wins over fixedAngle; either way dirs gets one entry per shoot point, read by
        // index in ShotAmountWait.
        if (scatter)
        {
            CalScatter(0f);
        }
        else if (fixedAngle)
        {
            int length = shootPosition.Length;
            for (int i = 0; i < length; i++)
            {
                // Forward vectors are copied once here, so later rotation of the points does not
                // change fixedAngle shots.
                Vector3 v = shootPosition[i].forward;
                dirs.Add(v);
            }
        }

        if (duration > 0)
        {
            // OnEnable runs before Start and has already started a loop; stopping first keeps a
            // single one.
            StopAllCoroutines();
            StartCoroutine(shootDuration());
        }
	}

    /// <summary>
    /// 计算扇形每次射击的方向
    /// </summary>
    private void CalScatter(float offsetAngle)
    {
        dirs.Clear();
        startRad = Mathf.PI / 180 * (startAngle + offsetAngle);
        endRad = Mathf.PI / 180 * (endAngle + offsetAngle);
        float rad = 0f;
        int length = shootPosition.Length;
        for (int i = 0; i < length; i++)
        {
            Vector3 v = new Vector3();
            // Angles spread evenly from start up to, but not including, end: start 0, end 90 and
            // three points give 0°, 30° and 60°, as unit vectors in the XY plane.
            rad = (endRad - startRad) * i / length + startRad;
            v.x = Mathf.Cos(rad);
            v.y = Mathf.Sin(rad);
            dirs.Add(v);
        }
    }

    void OnEnable()
    {
        StopAllCoroutines();
        if (duration > 0)
        {
            StartCoroutine(shootDuration());
        }
    }

    /// <summary>
    /// 间隔时间连发
    /// </summary>
    /// <returns></returns>
    IEnumerator shootDuration()
    {
        // The first check comes 0.5 seconds in; after a volley the wait becomes bulletrate, and a
        // skipped check (paused or off screen) waits the same again.
        float waitTime = 0.5f;      //出屏幕 0.5秒后再开始射击
        while (true)
        {
            yield return new WaitForSeconds(waitTime);
            if (GameController.state == 0)
            {
                continue;
            }

            if (myTransform.position.x >= 8.5f || myTransform.position.x <= -7f ||
                        myTransform.position.y <= -4.5f || myTransform.position.y >= 4.5f)
            {
                continue;
            }

            waitTime = bulletrate;

            int index = 0;

            if (scatter && reCalScatter)
            {
                // The fan turns with time: reoffsetAngle 10 at Time.time 3 offsets every direction
                // by 30°.
                CalScatter(reoffsetAngle * Time.time);
            }

            foreach (Transform postion in shootPosition)
            {
                StartCoroutine(ShotAmountWait(postion, index));
                index++;
                // A full cycle therefore lasts bulletrate plus one duration per shoot point.
                yield return new WaitForSeconds(duration);      //尾炮间隔
            }
        }
    }

	// Update is called once per frame
	void Update () {
        if (duration == 0)
        {
            if (GameController.state == 0)
            {
                return;
            }

            if (myTransform.position.x >= 8.5f || myTransform.position.x <= -7f ||
                            myTransform.position.y <= -4.5f || myTransform.position.y >= 4.5f)
            {
                return;
            }

            // The timer does not run while paused or off screen.
            curTime += Time.deltaTime;

            if (curTime >= bulletrate)
            {
                int index = 0;

                if (scatter && reCalScatter)
                {
                    CalScatter(reoffsetAngle * Time.time);
                }

                foreach (Transform postion in shootPosition)
                {
                    StartCoroutine(ShotAmountWait(postion, index));
                    index++;
                }
                curTime = 0f;
            }
        }
	}

    IEnumerator ShotAmountWait(Transform t, int index)
    {
        int i = 0;
        while (i < amount)
        {
            // Each bullet takes the point's position at that moment, so a burst follows the moving
            // enemy, but keeps the prefab's own Z.
            Vector3 position = t.position;
            position.z = bullet.transform.position.z;

            GameObject obj = (GameObject)Instantiate(bullet, position, bullet.transform.rotation);
            if (!scatter && !fixedAngle)
            {
                obj.GetComponent<Bullet>().init(attr.atkValue, attr.coefficient3, attr.atkMin,
                    attr.bulletspeed, attr.attack, 0f, t.forward);
            }
            else
            {
                obj.GetComponent<Bullet>().init(attr.atkValue, attr.coefficient3, attr.atkMin,
                    attr.bulletspeed, attr.attack, 0f, dirs[index]);
            }
            //这里是攻防以及系数的相关参数
            yield return new WaitForSeconds(amountDuration);
            i++;
        }
    }
	

}
