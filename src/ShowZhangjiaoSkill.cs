/*
 * Loops bigZhangjiao through stages 0, 4, 1, 2 and 3: it moves along x until x reaches -0.8 and
 * triggers attack2, waits 1.2 s, shows this object's sprite for lastTime seconds, moves back and
 * snaps to -5.5, then pauses 1 s. state holds the current stage and oldTime the moment it began.
 * Start hides the sprite so that only stage 1 shows it.
 */
using UnityEngine;

public class ShowZhangjiaoSkill : MonoBehaviour {

	public Transform bigZhangjiao;
	public Animator anim;
	public float moveSpeed;
	
	SpriteRenderer myRenderer;
	SpriteAnimation mySprite;
	int state;

	float lastTime;
	float oldTime;

	void Start () 
	{
		lastTime = 2.0f;
		myRenderer = GetComponent<SpriteRenderer>();
		mySprite = GetComponent<SpriteAnimation>();
		myRenderer.enabled = false;
		mySprite.enabled = false;
	}

	void Update()
	{
		if (state == 0)
		{
			bigZhangjiao.Translate(moveSpeed * Time.deltaTime, 0, 0);
			
			if (bigZhangjiao.localPosition.x >= -0.8f)
			{
				state = 4;
				oldTime = Time.time;
				// Stage 4 clears this on the next frame, so attack2 acts as a one-frame pulse.
				anim.SetBool("attack2", true);
			}
		}
		else if (state == 4)
		{
			if (anim.GetBool("attack2"))
			{
				anim.SetBool("attack2", false);
			}
			if (Time.time - oldTime >= 1.2f)
			{
				state = 1;
				oldTime = Time.time;
				myRenderer.enabled = true;
				mySprite.enabled = true;
			}
		}
		else if (state == 1)
		{
			if (Time.time - oldTime >= lastTime)
			{
				state = 2;
				myRenderer.enabled = false;
				mySprite.enabled = false;
			}
		}
		else if (state == 2)
		{
			bigZhangjiao.Translate(-moveSpeed * Time.deltaTime, 0, 0);

			if (bigZhangjiao.localPosition.x <= -5.5f)
			{
				bigZhangjiao.localPosition = new Vector3(-5.5f, -0.51f, 5);
				state = 3;
				oldTime = Time.time;
			}
		}
		else if (state == 3)
		{
			if (Time.time - oldTime >= 1.0f)
			{
				state = 0;
			}
		}
	}
}
