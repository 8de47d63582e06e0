/*
 * Holds an enemy bullet's damage figures, speed, defend-break value and direction; init stores
 * them and plays a layered sound chosen by type, and subclasses extend init with movement.
 */
using System;
using UnityEngine;

public class Bullet : MonoBehaviour 
{
	public float speed;
    public float atk;
    public float defendbreak;
    public Vector3 initDir;

    public float atkValue;
    public float coefficient3;
    public float atkMin;

    public EnemyBulletTypeEnum type;

    public PlayerAttribute playerAttr;

    /// <summary>
    /// Kept out of Unity serialization, so it is not saved with the prefab.
    /// </summary>
    [NonSerialized]
    public bool show;

    /// <summary>
    /// The direction defaults to the zero vector.
    /// </summary>
    public virtual void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB = 0, Vector3 pDir = new Vector3())
    {
        atkValue = pAtkValue;
        coefficient3 = pCoefficient3;
        atkMin = pAtkMin;

        speed = pspeed;
        atk = patk;
        defendbreak = pDB;
        initDir = pDir;
        PlaySound();
    }

    protected void PlaySound()
    {
        switch (type)
        {
            case EnemyBulletTypeEnum.Big:
                GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.BigBullet, 2);
                break;
            case EnemyBulletTypeEnum.Diamond:
                GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.DiamondBullet, 2);
                break;
            case EnemyBulletTypeEnum.Small:
                GameController.GetMusic().PlayLayerSound(-1, 2);
                break;
            case EnemyBulletTypeEnum.Follow:
                GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.FollowBullet, 2);
                break;
            // Types without a case play no sound.
            default:
                break;
        }
    }

    public virtual void reset()
    {

    }
}
