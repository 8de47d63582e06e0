/*
 * A lingering hazard bullet that damages the player on every physics step while they overlap, and
 * that player bullets can wear down. It ends after destroyTime seconds, after times hits, or, when
 * hpPercent is positive, once hits drain an hp taken from the boss's max HP. With needAlphaTween
 * it fades in when spawned and fades out before Dispose, which destroys it or only deactivates it
 * depending on noDestroy.
 */
using UnityEngine;
using System.Collections;

public class StayBullet : Bullet {
	public float hpPercent;
	public BossAttribute bossAttr;
	public float hp;
	public int times;
	public bool noDestroy;
	public float destroyTime;
	public GameObject enemyHurt;
	public bool needAlphaTween;

	GameController control;
	float hurtPoint;
	bool isDead;
	Color tmpColor;
	float deltaAlpha;
	/// <summary>
	/// Fade phase: 1 is fading in, 0 is steady, -1 is fading out toward Dispose.
	/// </summary>
	int alphaState;

	void Awake(){
		if (needAlphaTween) {
			deltaAlpha = 1f;
			tmpColor = renderer.material.color;
			tmpColor.a = 0;
			alphaState = 1;
			renderer.material.color = tmpColor;
		}
	}

	public override void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir) {
		base.init(pAtkValue, pCoefficient3, pAtkMin, pspeed, patk, pDB, pDir);
		control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		isDead = false;
		// Zero means unset and gives a 6 second lifetime.
		if(destroyTime == 0)
			destroyTime = 6;
		if(gameObject.activeSelf)
			StartCoroutine(WaitToDispose());

		if (bossAttr != null && bossAttr.bossImage == "lvbu" && GameController.ready)
						GameController.GetMusic().PlayLayerSound (SoundLayerIndexEnum.BossLvbuSkill, 2);
		
	}

	public override void reset(){
		if(hpPercent > 0)
			hp = bossAttr.maxHP * hpPercent;
		isDead = false;
		StartCoroutine (WaitToDispose ());
		if (needAlphaTween) {
			tmpColor = renderer.material.color;
			tmpColor.a = 0;
			alphaState = 1;
			renderer.material.color = tmpColor;
		}
	}

	void Update(){
		if(GameController.state == 0){return;}
		if (!needAlphaTween)
						return;
		if (alphaState == 1) {
			// deltaAlpha is 1, set in Awake, so each fade takes about one second.
			tmpColor.a += deltaAlpha * Time.deltaTime;
			if(tmpColor.a >= 1){
				tmpColor.a = 1;
				alphaState = 0;
			}
			renderer.material.color = tmpColor;
		} else if (alphaState == -1) {
			tmpColor.a -= deltaAlpha * Time.deltaTime;
			if(tmpColor.a <= 0){
				tmpColor.a = 0;
				alphaState = 0;
				Dispose();
			}
			renderer.material.color = tmpColor;
		}
	}

	IEnumerator WaitToDispose(){
		yield return new WaitForSeconds (destroyTime);
		isDead = true;
		if (needAlphaTween) {
			alphaState = -1;
				} else {
			Dispose ();
				}
	}

	void Dispose(){
		if(!noDestroy)
			Destroy(gameObject);
		else
			gameObject.SetActive(false);
	}

	void OnTriggerEnter(Collider other){
		if(isDead){return;}
		// A times of -1 makes it immune to hits.
		if(times == -1){return;}
		if (other.tag == "Bullet") {
			Hurt(other.transform.position, other);
			// Normal bullets go back to the pool, and one-time bullets are not despawned here.
			PathologicalGames.PoolManager.Pools ["Container"].Despawn (other.transform);
				} else if (other.tag == "BulletOneTime" || other.tag == "BulletScaleOneTime") {
			Hurt (other.transform.position, other);
				}
	}

	void Hurt(Vector3 pos, Collider other){
		Vector3 tmpPos = pos;
		tmpPos.x += 1.5f;
		tmpPos.z = enemyHurt.transform.position.z;
		PathologicalGames.PoolManager.Pools["Container"].Spawn(enemyHurt.transform, tmpPos, enemyHurt.transform.rotation);
		if (hpPercent > 0) {
			Bullet b = other.GetComponent<Bullet>();
			// Damage uses the hitting bullet's stats with atkMin as a floor: atkValue 100,
			// atkReduceByDef 0.5 and coefficient3 10 give 60, which becomes 80 if atkMin is 80.
			float buffAtk = Mathf.Max(b.atkValue * bossAttr.atkReduceByDef + b.coefficient3, b.atkMin);
			hp -= buffAtk;
			if (hp <= 0) {
				isDead = true;
						if (needAlphaTween) {
								alphaState = -1;
						} else {
								Dispose();
						}
			}
				} else {
			times--;
			if(times <= 0){
				isDead = true;
						if (needAlphaTween) {
								alphaState = -1;
						} else {
								Dispose();
						}
			}
				}
	}

	void OnTriggerStay(Collider other){
		if(isDead){return;}
		if (other.tag == "Player" || other.tag == "PlayerMesh") {
			if(control != null){
				// hurtPoint is damage per second, scaled by the fixed timestep because
				// OnTriggerStay runs once per physics step.
				hurtPoint = Mathf.Max(atkValue * control.curPlayerAttr.atkReduceByDef + coefficient3, atkMin);
				control.curPlayerAttr.AddjustHP(-hurtPoint * Time.fixedDeltaTime);
			}
		} else if (other.tag == "BulletNoDestory") {
			if(times == -1){return;}
			Hurt(other.transform.position, other);
		}
	}
}
