/*
 * Takes a fraction of the player's current HP each time it touches them, for up to times hits.
 * That count is reset to the prefab value whenever the bullet is re-enabled. Optionally it grows
 * to 4x scale over animTime and then destroys itself.
 */
using UnityEngine;

public class TimesBullet : Bullet {
	public int times;
	public float animTime;
	public float hpPercent;
	public bool scaleToDestory;

	GameController control;
	float hurtPoint;
	bool isDead;
	int origianlTimes;

	void Awake(){
		origianlTimes = times;
	}

	public override void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir) {
		base.init(pAtkValue, pCoefficient3, pAtkMin, pspeed, patk, pDB, pDir);
		control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		isDead = false;
		if(hpPercent == 0)
			hpPercent = 0.5f;
		if(scaleToDestory)
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(4,4,1),"time",animTime,"easeType",iTween.EaseType.easeInQuart,
			                                      "oncomplete","Dispose"));
	}

	void OnEnable(){
		times = origianlTimes;
	}

	void Dispose(){
		Destroy(gameObject);
	}

	void OnTriggerStay(Collider other){
		if(isDead){return;}
		if(times == 0){return;}
		if (other.tag == "Player" || other.tag == "PlayerMesh") {
			if(control != null){
				// Damage depends on remaining HP: 200 HP at the default 0.5 loses 100.
				hurtPoint = control.curPlayerAttr.hp * hpPercent;
				control.curPlayerAttr.AddjustHP( - hurtPoint);
				times--;
			}
		}
	}
}
