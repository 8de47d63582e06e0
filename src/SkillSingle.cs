/*
 * After the shared ready delay, spawns skill at shootPos at the prefab's depth, and at y 0 when
 * yPosZero is set, then passes this controller to its PlayerSkill.Cast. With no stock left, the
 * cast opens the purchase instead.
 */
using UnityEngine;
using System.Collections;

public class SkillSingle : SkillControl
{
	public GameObject skill;
	public Transform shootPos;

	public bool yPosZero;

	public override void Cast()
	{
		if (UserData.SkillAmount <= 0)
		{
			BuySkillAmount();
			return;
		}

		if (isPublicCD)
		{
			return;
		}
		base.Cast();
		StartCoroutine(Ready());
	}

	IEnumerator Ready()
	{
		yield return new WaitForSeconds(Globe.skillReadyTime);
		Vector3 shot = shootPos.position;
		shot.z = skill.transform.position.z;
		if (yPosZero)
		{
			shot.y = 0;
		}

		GameObject go = Instantiate(skill, shot, skill.transform.rotation) as GameObject;
		go.GetComponent<PlayerSkill>().Cast(this);
	}

}
