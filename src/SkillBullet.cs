/*
 * After the shared ready delay, fires copies of skill from 3 units ahead of the player every rate
 * seconds until holdTime has passed, then stops the loop sound and calls Finish. holdTime is 3 s
 * counted from the cast, so the ready delay is part of it.
 */
using UnityEngine;
using System.Collections;

public class SkillBullet : SkillControl
{

	public GameObject skill;
	public float rate;

	Vector3 vecPos;
	Transform myTransform;

	float oldTime;
	float holdTime;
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
		holdTime = 3.0f;
		oldTime = Time.time;

		myTransform = player.transform;
		vecPos.x = myTransform.position.x + 3;
		vecPos.y = myTransform.position.y;
		vecPos.z = skill.transform.position.z;

		StartCoroutine(Shoot());
	}

	IEnumerator Shoot()
	{
		yield return new WaitForSeconds(Globe.skillReadyTime);
		GameController.GetMusic().PlayLayerSound((int)LayerSoundEnum.PlayerSkill, 1);
		while (true)
		{
			vecPos.x = myTransform.position.x + 3;
			vecPos.y = myTransform.position.y;
			Instantiate(skill, vecPos, skill.transform.localRotation);
			yield return new WaitForSeconds(rate);
			// Tested after the wait, so no shot is fired once the time is up.
			if (Time.time - oldTime >= holdTime)
			{
				break;
			}
		}
		GameController.GetMusic().StopLayerSoundLoop(1);
		Finish();
	}
}
