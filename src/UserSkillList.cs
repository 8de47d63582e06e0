using System;
using System.Collections.Generic;

/// <summary>
/// One general's four skills as saved in "User_Skill_Data": "generalID&id|type&id|type...".
/// </summary>
public class UserSkillList
{
	public int generalID;
	public List<UserSkillData> listSkill = new List<UserSkillData>();

	/// <summary>
	/// The sum of the four skill levels, read from the skill IDs, so 40 means every skill is at
	/// level 10. The levels are the only store: assigning the sum changes nothing.
	/// </summary>
	public int SkillSumLevel
	{
		get
		{
			int sum = 0;
			foreach (UserSkillData each in listSkill)
			{
				sum += each.Level;
			}
			return sum;
		}
		set { }
	}

	public string GetString()
	{
		List<string> values = new List<string>();
		values.Add(generalID.ToString());
		foreach (UserSkillData each in listSkill)
		{
			values.Add(each.GetString());
		}
		return string.Join("&", values.ToArray());
	}

	public void ParseString(string strValue)
	{
		listSkill.Clear();
		string[] values = strValue.Split('&');
		generalID = int.Parse(values[0]);
		for (int i = 1; i < values.Length; i++)
		{
			UserSkillData data = new UserSkillData();
			data.ParseString(values[i]);
			listSkill.Add(data);
		}
	}
}
