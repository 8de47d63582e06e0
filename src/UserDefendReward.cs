/*
 * Holds a record of score, time, k, total money and main and vice general ids, converted to and
 * from a '|'-joined string in that field order; ParseString needs all six fields present.
 */
using System;

public class UserDefendReward
{
	public int score;
	
	public int time;
	
	public float k;
	
	public int totalmoney;
	
	public int mainGenID;
	public int viceGenID;
	
	public UserDefendReward()
	{
	}
	
	public void ParseString(string dataStr)
	{
		string[] strs = dataStr.Split('|');
		
		score = int.Parse(strs[0]);
		time = int.Parse(strs[1]);
		// float.Parse and ToString both follow the current culture's number format.
		k = float.Parse(strs[2]);
		totalmoney = int.Parse(strs[3]);
		mainGenID = int.Parse(strs[4]);
		viceGenID = int.Parse(strs[5]);
	}

	public string GetString()
	{
		string[] strs = new string[]{score.ToString(),time.ToString(),k.ToString(),totalmoney.ToString(),mainGenID.ToString(),viceGenID.ToString()};

		return string.Join("|",strs);
	}

}
