/*
 * Draws a straight beam from a shooting point toward the right and keeps a box collider sized to
 * reach x = 11. Attach must run before the first Update, because Update reads shootPosition every
 * frame and Attach sets the collider's y and z extents. Unless show is set, the beam is hidden and
 * the looped sound on layer 3 stops while the game state is 0, a dialogue runs, there is no
 * playerAttr, or a skill is being cast without shooting. Otherwise the loop starts once and the
 * beam is drawn.
 */
using UnityEngine;

public class LaserLineThroughBullet : Bullet
{
	public Transform head;
		
	private LineRenderer line;
	private BoxCollider boxCollider;
	
	private Transform shootPosition;
	private Vector3 tmpVecPosition;
	private Transform myTransform;
	private Vector3 colliderSize;
	private Vector3 colliderCenter;
	
	private bool playSound;
	
	void Awake()
	{
		line = GetComponent<LineRenderer>();
		boxCollider = GetComponent<BoxCollider>();
		myTransform = transform;
		colliderSize = new Vector3();
		colliderCenter = new Vector3();
	}
	
	public override void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir)
	{
		base.init(pAtkValue,pCoefficient3,pAtkMin,pspeed,patk,pDB,pDir);
	}
	
	public void Attach(Transform pShoot, float pScale)
	{
		shootPosition = pShoot;
		line.SetWidth(pScale,pScale);
		head.localScale*=pScale;
		// The collider is half as tall as the line is wide, and its z size and z center are both
		// fixed at 1.
		colliderSize.y = pScale*0.5f;
		colliderSize.z = 1f;
		colliderCenter.z = 1f;
	}
	
	void OnDisable()
	{
		if(playSound)
		{
			GameController.GetMusic().StopLayerSoundLoop(3);
			playSound = false;
		}
	}
	
	void Update () 
	{
		if(!show)
		{
			if(GameController.state == 0)
			{
				line.enabled = false;
				head.renderer.enabled = false;
				if(playSound)
				{
					GameController.GetMusic().StopLayerSoundLoop(3);
					playSound = false;
				}
				return;
			}
			if(StoryControl.dialoguing)
			{
				line.enabled = false;
				head.renderer.enabled = false;
				if(playSound)
				{
					GameController.GetMusic().StopLayerSoundLoop(3);
					playSound = false;
				}
				return;
			}
			if(playerAttr == null)
			{
				line.enabled = false;
				head.renderer.enabled = false;
				if(playSound)
				{
					GameController.GetMusic().StopLayerSoundLoop(3);
					playSound = false;
				}
				return;
			}
			if(playerAttr.isCastingSkill&&(!playerAttr.canShoot))
			{
				line.enabled = false;
				head.renderer.enabled = false;
				if(playSound)
				{
					GameController.GetMusic().StopLayerSoundLoop(3);
					playSound = false;
				}
				return;
			}
			if(!playSound)
			{
				GameController.GetMusic().PlayLayerSoundLoop(SoundLayerIndexEnum.ZhangjiaoMainBullet,3);
				playSound=true;
			}
		}
		if(!line.enabled)
		{
			line.enabled = true;
			head.renderer.enabled = true;
		}
		tmpVecPosition = shootPosition.position;
		tmpVecPosition.z = -1f;
		line.SetPosition(0,tmpVecPosition);
		myTransform.position = tmpVecPosition;
		// The box runs from the shoot point to x = 11, with its center at half the size so its
		// left edge sits on the object's origin. For example, a shoot point at x = -3 gives size.x
		// 14 and center.x 7.
		colliderSize.x = 11f-tmpVecPosition.x;
		colliderCenter.x = colliderSize.x*0.5f;
		boxCollider.size = colliderSize;
		boxCollider.center = colliderCenter;
		tmpVecPosition.z = -1f;
		//更改末尾控制激光长度
		tmpVecPosition.x+=30;
		line.SetPosition(1,tmpVecPosition);
	}
}
