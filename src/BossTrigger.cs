/*
 * Applies contact damage between the boss and overlapping colliders. On entry, objects tagged
 * Bullet, BulletOneTime or BulletScaleOneTime deal one hit based on the bullet's attack values and
 * the boss's defend-break state. While the boss still has HP, a hurt effect spawns, and plain
 * Bullet objects go back to the Container pool. While overlapping, BulletNoDestory objects deal
 * the same damage per second, and the player or its mesh loses the boss attack per second.
 */
using UnityEngine;
using PathologicalGames;

public class BossTrigger : MonoBehaviour {
    public GameObject enemyHurt;
    public BossAttribute attr;
    private GameController control;
    private Transform myTransform;

	// Use this for initialization
	void Start () {
        // attr comes from the inspector or from this object; with neither, bullet hits are
        // ignored.
        if (attr == null)
        {
            attr = GetComponent<BossAttribute>();
        }
        control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        myTransform = transform;
	}

    private void OnTriggerEnter(Collider other)
    {
        if (attr == null)
        {
            return;
        }
        if (other.tag == "Bullet" || other.tag == "BulletOneTime" || other.tag == "BulletScaleOneTime")
        {
            Bullet bullet = other.GetComponent<Bullet>();
            float hurt = 0f;
            if (attr.defendBreak)
            {
                // A defend-broken boss takes bonus damage effectDB and skips atkReduceByDef. For
                // example, atkValue 100, effectDB 0.5, coefficient3 10 and atkMin 20 give max(160,
                // 20) = 160. atkMin sets a floor in both branches.
                hurt = Mathf.Max(bullet.atkValue * (1f + attr.effectDB) + bullet.coefficient3, bullet.atkMin);
            }
            else
            {
                hurt = Mathf.Max(bullet.atkValue * attr.atkReduceByDef + bullet.coefficient3, bullet.atkMin);
            }
            attr.AddjustHP(-hurt, bullet.defendbreak, bullet.playerAttr, false);
            // The hurt effect is skipped once the hit has brought HP to zero.
            if (attr.hp > 0)
            {
                Vector3 hurtPosition = new Vector3();
                if (other.tag == "Bullet" || other.tag == "BulletOneTime")
                {
                    hurtPosition = other.transform.position;
                    // For small bullets the effect sits 0.5 to the right of the bullet; scaled
                    // bullets use the point on their bounds nearest the boss.
                    hurtPosition.x += 0.5f;
                    hurtPosition.z = other.transform.position.z;
                }
                else if (other.tag == "BulletScaleOneTime")
                {
                    hurtPosition = other.ClosestPointOnBounds(myTransform.position);
                }
                PoolManager.Pools["Container"].Spawn(enemyHurt.transform, hurtPosition, other.gameObject.transform.rotation);
            }
            
            if (other.tag == "Bullet")
            {
                // Of the three tags, only Bullet is despawned here.
                PoolManager.Pools["Container"].Despawn(other.transform);
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player" || other.tag=="PlayerMesh")
        {
            if (control != null && attr != null)
            {
                // OnTriggerStay runs once per physics step, so scaling by fixedDeltaTime turns
                // attack into a per-second rate.
                control.curPlayerAttr.AddjustHP(-attr.attack * Time.fixedDeltaTime);
            }
        }
        else if (other.tag == "BulletNoDestory")
        {
            if (attr == null)
            {
                return;
            }
            Bullet bullet = other.GetComponent<Bullet>();
            float hurt = 0f;
            if (attr.defendBreak)
            {
                hurt = Mathf.Max(bullet.atkValue * (1f + attr.effectDB) + bullet.coefficient3, bullet.atkMin);
            }
            else
            {
                hurt = Mathf.Max(bullet.atkValue * attr.atkReduceByDef + bullet.coefficient3, bullet.atkMin);
            }
            attr.AddjustHP(-hurt * Time.fixedDeltaTime, bullet.defendbreak, bullet.playerAttr, false);
            if (attr.hp > 0)
            {
                // x comes from the nearest bound point plus 0.5, while y and z come from the
                // bullet.
                Vector3 hurtPosition = other.ClosestPointOnBounds(myTransform.position);
                hurtPosition.x += 0.5f;
                hurtPosition.y = other.transform.position.y;
                hurtPosition.z = other.transform.position.z;
                PoolManager.Pools["Container"].Spawn(enemyHurt.transform, hurtPosition, other.gameObject.transform.rotation);
            }
        }
    }
}
