/*
 * One tab of the title bar: SetClick swaps between selected and normal sprites, toggles the halo
 * and effect, and raises the sprite's depth while selected.
 */
using UnityEngine;

public class TitleBar : MonoBehaviour
{
	public UISprite sprite;
	public UISprite spriteHalo;
	
	public GameObject spriteEffect; //选中后的特效
	
	public int type = 0; // 1-技能 2-属性 3-装备 4-介绍
	
	int defaultDepth = 0;
	
	void Awake()
	{
		spriteHalo.enabled = false;
		
		// The inspector depth is remembered here so that deselecting can restore it after SetClick
		// raised it to 60.
		defaultDepth = sprite.depth;
		
		spriteEffect.SetActive(false);
	}
	
	public void SetClick(bool isClick)
	{
		spriteHalo.enabled = isClick;
		
		//被选中时，需要更换选中图片
		if(isClick)
		{
			// Type 4 uses its own sprite pair; every other type shares one pair.
			if(type == 4)
			{
				sprite.spriteName = "in-banner-l-xz";
			}
			else
			{
				sprite.spriteName = "in-banner-r-xz";
			}
			
			spriteEffect.SetActive(true);
			sprite.depth = 60;
		}
		else
		{
			if(type == 4)
			{
				sprite.spriteName = "in-banner-l-zc";
			}
			else
			{
				sprite.spriteName = "in-banner-r-zc";
			}
			
			spriteEffect.SetActive(false);
			sprite.depth = defaultDepth;
		}
	}
}
