/*
 * Handles an enemy's hits while it is inside the play area. CheckPos polls every 0.1 seconds until
 * the enemy is on screen, then adds its MonsterAttr to the controller's listEnemy, and OnDestroy
 * removes it. A bullet costs the enemy HP when it enters the trigger, contact with the player or a
 * BulletNoDestory object costs HP every physics step, and a pooled hurt effect marks each hit the
 * enemy survives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class EnemyTrigger : MonoBehaviour 
{
    public GameObject bome;

    public GameObject enemyHurt;

    private MonsterAttr attr;

    private GameController control;

    Transform myTransform;

    private void Start()
    {
        myTransform = transform;
        attr = GetComponent<MonsterAttr>();
        control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
    }

    void OnEnable()
    {
        // Restarted on every enable, so a reused enemy is registered again.
        StopAllCoroutines();
        StartCoroutine(CheckPos());
    }


    IEnumerator CheckPos()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (myTransform.position.x < 8f && myTransform.position.x > -7f &&
                    myTransform.position.y > -4.5f && myTransform.position.y < 4.5f)
            {
                // The IndexOf check keeps a re-enabled enemy from being listed twice.
                if (control.listEnemy.IndexOf(attr) == -1)
                {
                    control.listEnemy.Add(attr);
                }
                break;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Start may not have run yet when a trigger fires.
        if (myTransform == null)
        {
            return;
        }
        if (myTransform.position.x >= 8f || myTransform.position.x <= -7f ||
                myTransform.position.y <= -4.5f || myTransform.position.y >= 4.5f)
        {
            return;
        }

        if (other.tag == "Bullet" || other.tag == "BulletOneTime" ||
                other.tag == "BulletScaleOneTime")
        {
            Bullet bullet = other.GetComponent<Bullet>();
            
            // Damage is attack times the enemy's reduction plus a flat term, with atkMin as the
            // floor: 100 × 0.8 + 5 = 85, or atkMin if that is larger.
            float hurt = Mathf.Max(bullet.atkValue * attr.atkReduceByDef + bullet.coefficient3, bullet.atkMin);
            attr.AddjustHP(-hurt, bullet.playerAttr, false);

            if (attr.hp > 0)
            {
                Vector3 vec = new Vector3();
                // The hurt effect sits 0.5 to the right of a normal bullet, or at the point of a
                // scaled bullet's bounds nearest the enemy.
                if (other.tag == "Bullet" || other.tag == "BulletOneTime")
                {
                    vec = other.transform.position;
                    vec.x += 0.5f;
                    vec.z = other.transform.position.z;
                }
                else if (other.tag == "BulletScaleOneTime")
                {
                    vec = other.ClosestPointOnBounds(myTransform.position); 
                }

                PoolManager.Pools["Container"].Spawn(enemyHurt.transform, vec, other.gameObject.transform.rotation);
            }

            // Only plain Bullet objects are despawned here; the one-time tags are not.
            if (other.tag == "Bullet")                //子弹打中销毁
            {
                PoolManager.Pools["Container"].Despawn(other.transform);
            }
        }

    }

    void OnTriggerStay(Collider other)
    {
        if (myTransform.position.x >= 8f || myTransform.position.x <= -7f ||
                myTransform.position.y <= -4.5f || myTransform.position.y >= 4.5f)
        {
            return;
        }
        if (other.tag == "Player" || other.tag == "PlayerMesh")                //玩家和怪物碰撞也会扣血
        {
            // OnTriggerStay runs every physics step, so both sides take per-second damage times
            // fixedDeltaTime: 50 per second at 0.02 is 1 per step.
            float hurt = Mathf.Max(attr.atkValue * control.curPlayerAttr.atkReduceByDef + attr.coefficient3,
                                attr.atkMin);

            control.curPlayerAttr.AddjustHP(-hurt * Time.fixedDeltaTime);

            float hurtToMonster = Mathf.Max(control.curPlayerAttr.atkValue * attr.atkReduceByDef + control.curPlayerAttr.coefficient3,
                                                        control.curPlayerAttr.atkMin);
            attr.AddjustHP(-hurtToMonster * Time.fixedDeltaTime, control.curPlayerAttr, true);

        }
        else if (other.tag == "BulletNoDestory")
        {
            Bullet bullet = other.GetComponent<Bullet>();
            
            float hurt = Mathf.Max(bullet.atkValue * attr.atkReduceByDef + bullet.coefficient3, bullet.atkMin);
            attr.AddjustHP(-hurt * Time.fixedDeltaTime, bullet.playerAttr, false);

            if (attr.hp > 0)
            {
                // The effect is placed at the beam's nearest bounds point, shifted 0.5 right, at
                // the beam's own height and depth.
                Vector3 vec = other.ClosestPointOnBounds(myTransform.position);
                vec.x += 0.5f;
                vec.y = other.transform.position.y;
                vec.z = other.transform.position.z;

                PoolManager.Pools["Container"].Spawn(enemyHurt.transform, vec, other.gameObject.transform.rotation);
            }
        }

    }

    void OnDestroy()
    {
        control.listEnemy.Remove(attr);
    }

}
