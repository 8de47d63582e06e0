/*
 * Cleans up objects when they leave this trigger volume, chosen by tag. Players, enemies, bosses
 * and NoDestroy objects are left alone. Bullets and buff items go back to the "Container" pool if
 * it exists and are destroyed otherwise. Any other tag is destroyed.
 */
using UnityEngine;
using PathologicalGames;

public class OutofScreen : MonoBehaviour
{	
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player"
                || other.tag == "PlayerMesh"
                || other.tag == "PlayerLaser"
                || other.tag == "Boss"
                || other.tag == "NoDestroy"
                || other.tag == "Enemy")
        {
            return;
        }
        else if (other.tag == "Bullet"
                || other.tag == "BulletNoDestory"
                || other.tag == "BuffItem"
                || other.tag == "BulletOneTime"
                || other.tag == "BulletScaleOneTime")
        {
			if(PoolManager.Pools.ContainsKey("Container")){
				if (!PoolManager.Pools["Container"].Despawn(other.transform))
	            {
	            }
			}else{
				Destroy(other.gameObject);
			}
        }
        else
        {
			Destroy(other.gameObject);
        }
    }
}
