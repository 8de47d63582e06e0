/*
 * After the shared ready delay, spawns skill at its prefab position and passes this controller to
 * PlayerSkill.Cast. With no stock left, the cast opens the purchase instead.
 */
using UnityEngine;
using System.Collections;

public class SkillOnce : SkillControl {
	public GameObject skill;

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
		GameObject go = Instantiate(skill) as GameObject;
		go.GetComponent<PlayerSkill>().Cast(this);
	}
}
