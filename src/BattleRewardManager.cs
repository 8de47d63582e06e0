/*
 * Turns the item counts collected in the last battle into reward records: equipment for weapon
 * drops, attribute gains for the main and vice generals, and magic pieces. BuildGettedRewards
 * clears the previous results, rebuilds them, and then saves the attribute gains to the generals.
 */
using System.Collections.Generic;

public class BattleRewardManager 
{
	public static List<UserEquipModel> gettedEquips = new List<UserEquipModel>();
	
	public static Dictionary<int, int> gettedMainGenAtts = new Dictionary<int, int>();
	
	public static Dictionary<int, int> gettedViceGenAtts = new Dictionary<int, int>();
	
	public static List<UserMaigcData> gettedMagics = new List<UserMaigcData>();
	
	public static void BuildGettedRewards()
	{
		gettedEquips.Clear();
		gettedMainGenAtts.Clear();
		gettedViceGenAtts.Clear();
		gettedMagics.Clear();
		
		BuildGetedItems();
		BuildGetedMagics();
		
		SaveGettedGenAtts();
	}
	
	private static void BuildGetedItems()
	{
		if (UserData.dicResultGeneral.Count == 0 && UserData.dicResultViceGeneral.Count == 0 )
		{
			return;
		}
		
		foreach (int key in UserData.dicResultGeneral.Keys)
		{
			int count = UserData.dicResultGeneral[key];
			// A weapon count becomes one equipment pick per unit; any other key is kept as an
			// attribute gain under its item id.
			if (key == (int)ItemIDType.Weapon)
			{
				for (int i =0; i<count; i++)
				{
					// Each weapon unit draws equipment for the main general from the current
					// chapter level and chosen chapter.
					gettedEquips.Add(EquipManager.GetEquipIDByOwnerAndLevel( UserData.curGeneralsID, Globe.CurChapterLevel, Globe.CurChooseChapter) );
				}
			}
			else
			{
				// Keys come from a dictionary and the target was just cleared, so Add never meets
				// a duplicate here.
				gettedMainGenAtts.Add(key, count);
			}
		}
		
		foreach (int key in UserData.dicResultViceGeneral.Keys)
		{
			int count = UserData.dicResultViceGeneral[key];
			if (key == (int)ItemIDType.Weapon)
			{
				for (int i =0; i<count; i++)
				{
					gettedEquips.Add(EquipManager.GetEquipIDByOwnerAndLevel( UserData.CurViceGeneralID, Globe.CurChapterLevel, Globe.CurChooseChapter) );
				}
			}
			else
			{
				gettedViceGenAtts.Add(key, count);
			}
		}
	}
	
	private static void SaveGettedGenAtts()
	{
		foreach (int key in gettedMainGenAtts.Keys)
		{
			GeneralManager.SaveGeneralGettedAtt(UserData.curGeneralsID, key, gettedMainGenAtts[key]);
		}
		foreach (int key in gettedViceGenAtts.Keys)
		{
			GeneralManager.SaveGeneralGettedAtt( UserData.CurViceGeneralID, key, gettedViceGenAtts[key]);
		}
	}
	
	private static void BuildGetedMagics()
	{
		if ( UserData.dicResultCommon == null || UserData.dicResultCommon.Count == 0)
		{
			return;
		}
		
		foreach (KeyValuePair<int, int >kvp in UserData.dicResultCommon )
		{
			// Only keys 101 to 999 become magic pieces, one NORMAL piece per counted unit; other
			// keys are ignored here.
			if (kvp.Key >100 && kvp.Key <=999)
			{
				for (int i =0; i < kvp.Value; i++)
				{
				
				gettedMagics.Add(MagicManager.GetMagicPieceData(kvp.Key,(int)MagicModelType.NORMAL)) ;
				}
			}
		}
	}
}
