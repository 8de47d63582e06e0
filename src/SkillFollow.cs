/*
 * After the shared ready delay, spawns skill at shootPos at the prefab's depth and passes this
 * controller to its PlayerSkill.Cast. The skill is parented to the player so that it moves with
 * them.
 */
using UnityEngine;
using System.Collections;

public class SkillFollow : SkillControl {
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

		GameObject go = Instantiate(skill, shot, skill.transform.rotation) as GameObject;
		go.GetComponent<PlayerSkill>().Cast(this);
		go.transform.parent = player.gameObject.transform;
	}
}
