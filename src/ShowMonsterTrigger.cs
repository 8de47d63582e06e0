/*
 * When a Bullet or BulletOneTime collider enters this trigger, spawns the enemyHurt effect near
 * the contact point and parents it here; only Bullet-tagged objects are destroyed.
 */
using UnityEngine;

public class ShowMonsterTrigger : MonoBehaviour {
    
    public GameObject enemyHurt;

    private Transform myTransform;
    void Awake()
    {
        myTransform = transform;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Bullet" || other.tag == "BulletOneTime")
        {
            Vector3 hitpoint;
            hitpoint = other.ClosestPointOnBounds(myTransform.position);
            // Shifts the spawn point 1.5 units along world x from the closest bounds point.
            hitpoint.x += 1.5f;
            GameObject effect_HitHurt = (GameObject)Instantiate(enemyHurt,//效果器挂接点
                hitpoint,
                other.gameObject.transform.rotation);//效果朝向
            effect_HitHurt.transform.parent=transform;
            if(other.tag=="Bullet")
            Destroy(other.gameObject);
        }
    }
}
