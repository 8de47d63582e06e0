/*
 * Hurts the player on contact. While the attack flag is raised, which BossAnimTimeControl does
 * during an attack window, entering deals one hit. That hit is either percent of the player's
 * current HP or the skillID formula value reduced by the player's defense. Entering can also
 * despawn Bullet and BulletNoDestory objects. While the flag is down, staying inside deals the
 * formula damage per second instead.
 */
using UnityEngine;
using PathologicalGames;

public class BossTriggerNoHurt : MonoBehaviour {
    public bool percentHurt;
    public float percent;
    public string skillID;
    public BossAttribute attr;
    private GameController control;
    private float atkValue;
    private float atkMin;
    private float coefficient3;
    private float hurtPoint;
    /// <summary>
    /// NonSerialized keeps the flag out of the inspector and saved scene data, so it starts false.
    /// </summary>
    [System.NonSerialized]
    public bool attack;
    public bool destroyBullet;
    // Use this for initialization
	void Start () {
        control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        SkillModel model = GameConfig.dicSkill[skillID];
        atkValue = Formula.CalAtkValue(attr.attack, model.Coefficient1, model.Coefficient2);
        atkMin = Formula.CalAtkMin(attr.attack, model.Coefficient1, model.Coefficient2, model.Coefficient3);
        coefficient3 = model.Coefficient3;
	}

    private void OnTriggerEnter(Collider other)
    {
        if (attack)
        {
            if (other.tag == "Player" || other.tag == "PlayerMesh")
            {
                if (control != null && attr != null)
                {
                    if (percentHurt)
                    {
                        // Percent damage uses current HP: percent 0.2 takes 20 from 100 HP, then
                        // 16 from the remaining 80.
                        hurtPoint = control.curPlayerAttr.hp * percent;
                        control.curPlayerAttr.AddjustHP(-hurtPoint);
                    }
                    else
                    {
                        // Defense scales the formula attack, Coefficient3 is added, and atkMin is
                        // the floor.
                        hurtPoint = Mathf.Max(atkValue * control.curPlayerAttr.atkReduceByDef + coefficient3, atkMin);
                        control.curPlayerAttr.AddjustHP(-hurtPoint);
                    }
                }
            }
            if (destroyBullet)
            {
                if (other.tag == "Bullet" || other.tag == "BulletNoDestory")
                {
                    PoolManager.Pools["Container"].Despawn(other.transform);
                }
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // The attack flag splits the two kinds of damage: inside the attack window, only entering
        // hurts.
        if (!attack)
        {
            if (other.tag == "Player" || other.tag == "PlayerMesh")
            {
                if (control != null && attr != null)
                {
                    hurtPoint = Mathf.Max(atkValue * control.curPlayerAttr.atkReduceByDef + coefficient3, atkMin);
                    control.curPlayerAttr.AddjustHP(-hurtPoint * Time.fixedDeltaTime);
                }
            }
        }
    }
}
