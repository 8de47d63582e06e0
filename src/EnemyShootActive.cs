/*
 * Spawns one laser from the Container pool at start, gives it the enemy's attack values, anchors
 * it to shootPosition and parents it under this enemy.
 */
using UnityEngine;
using PathologicalGames;

/// <summary>
/// 持续的激光束
/// </summary>
public class EnemyShootActive : MonoBehaviour {

    public GameObject bullet;

    public MonsterAttr attr;

    public Transform shootPosition;

    /// <summary>
    /// 存储子对象 方便销毁
    /// </summary>
    private Transform obj;

    void Start()
    {
        obj = PoolManager.Pools["Container"].Spawn(bullet.transform);
        LaserLineRender line = obj.GetComponent<LaserLineRender>();
        line.init(attr.atkValue,attr.coefficient3, attr.atkMin,
                    attr.bulletspeed, attr.attack, 0f, Vector3.zero);
        line.Attach(shootPosition);
        // Parenting keeps the laser moving with the enemy.
        obj.transform.parent = transform;
    }
}
