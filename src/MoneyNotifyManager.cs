/*
 * Keeps a static registry of SpriteMoney objects, each added at most once. RefreshMoneySprite
 * calls doRefresh on every active entry. init must run first: until then, adding and removing
 * return early, and refreshing has no list.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoneyNotifyManager 
{
	private static List<SpriteMoney> listMoneyObj = null;

	public static void init()
	{
		listMoneyObj = new List<SpriteMoney> ();
	}

	public static void AddSpriteMoney(SpriteMoney sprite)
	{
		if(listMoneyObj == null || listMoneyObj.Contains(sprite))
			return;
		listMoneyObj.Add(sprite);
	}

	public static void RefreshMoneySprite()
	{
		foreach (SpriteMoney spriteObj in listMoneyObj) 
		{
			// A destroyed Unity object compares equal to null here, so stale entries are skipped.
			if(spriteObj == null)
				continue;
			if(spriteObj.gameObject.activeSelf)
				spriteObj.doRefresh();
		}
	}

	public static void RemoveSpriteMoney(SpriteMoney sprite)
	{
		if(listMoneyObj == null || !listMoneyObj.Contains(sprite))
			return;
		listMoneyObj.Remove(sprite);
	}
}
