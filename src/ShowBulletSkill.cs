/*
 * Every rate seconds, for as long as this object runs, spawns a copy of skill at the fixed start
 * point and gives it an x velocity of speed.
 */
using UnityEngine;
using System.Collections;

public class ShowBulletSkill : MonoBehaviour {
	public GameObject skill;
	public Vector3 start;

	public float rate;
	public float speed;

	GameObject go;

	void Start()
	{
		StartCoroutine(Shoot());
	}

	IEnumerator Shoot()
	{
		while (true)
		{
			go = Instantiate(skill, start, skill.transform.localRotation) as GameObject;
			go.rigidbody.velocity = new Vector3(speed, 0, 0);
			
			yield return new WaitForSeconds(rate);
		}
	}
}
