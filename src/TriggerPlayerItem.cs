/*
 * Applies the effect of each pickup the player's collider touches, and times out the attack,
 * defence and speed buffs that those pickups start. init must run once before anything else: it
 * caches the player attributes, the wakan controller and the GameController, sets the buff
 * duration and sets the base material tint. OnTriggerEnter reads the item's ID from its BuffMove.
 * Depending on the ID it changes wakan or HP, starts a buff on GameController, or adds to tallies
 * in UserData dictionaries, then returns the item to the "Container" pool. Update compares the
 * buff start times stored on GameController with buffTime, undoes the stat change once a buff has
 * run out, and otherwise pulses the tint. The buff flags and timestamps on GameController are
 * shared state: they are set here on pickup and cleared here in Update.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class TriggerPlayerItem : MonoBehaviour {
	public GameObject attributeEffect;	//人物buff特效
	public GameObject hpBuffEffect;		//hpbuff特效
	public GameObject wakanBigEffect;
	public GameObject moneyEffect;		//拾取钱特效

	public PlayerAttribute attr;
	private WakanControl wakanC;
	private GameController control;
    /// <summary>
    /// Seconds a buff lasts after its most recent pickup: 15 plus the BuffTime magic value, so a
    /// bonus of 5 gives 20.
    /// </summary>
    private float buffTime;	//buff的时间
    /// <summary>
    /// Applied once when the attack buff starts and divided out when it ends, so both uses must
    /// stay the same value; an attack of 100 becomes 150 and later returns to 100.
    /// </summary>
    private float atkBuffUp = 1.5f;//道具里的提升攻击力
    //buff闪光颜色参数
    private Color originalColor;
    private Color colorMeger;
	public Renderer generalRender; //当前buff闪光颜色,渲染器
    /// <summary>
    /// Pulse value for the unbuffed colour channels; Update moves it by alphaDelta (±0.05 per
    /// frame) and bounces it between 0 and 1.
    /// </summary>
    private float alpha = 0f;
    private float alphaDelta = 0f;
    private string strMatColorName;
    /// <summary>
    /// True while Update is showing a buff tint, so that the base tint is written back exactly once
    /// when the last buff ends.
    /// </summary>
    private bool isBuffing = false;
	private Transform goTmp;
	private Vector3 vecBuff;
	private Transform myTransform;
	private float mValueWakanGetUp;		//卡牌属性-吸气力增强比率
	/// <summary>
	/// Set only at the end of init; Update does nothing until then.
	/// </summary>
	private bool ready = false;

	public void init () {
		// Makes repeat calls harmless, so the bonus time is not added to buffTime a second time
		// and the pulse state is not reset.
		if (ready)
			return;
		// The attributes are read from the parent, so this collider must sit on a child of the
		// player object.
		attr = transform.parent.GetComponent<PlayerAttribute>();
		wakanC = GameObject.FindWithTag("WakanUI").GetComponent<WakanControl>(); //..获取气槽
		control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        buffTime = 15f;
        float addBuffTime = UserData.GetMagicValue(MagicTypeEnum.BuffTime);
        buffTime += addBuffTime;

		strMatColorName = "_TintColor";
		originalColor = new Color (0.5f, 0.5f, 0.5f);
		generalRender.material.SetColor (strMatColorName, originalColor);
		// The pulse starts fully bright and begins by fading down.
		alpha = 1f;
		alphaDelta = -0.05f;
		myTransform = transform;

		mValueWakanGetUp = UserData.GetMagicValue (MagicTypeEnum.WakanGetUp);
		// Spawned pickup effects are parented to this object and placed at this local offset, 2
		// units toward negative z.
		vecBuff = new Vector3 (0, 0, -2f);
		ready = true;
	}
	void  Update () {
		if (!ready)
			return;
		// Each frame starts from the base grey, and each active buff adds its own colour; the tint
		// is written only if something was added.
		colorMeger = originalColor;
		if (control.atkBuff)
        {
			// Expiry is measured from the last pickup, which OnTriggerEnter sets again on every
			// pickup, so a repeat pickup extends the buff.
			if (Time.time - control.atkBuffTime >= buffTime)
            {
                control.atkBuff = false;
                //人物
                control.playerAttr.atkValue /= atkBuffUp;
                control.playerAttr.atkMin /= atkBuffUp;
                control.viceplayerAttr.atkValue /= atkBuffUp;
                control.viceplayerAttr.atkMin /= atkBuffUp;
                control.playerAttr.atkValue2 /= atkBuffUp;
                control.playerAttr.atkMin2 /= atkBuffUp;
                control.viceplayerAttr.atkValue2 /= atkBuffUp;
                control.viceplayerAttr.atkMin2 /= atkBuffUp;     
                control.playerAttr.atkValue3 /= atkBuffUp;
                control.playerAttr.atkMin3 /= atkBuffUp;
                control.viceplayerAttr.atkValue3 /= atkBuffUp;
                control.viceplayerAttr.atkMin3 /= atkBuffUp;
            }
            else
            {
                // Red stays full while green and blue pulse; with alpha 0.5 the sum is
                // (0.5,0.5,0.5)+(1,0.5,0.5) = (1.5,1,1).
                colorMeger  += new Color (1.0f, alpha, alpha);
            }
		}
		if (control.defBuff)
        {
            if (Time.time - control.defBuffTime >= buffTime)
            {
                control.defBuff = false;
				// Doubling reverses the halving done at pickup.
				control.playerAttr.atkReduceByDef *= 2;
				control.viceplayerAttr.atkReduceByDef *= 2;
            }
            else
            {
                colorMeger += new Color (alpha, 1.0f, alpha);
            }
			
		}
		if (control.speedBuff)
        {
            if (Time.time -  control.speedBuffTime >= buffTime)
            {
                control.speedBuff = false;
				// Speed is restored from oldMovespeed rather than by dividing out the 1.5 factor
				// applied at pickup.
				control.playerAttr.movespeed = control.playerAttr.oldMovespeed;
				control.viceplayerAttr.movespeed = control.viceplayerAttr.oldMovespeed;
			}
            else
            {
                colorMeger += new Color (alpha, alpha, 1.0f);
            }
		}
		// Any unexpired buff changed colorMeger, so the tint is updated and alpha advances one
		// step.
		if (colorMeger != originalColor)
        {
			generalRender.material.SetColor (strMatColorName, colorMeger);
			alpha += alphaDelta;
			// At 0 the pulse turns upward, and at 1 it turns downward.
			if (alpha <= 0)
				alphaDelta = 0.05f;
			else if (alpha >= 1)
				alphaDelta = -0.05f;
			isBuffing = true;
		}
		else if (isBuffing)
        {
			isBuffing = false;
			generalRender.material.SetColor (strMatColorName, originalColor);
		}
	}
	
	/// <summary>
	/// Writes the base tint back at once, for callers outside this class.
	/// </summary>
	public void RecoverBuffColor()
	{
		generalRender.material.SetColor (strMatColorName, originalColor);
	}
	// buff闪光效果协程
	private IEnumerator RecoverColor()
	{
		// Holds a flash for 0.1 s, then restores the base tint, unless the object has been
		// deactivated in the meantime.
		yield return new WaitForSeconds(0.1f);
		if (gameObject.activeSelf)
		{
			generalRender.material.SetColor (strMatColorName, originalColor);
		}
	}
	
	// buff闪光效果
	private void ChangeColor( Color c )
	{
		// The flash lasts its full 0.1 s only when no buff is active; otherwise Update overwrites
		// the tint on the next frame.
		generalRender.material.SetColor (strMatColorName, c);
		StartCoroutine (RecoverColor());
	}

	// 碰撞道具处理
	void OnTriggerEnter (Collider other)
	{
		// control is set only in init, so triggers that arrive before init are ignored.
		if (control == null)
			return;
		if (other.tag == "BuffItem")
        {
			BuffMove bTmp = other.GetComponent<BuffMove>();

			// The integer ID is cast to the enum; later branches also test ranges of the raw ID,
			// and an earlier branch wins when both match.
			ItemIDType eType = ( ItemIDType)bTmp.itemID; //道具类型
			if (eType == ItemIDType.Bean)   //豆子
            {
				wakanC.AddjustWakanCount(bTmp.quality);
			}
			else if (eType == ItemIDType.WakanValue)  //回气效果
            {
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.GetWalin, 1);
				// Restores 20% of max wakan, raised by the WakanGetUp bonus: with a max of 100 and
				// a bonus of 0.5, that is 100*0.2*1.5 = 30.
				wakanC.AddjustWakan(wakanC.maxWakan*0.2f*(1+ mValueWakanGetUp));
                ChangeColor( Color.blue );		//蓝
				goTmp = PoolManager.Pools["Container"].Spawn( wakanBigEffect.transform);
				goTmp.parent = myTransform;
				goTmp.localPosition = vecBuff;
			}
			else if ( eType == ItemIDType.WakanSmall )		// 特效为气枪
            {
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.GetWalin, 1);
				// The amount comes from the item's quality, scaled by the same bonus.
				wakanC.AddjustWakan(bTmp.quality*(1+ mValueWakanGetUp));
                ChangeColor( Color.blue );		//蓝
			}
			else if (eType == ItemIDType.HpBuff)		//血瓶
            {
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.GetItem, 1);
				// The player and the vice player each heal 20% of their own max HP.
				control.playerAttr.AddjustHP(	control.playerAttr.maxHP*0.2f);
				control.viceplayerAttr.AddjustHP(control.viceplayerAttr.maxHP*0.2f);
                ChangeColor( Color.green );		//绿
				goTmp = PoolManager.Pools["Container"].Spawn( hpBuffEffect.transform);
				goTmp.parent = myTransform;
				goTmp.localPosition = vecBuff;
			}
			else if (eType == ItemIDType.HPWakanFull)	//物品——满血满气
            {
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.GetItem, 1);
				//恢复所有Hp血量和气
				control.playerAttr.AddjustHP(control.playerAttr.maxHP);
				control.viceplayerAttr.AddjustHP(control.viceplayerAttr.maxHP);
				wakanC.AddjustWakan(wakanC.maxWakan);
				ChangeColor( Color.green );		//绿
				goTmp = PoolManager.Pools["Container"].Spawn( hpBuffEffect.transform);
				goTmp.parent = myTransform;
				goTmp.localPosition = vecBuff;
			}
			else if (eType == ItemIDType.AtkBuff)
            {
                InformationManager.Add (InformationEnum.DefendAttactkUp);
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.GetItem, 1);
                // Stats are multiplied only on the first pickup, so repeat pickups refresh the
                // timer and never compound the bonus.
                if (!control.atkBuff)
                {
                    control.playerAttr.atkValue *= atkBuffUp;
                    control.playerAttr.atkMin *= atkBuffUp;
                    control.viceplayerAttr.atkValue *= atkBuffUp;
                    control.viceplayerAttr.atkMin *= atkBuffUp;
                    control.playerAttr.atkValue2 *= atkBuffUp;
                    control.playerAttr.atkMin2 *= atkBuffUp;
                    control.viceplayerAttr.atkValue2 *= atkBuffUp;
                    control.viceplayerAttr.atkMin2 *= atkBuffUp;
                    control.playerAttr.atkValue3 *= atkBuffUp;
                    control.playerAttr.atkMin3 *= atkBuffUp;
                    control.viceplayerAttr.atkValue3 *= atkBuffUp;
                    control.viceplayerAttr.atkMin3 *= atkBuffUp;

                    control.atkBuff = true;
                }
                control.atkBuffTime = Time.time;
            }
			else if (eType == ItemIDType.DefBuff)
            {
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.GetItem, 1);
                // Halving atkReduceByDef happens once per buff; Update doubles it back when the
                // buff ends.
                if (!control.defBuff)
                {
                    control.defBuff = true;
					control.playerAttr.atkReduceByDef *= 0.5f;
					control.viceplayerAttr.atkReduceByDef *= 0.5f;
				}
                control.defBuffTime = Time.time;
            }
			else if (eType == ItemIDType.SpeedBuff)
            {
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.GetItem, 1);
                // The same once-only rule applies to the 1.5× speed bonus.
                if (!control.speedBuff)
                {
                    control.speedBuff = true;
					control.playerAttr.movespeed *= 1.5f;
					control.viceplayerAttr.movespeed *= 1.5f;
				}
                control.speedBuffTime = Time.time;
            }
			else if (eType == ItemIDType.Money || (bTmp.itemID >= 100 && bTmp.itemID <= 999))   //100-999道具都是特效道具
            {
				if (eType == ItemIDType.Money)
					GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.BattleMoney, 1);
				else
					GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.GetItem, 1);
                if (UserData.dicResultCommon.ContainsKey(bTmp.itemID))
                {
                    UserData.dicResultCommon[bTmp.itemID] += bTmp.quality;
                }
                else
                {
                    UserData.dicResultCommon[bTmp.itemID] = bTmp.quality;
                }

				ChangeColor( Color.white );		//白
				goTmp = PoolManager.Pools["Container"].Spawn( moneyEffect.transform);
				goTmp.parent = myTransform;
				goTmp.localPosition = vecBuff;
			}
			else if (eType == ItemIDType.Weapon || bTmp.itemID >= 4 && bTmp.itemID <= 27)   //4-27卡牌武器,当为卡牌效果才记录
            {
				GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.GetItem, 1);
				if (attr.isPrimary)
                {
                    if (UserData.dicResultGeneral.ContainsKey(bTmp.itemID))
                    {
                        UserData.dicResultGeneral[bTmp.itemID] += bTmp.quality;
                    }
                    else
                    {
                        UserData.dicResultGeneral[bTmp.itemID] = bTmp.quality;
                    }
                }
				else
				{
					if (UserData.dicResultViceGeneral.ContainsKey(bTmp.itemID))
					{
						UserData.dicResultViceGeneral[bTmp.itemID] += bTmp.quality;
					}
					else
					{
						UserData.dicResultViceGeneral[bTmp.itemID] = bTmp.quality;
					}
				}
				ChangeColor( Color.white );		//白

				goTmp = PoolManager.Pools["Container"].Spawn( attributeEffect.transform);
				goTmp.parent = myTransform;
				goTmp.localPosition = vecBuff;
			} 
			// Every BuffItem returns to the pool, including IDs that matched no branch.
			PoolManager.Pools["Container"].Despawn( other.transform);
		}
	}
}
